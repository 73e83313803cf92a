// Stand-in for the Prime31 Google In-App Billing plugin (not the plugin's code): nothing is ever
// paid. A purchase answers "not paid", a consume "not owned", and neither raises an event.
using System;

public class GooglePurchase { public string productId; }

public static class GoogleIABManager
{
#pragma warning disable CS0067	// never raised: the stand-in never takes a payment
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
#pragma warning restore CS0067
}

public static class GoogleIAB
{
	public static void init(string publicKey) { }
	public static void purchaseProduct(string sku) { Console.WriteLine("purchase " + sku + ": not paid"); }
	public static void consumeProduct(string sku) { Console.WriteLine("consume " + sku + ": not owned"); }
}
