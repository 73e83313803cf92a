// The town's menu and window jobs (T1, T2, T11-T20), each through the town scene and the shared loop.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TownTests
{
	/// <summary>
	/// Game.Town(0) is the first start, so the language window shows. The language chosen there
	/// persists across a reload of the town scene, and the window is then absent.
	/// </summary>
	[Fact]
	public void T1_FirstStartPicksLanguageThenMenuKeepsIt()
	{
		Game.Town(0);
		Assert.True(Game.Find("wndLang").activeSelf);
		Game.Call("XML_lang.btnRussian");
		Game.Frames(1);
		Assert.Equal("Одиночная игра", Game.Text("menu1_0_txt"));
		Game.Load("town");
		Game.Frames(2);
		Assert.Null(Game.Find("wndLang"));
		Assert.Equal("Выход", Game.Text("menu1_5_txt"));
	}

	[Fact]
	public void T2_SavedLevelOffersResetThenContinueShowsMission()
	{
		Game.Town(2, ("level", 3));
		Game.Call("btn_menu.btnSingle");
		Game.Frames(1);
		Assert.Equal("Start over", Game.Text("btn_start_over"));
		// Level 3 spawns 10 enemies and 2 medics. Starting over resets level to 1 and spawns 10
		// again.
		Assert.Equal(10, Game.Enemies().Length);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("medic").Length);
		Game.Call("btn_menu.WndClose");
		Assert.Equal("Find the gun.", Game.Text("ttl_wnd0"));
		Game.Call("btn_menu.btnStartOver");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal("Your first job!", Game.Text("ttl_wnd0"));
		Assert.Equal(10, Game.Enemies().Length);
	}

	[Fact]
	public void T11_WeaponShopBuysRefusesAndUsesGuns()
	{
		Game.Town(2, ("GOLD", 200));
		Game.Call("btn_menu.btnSingle");
		Game.Call("btn_menu.WndClose");
		Game.Call("btn_menu.btnShowWeapWnd");
		Assert.Equal("150$", Game.Text("price2"));
		// Buying gun 2 for 150 leaves 50. Gun 3 is refused at that balance: money stays and the
		// "wrong" sound plays.
		Game.Call("wnd_weap.btnShopBuy2");
		Assert.Equal(50, PlayerPrefs.GetInt("MONEY"));
		Assert.True(Game.Find("use2").activeSelf);
		Game.Call("wnd_weap.btnShopBuy3");
		Assert.Equal(50, PlayerPrefs.GetInt("MONEY"));
		Assert.True(Game.Get<AudioSource>("wrong").isPlaying);
		Game.Call("wnd_weap.btnUseWeap2");
		Assert.Equal(2, Game.Get<Player>("diver").weap_id);
		Assert.True(Game.Get<MeshRenderer>("pistol1").enabled);
		Game.Frames(1);
		// BulletTxt shows 30 once gun 2 is in use, matching its magazine size in T9.
		Assert.Equal("30", Game.Text("BulletTxt"));
	}

	/// <summary>
	/// This reads the store manager's private static event field by reflection and invokes it with
	/// a purchase for sku, as a store callback would. It throws if nothing is subscribed.
	/// </summary>
	static void RaisePurchase(string sku)
	{
		FieldInfo f = typeof(GoogleIABManager).GetField("purchaseSucceededEvent", BindingFlags.Static | BindingFlags.NonPublic);
		((Action<GooglePurchase>)f.GetValue(null))(new GooglePurchase { productId = sku });
	}

	[Fact]
	public void T12_InAppShopWindowsAndUnpaidPurchases()
	{
		Game.Town();
		Game.Call("shop.ShowShop");
		Game.Frames(1);
		Assert.Equal("Shop", Game.Text("shop_t0_txt"));
		Game.Call("shop.btnShop2");
		Game.Frames(1);
		Assert.Equal("Rating", Game.Text("0ttl_shop"));
		// With no purchase callback raised, the button only logs that the sku is not paid.
		Assert.Contains("purchase rating1: not paid", Game.Output(() => Game.Call("shop.btnRating1")));
		Assert.True(Game.Get<AudioSource>("click5").isPlaying);
		// Each btnClose steps back one window: shop2 goes to shop1, then shop1 goes to the main
		// menu.
		Game.Call("shop.btnClose");
		Assert.True(Game.Find("shop1").activeSelf);
		Game.Call("shop.btnClose");
		Assert.True(Game.Find("wndMainMenu").activeSelf);
	}

	[Fact]
	public void T12_PaidPurchasesRaiseRatingAndConsumeTheBoughtSku()
	{
		Game.Town();
		Game.Call("shop.btnRating1");
		RaisePurchase("rating1");
		Assert.Equal(201, PlayerPrefs.GetInt("rating"));
		Assert.Equal("You bought: Bronze League", Game.Text("wnd0_txt2"));
		Game.Call("shop.btnAds2");
		RaisePurchase("ads2");
		// An ads purchase stores a year from the current one up to the next.
		Assert.InRange(PlayerPrefs.GetFloat("noads_year"), DateTime.Now.Year, DateTime.Now.Year + 1);
		Game.Call("shop.btnCar1");
		RaisePurchase("car1");
		Assert.Equal(160, PlayerPrefs.GetInt("GOLD"));
		Assert.Equal("You bought: 160 gold coins!", Game.Text("wnd0_txt2"));
	}

	[Fact]
	public void T13_OptionsTypeNicknameToggleAndApply()
	{
		Game.Town();
		Game.Call("options.onOptionsShow");
		Assert.Equal("Settings", Game.Text("ttl_options"));
		Assert.Equal("town/skins_preview/robber", Game.Get<Image>("img_skin").sprite.name);
		// The nickname is read from the field's Text and saved as firmname only on submit. The
		// language change also shows on the menu only after submit.
		Game.Find("InputFieldText").GetComponent<Text>().text = "Rambo";
		Game.Call("options.onBLng1");
		Game.Call("options.onSound1");
		PlayerPrefs.SetInt("Overload", 1);
		// With Overload set, onGraf1 leaves Graf1 at 0 and the graf1 object gone.
		Game.Call("options.onGraf1");
		Assert.False(Game.Find("graf1") != null);
		Game.Call("options.onOptionsSubmit");
		Game.Frames(1);
		Assert.Equal("Rambo", PlayerPrefs.GetString("firmname"));
		Assert.Equal(1, PlayerPrefs.GetInt("Snd"));
		Assert.Equal(0, PlayerPrefs.GetInt("Graf1"));
		Assert.Equal("Одиночная игра", Game.Text("menu1_0_txt"));
		Game.Call("options.onOptionsShow");
		Game.Call("options.onHelp1");
		Assert.True(Game.Find("wndHowto2").activeSelf);
	}

	[Fact]
	public void T14_SkinsFollowRating()
	{
		Game.Town(2, ("rating", 300));
		Game.Call("skinz.onShow");
		Game.Frames(1);
		// On the first page the left arrow is disabled.
		Assert.False(Game.Get<Button>("btn_leftar").interactable);
		Game.Call("skinz.btnRightArrow");
		// After the right arrow, btn3 is a skin that a rating of 300 does not reach, so skin stays
		// 0. btn1 on that page selects skin 3.
		Game.Call("skinz.btn3");
		Assert.Equal(0, PlayerPrefs.GetInt("skin"));
		Assert.Equal("img/rating/2", Game.Get<Image>("img_star3").sprite.name);
		Game.Call("skinz.btn1");
		Assert.Equal(3, PlayerPrefs.GetInt("skin"));
		Assert.Equal("town/skins/red", Game.Get<Image>("border1").sprite.name);
	}

	[Fact]
	public void T15_HowtoPages()
	{
		Game.Town();
		Game.Call("btn_menu.btnHowto");
		Game.Frames(1);
		Assert.StartsWith("W, S", Game.Text("howto_t0"));
		// Page "2" highlights btn_howto3 and loads ico_howto3 icons, so page arguments count from
		// 0 while the names count from 1.
		Game.Call("btn_menu.btnHowtoPage", "2");
		Game.Frames(1);
		Assert.Equal("Mind the cars: they hurt and kill.", Game.Text("howto_t0"));
		Assert.Equal("img/howto/ico_howto3-2", Game.Get<Image>("howto_i1").sprite.name);
		Assert.Equal("img/btn_howtoH", Game.Get<Image>("btn_howto3").sprite.name);
		Assert.Equal("img/btn_howto", Game.Get<Image>("btn_howto1").sprite.name);
	}

	[Fact]
	public void T16_MapMarksPlayerAndArmedEnemies()
	{
		Game.Town();
		Game.Call("btn_menu.btnSingle");
		Game.Call("btn_menu.WndClose");
		Game.Frames(2);
		Game.Call("wndmap.onShow");
		int armed = Game.Enemies().Count(e => e.GetComponent<human_movement>().role == "Enemy");
		// The map draws one img_car marker per armed enemy.
		Assert.Equal(armed, GameObject.FindGameObjectsWithTag("img_car").Length);
		Vector3 p = Game.Find("diver").transform.position;
		// The player marker's x anchor is (x − 105) / 290. For example, x = 250 gives 0.5.
		Assert.Equal((p.x - 105) / 290, Game.Get<RectTransform>("img_player").anchorMin.x, 3);
	}

	[Fact]
	public void T17_BackQuitAndEscape()
	{
		Game.Town();
		Game.Call("btn_menu.btnSingle");
		Game.Frames(1);
		Game.Call("btn_menu.btnBack");
		Assert.True(Game.Find("wndMainMenu").activeSelf);
		Assert.Null(Game.Find("wndGamePlay"));
		Game.Call("btn_menu.btnQuit");
		Assert.True(Application.isQuitting);
		Game.Town();
		Game.Call("btn_menu.btnSingle");
		Game.Call("btn_menu.WndClose");
		// In single play the first Escape returns to the main menu. Pressed again there, Escape
		// quits.
		Input.Hold(KeyCode.Escape, 1);
		Game.Frames(1);
		Assert.False(Application.isQuitting);	// single play: Escape goes back to the main menu
		Assert.True(Game.Find("wndMainMenu").activeSelf);
		Assert.Null(Game.Find("wndGamePlay"));
		Input.Hold(KeyCode.Escape, 1);
		Game.Frames(1);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void T18_HudfpsRaisesGraphicsAtFiftyFrames()
	{
		Game.Town();
		// After 200 frames, hudfps has raised graphics to Graf2 but not to Graf3, leaving one
		// graf2 object.
		Game.Frames(200);
		Assert.Equal(1, PlayerPrefs.GetInt("Graf1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Graf2"));
		Assert.Equal(0, PlayerPrefs.GetInt("Graf3"));
		Assert.Single(GameObject.FindGameObjectsWithTag("graf2"));
	}

	[Fact]
	public void T19_TownSoundsOnlyWithSoundOn()
	{
		Game.Town();
		Assert.Contains(GameObject.FindGameObjectsWithTag("town_sound"), g => g.GetComponent<AudioSource>().isPlaying);
		// Sound plays by default. Seeding Snd 1 keeps every town sound silent.
		Game.Town(2, ("Snd", 1));
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("town_sound"), g => g.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void T20_PreloaderShowsProgressThenLoadsTown()
	{
		// Fresh prefs mean the town loaded after the preloader shows the language window. Progress
		// sits between 0.1 and 0.9 after 10 frames.
		Game.NewPrefs();
		Game.Load("preloader");
		Game.Frames(10);
		float progress = Game.Get<RectTransform>("Image").anchorMax.x;
		Assert.InRange(progress, 0.1f, 0.9f);
		Game.Frames(20);
		Assert.NotNull(Game.Find("diver"));
		Assert.True(Game.Find("wndLang").activeSelf);
	}
}
