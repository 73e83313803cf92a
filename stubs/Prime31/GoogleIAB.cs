// Stand-in for the Prime31 Google In-App Billing plugin (not the plugin's code): nothing is ever
// paid. A purchase answers "not paid" and raises no event; only a SKU in the private owned set
// (which only test code can fill, by reflection) can be consumed.
using System;
using System.Collections.Generic;
using P31RestKit;

public class GooglePurchase { public string productId; }

public static class GoogleIABManager
{
#pragma warning disable CS0067	// never raised: the stand-in never takes a payment
	public static event Action<GooglePurchase> purchaseSucceededEvent;
#pragma warning restore CS0067
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void Consumed(GooglePurchase purchase) { RoomLink.Raise(() => consumePurchaseSucceededEvent?.Invoke(purchase)); }
}

public static class GoogleIAB
{
	static bool ready;
	static HashSet<string> owned = new HashSet<string>();

	static GoogleIAB() { RoomLink.Hook(); }

	public static void init(string publicKey) { if (!ready) Console.WriteLine("billing initialised"); ready = true; }
	public static void purchaseProduct(string sku) { Console.WriteLine("purchase " + sku + ": not paid"); }
	public static void consumeProduct(string sku)
	{
		if (sku == null || !owned.Remove(sku)) { Console.WriteLine("consume " + sku + ": not owned"); return; }
		Console.WriteLine("consume " + sku + ": consumed");
		RoomLink.Later(() => GoogleIABManager.Consumed(new GooglePurchase { productId = sku }));
	}

	internal static void Clear() { ready = false; owned.Clear(); }
}
