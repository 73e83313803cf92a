// The scenes of the start: the preloader and the town (__EditModeScene29-04). Each holds just the
// objects, names, tags, layers, components, wired fields and sounds that its scripts look up, with
// blank placeholder art.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// Maps scene names to builders. The town builder is registered under two names, and
	/// RegisterOthers adds the debug and underwater scenes.
	/// </summary>
	public static void Register()
	{
		EngineLoop.Scenes["preloader"] = Preloader;
		EngineLoop.Scenes["town"] = Town;
		EngineLoop.Scenes["__EditModeScene29-04"] = Town;
		RegisterOthers();
	}
	static partial void RegisterOthers();

	static void Preloader()
	{
		// Just a canvas with one image, plus the preloader script.
		GameObject canvas = Ui("Canvas", null);
		Img("Image", canvas);
		Add<preloader>(Obj("preloader"));
	}

	// A character as levels.cs expects it: scripts, animator, colliders, body, skin meshes and gun.
	static GameObject Person(string name, GameObject parent, string tag)
	{
		// Every character is put on layer 8.
		GameObject p = Obj(name, parent, tag, 8);
		human_movement h = Add<human_movement>(p);
		// Each sound is its own child object, so several can play at once and ScreenView lists
		// each by name.
		h.snd_shoot1 = Sound("snd_shoot1", p); h.snd_shoot2 = Sound("snd_shoot2", p); h.snd_shoot3 = Sound("snd_shoot3", p);
		h.snd_perez = Sound("snd_perez", p);
		h.snd_arr1 = Sound("snd_arr1", p); h.snd_arr2 = Sound("snd_arr2", p); h.snd_arr3 = Sound("snd_arr3", p); h.snd_arr4 = Sound("snd_arr4", p);
		h.snd_dead1 = Sound("snd_dead1", p); h.snd_dead2 = Sound("snd_dead2", p);
		Add<AnimationCntr>(p);
		Add<Animator>(p);
		Add<CharacterController>(p);
		return p;
	}

	static GameObject Template(string name, string tag, string child)
	{
		GameObject par = Obj(name, null, tag);
		// The template parent sits at (1000, 0.33, 1000), well away from the player's start at
		// (270, 0.314, 210).
		par.transform.position = new Vector3(1000, 0.33f, 1000);
		GameObject p = Person(child, par, null);
		// The template stays put: statik is set, and move and bullet are attached but disabled.
		p.GetComponent<human_movement>().statik = true;
		Add<move>(p).enabled = false;
		Add<bullet>(p).enabled = false;
		BoxCollider reach = Add<BoxCollider>(p);
		reach.isTrigger = true;
		// This trigger box spans 1.5 by 2 by 1.5 around the character.
		reach.size = new Vector3(1.5f, 2f, 1.5f);
		Add<SkinnedMeshRenderer>(p);
		// There is one skin mesh per look, thirteen in all, named mesh_ plus the look and all
		// disabled at the start.
		foreach (string m in new[] { "BusinessMan", "FireFighter", "Hobo", "Pimp", "Police", "Prostitute", "Punk", "RiotCop", "Roadworker", "Robber", "Sheriff", "StreetMan", "Trucker" })
			Add<SkinnedMeshRenderer>(Obj("mesh_" + m, p)).enabled = false;
		Add<MeshRenderer>(Obj("gun", p));
		return par;
	}

	static void Town()
	{
		// World
		Add<Terrain>(Obj("Terrain"));
		Add<Light>(Obj("Directional light"));
		// Scene-wide sounds are root objects. click5 and wrong are fetched by GameObject.Find
		// further down, so they must exist before that. town1 to town14 share the town_sound tag.
		foreach (string s in new[] { "click5", "wrong", "gudok", "obleg" }) Sound(s);
		for (int i = 1; i <= 14; i++) Sound("town" + i, null, "town_sound");

		GameObject diver = Person("diver", null, "Player");
		diver.transform.position = new Vector3(270, 0.314f, 210);
		diver.GetComponent<CharacterController>().height = 2.2f;
		// The camera rides on the player at eye height 0.6. The MainCamera tag is what makes it
		// Camera.main, which ScreenView prints.
		GameObject cam = Obj("Cam1", diver, "MainCamera");
		cam.transform.localPosition = new Vector3(0, 0.6f, 0);
		Add<Camera>(cam);
		Clips(cam, "cam", "cam_shoot", "cam_death", "cam_getup", "cam_hurt");
		Add<DepthOfFieldScatter>(cam);
		bullet gun = Add<bullet>(diver);
		// The three pistols hang off the camera, and only the first starts with its renderer
		// enabled.
		gun.pistol1 = Obj("pistol0", cam); gun.pistol2 = Obj("pistol1", cam); gun.pistol3 = Obj("pistol2", cam);
		Add<MeshRenderer>(gun.pistol1); Add<MeshRenderer>(gun.pistol2).enabled = false; Add<MeshRenderer>(gun.pistol3).enabled = false;
		Add<ParticleSystem>(Obj("FX_MuzzleFlash", cam));
		Add<ParticleSystem>(Obj("FX_Shells", cam));
		Player player = Add<Player>(diver);
		player.cam = cam;
		player.CamAnimation = true;
		diver.GetComponent<human_movement>().cam = cam;

		Template("enemy_par", "enemy_par", "enemy");
		GameObject medic = Template("medic_par", "medic_par", "medic");
		// Of the two templates, only the medic parent is raised to layer 8. It also gets a wider 4
		// by 2 by 4 trigger, beside the child's own reach box.
		medic.layer = 8;
		Add<medics>(medic);
		BoxCollider heal = Add<BoxCollider>(medic);
		heal.isTrigger = true;
		heal.size = new Vector3(4, 2, 4);

		GameObject car = Obj("car", null, "car");
		car.transform.position = new Vector3(300, 0.5f, 230);
		Clips(car, "drive");
		GameObject carBody = Obj("Car1", car);
		Add<BoxCollider>(carBody).isTrigger = true;
		// The car body is a 2 by 1.5 by 4 trigger that is also drawn, and the parent's "drive"
		// clip moves both.
		carBody.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		Add<MeshRenderer>(carBody);

		// Graphics prefabs that HUDFPS and options instantiate
		string[] grafTags = { "graf3", "graf3", "graf1", "graf2", "graf3", "graf3", "graf3" };
		// Prefabs are registered under the names "0" to "6". grafTags tags index 2 as graf1, index
		// 3 as graf2, and the rest as graf3.
		for (int i = 0; i <= 6; i++) Resources.Register(i.ToString(), Add<MeshRenderer>(Obj("graf_prefab" + i, null, grafTags[i])).gameObject);

		// Managers that fill mtest before UI_shooter starts
		Add<levels>(Obj("levels"));
		Add<XML_lang>(Obj("XML_lang"));
		multigame_shooter ml = Add<multigame_shooter>(Obj("multigame_shooter"));
		// The multiplayer manager is created before the canvas, so its window fields are filled in
		// further down.
		ml.leaderboardID = "town_rating";

		GameObject canvas = Ui("Canvas", null);
		Img("MenuPan", canvas);

		GameObject lang = Wnd("wndLang", canvas);
		Btn("btn_ru", lang, "Русский"); Btn("btn_en", lang, "English");

		GameObject main = Wnd("wndMainMenu", canvas);
		// Six main-menu buttons share the menu1 tag and start with empty captions.
		for (int i = 0; i < 6; i++) Btn("menu1_" + i, main, "", "menu1");

		GameObject wnd0 = Wnd("wnd0", canvas);
		MessageTexts(wnd0);
		Label("wnd0_txt3", wnd0);
		// These two images start disabled, so ScreenView leaves them out until a script enables
		// them.
		Img("img_wnd0", wnd0, null, false); Img("img_wnd0_border", wnd0, null, false);
		Btn("btn_ok", wnd0, "OK");

		GameObject reset = Wnd("wndReset", canvas);
		Label("ttl_wnd0", reset); Label("wnd0_txt2", reset);
		// These buttons are labels with a Button added but no Image, so ScreenView shows their
		// text in quotes rather than as a bracketed caption.
		Label("btn_start_over", reset).gameObject.AddComponent<Button>();
		Label("btn_close", reset).gameObject.AddComponent<Button>();

		// Gameplay HUD: not a window
		GameObject hud = Ui("wndGamePlay", canvas);
		Label("BulletTxt", hud); Label("BulletTxt2", hud); Label("MoneyTxt", hud);
		Img("GScrollbar", hud);
		for (int i = 1; i <= 6; i++) Img("Death" + i, hud, null, false);
		// The anchor boxes are fractions of the HUD. The fire button spans x 0.85 to 0.98 and y
		// 0.1 to 0.3, in the lower right corner.
		Anchors(Btn("fire", hud), 0.85f, 0.1f, 0.98f, 0.3f);
		Anchors(Btn("btnfwrd", hud), 0.1f, 0.25f, 0.18f, 0.37f);
		Anchors(Btn("btnbwrd", hud), 0.1f, 0.02f, 0.18f, 0.14f);
		Anchors(Btn("btnleft", hud), 0.02f, 0.14f, 0.1f, 0.25f);
		Anchors(Btn("btnright", hud), 0.18f, 0.14f, 0.26f, 0.25f);
		Anchors(Btn("btnleft_ar", hud), 0.7f, 0.1f, 0.78f, 0.22f);
		Anchors(Btn("btnright_ar", hud), 0.78f, 0.1f, 0.85f, 0.22f);
		Btn("btn_weap", hud, "$"); Btn("btn_map", hud, "map"); Btn("btn_back", hud, "<<<");

		GameObject weap = Wnd("wndWeap", canvas);
		wnd_weap ww = Add<wnd_weap>(weap);
		Label("ttl_weap", weap);
		Btn("btn_weapz", weap); Btn("btn_amo", weap); Btn("btn_bron", weap);
		GameObject[] imgs = new GameObject[3], descs = new GameObject[3], uses = new GameObject[3], buys = new GameObject[3], prices = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			imgs[i] = Img("shop_img" + (i + 1), weap).gameObject;
			descs[i] = Label("desc" + (i + 1), weap).gameObject;
			uses[i] = Btn("use" + (i + 1), weap, "use");
			buys[i] = Btn("buy" + (i + 1), weap, "buy");
			// The price label is added under its buy button after the caption, so the caption
			// stays child 0, which ScreenView and scripts read.
			prices[i] = Label("price" + (i + 1), buys[i]).gameObject;
		}
		ww.shop_img1 = imgs[0]; ww.shop_img2 = imgs[1]; ww.shop_img3 = imgs[2];
		ww.desc1 = descs[0]; ww.desc2 = descs[1]; ww.desc3 = descs[2];
		ww.use1 = uses[0]; ww.use2 = uses[1]; ww.use3 = uses[2];
		ww.buy1 = buys[0]; ww.buy2 = buys[1]; ww.buy3 = buys[2];
		ww.price1 = prices[0]; ww.price2 = prices[1]; ww.price3 = prices[2];
		// The Find calls succeed because these sounds were created active earlier in this method.
		ww.click5 = GameObject.Find("click5"); ww.wrong = GameObject.Find("wrong");
		Btn("btn_weap_close", weap, "X");

		GameObject[] shops = new GameObject[4];
		// The four shop windows hold 4, 6, 8 and 6 text buttons. Only shop2 to shop4 get a
		// 0ttl_shop title.
		int[] shopTexts = { 4, 6, 8, 6 };
		for (int s = 0; s < 4; s++)
		{
			shops[s] = Wnd("shop" + (s + 1), canvas);
			if (s > 0) Label("0ttl_shop", shops[s]);
			// GetChild(0) is the caption that Btn adds, and it is tagged shop.
			for (int i = 0; i < shopTexts[s]; i++) Btn("shop_t" + i, shops[s]).transform.GetChild(0).tag = "shop";
			Label("btn_shop_close", shops[s]).gameObject.AddComponent<Button>();
		}
		GameObject thanks = Wnd("wnd01", canvas);
		MessageTexts(thanks);
		Btn("btn_thanks_close", thanks, "OK");

		GameObject opt = Wnd("wndOptions", canvas);
		Label("ttl_options", opt); Label("ttl_options2", opt);
		// Ten settings labels share the settings_txt tag.
		for (int i = 0; i < 10; i++) Label("set_txt" + i, opt, "", "settings_txt");
		Label("btn_optclose", opt).gameObject.AddComponent<Button>();
		Img("img_skin", opt);
		Img("InputField", opt);
		Label("InputFieldText", opt);
		// This order matters: the options fields are wired below by index into tg, from bLng1 at 0
		// to graf2222 at 11.
		string[] toggles = { "bLng1", "bLng2", "bSound1", "bSound2", "graf1", "graf2", "graf11", "graf22", "graf111", "graf222", "graf1111", "graf2222" };
		GameObject[] tg = new GameObject[toggles.Length];
		for (int i = 0; i < toggles.Length; i++) tg[i] = Img(toggles[i], opt).gameObject;

		GameObject skins = Wnd("wndSkins", canvas);
		Label("ttl_chskin", skins); Label("9Text", skins);
		for (int i = 1; i <= 3; i++) { Img("img_skin" + i, skins); Label("txt_skin" + i, skins); Img("border" + i, skins); Img("img_star" + i, skins); }
		Btn("btn_leftar", skins, "<"); Btn("btn_rightar", skins, ">");

		GameObject howto = Wnd("wndHowto", canvas);
		Label("ttl_help1", howto);
		// There are eight text and image pairs, tagged howto and howto_img.
		for (int i = 0; i < 8; i++) { Label("howto_t" + i, howto, "", "howto"); Img("howto_i" + i, howto, "howto_img"); }
		for (int i = 1; i <= 3; i++) Btn("btn_howto" + i, howto, i.ToString());
		GameObject help = Wnd("wndHowto2", canvas);
		Btn("btn_howto", help, "?");

		GameObject map = Wnd("wndMap", canvas);
		GameObject mapImg = Img("img_map", map).gameObject;
		// The player and enemy markers are children of the map image, and the enemy marker starts
		// hidden.
		Img("img_player", mapImg);
		Img("img_enemy1", mapImg, null, false);

		GameObject kills = Wnd("wndKillStat", canvas);
		GameObject[] panels = new GameObject[3];
		for (int i = 1; i <= 3; i++)
		{
			panels[i - 1] = Ui("panel" + i, kills);
			Label("txt_stat" + i + "1", panels[i - 1]); Label("txt_stat" + i + "2", panels[i - 1]); Img("img_stat" + i, panels[i - 1]);
			// The panels are deactivated, so they stay hidden even after wndKillStat is shown,
			// until kills_stat turns them on.
			panels[i - 1].SetActive(false);
		}

		// Multiplayer windows
		GameObject auth = Wnd("wndAuth", canvas);
		// btn_back_multi and img_loading appear in several windows, and Program.Named picks
		// whichever is active.
		Label("ttl_login_txt", auth); Label("login_txt", auth); Img("img_loading", auth); Btn("btn_back_multi", auth);
		GameObject autherr = Wnd("wndAuthErr", canvas);
		Label("ttl_login_err_txt", autherr); Label("login_err_txt", autherr); Btn("btn_back_multi", autherr); Btn("btn_multi_repeat", autherr);
		GameObject menuMulti = Wnd("wndMultiMenu", canvas);
		for (int i = 0; i < 6; i++) Btn("mmenu1_" + i, menuMulti, "", "menu1");
		GameObject wroom = Wnd("wndWaitRoom", canvas);
		Label("ttl_waiting_txt", wroom); Label("waiting_txt", wroom); Img("img_loading", wroom); Btn("btn_back_multi", wroom);
		GameObject wroomerr = Wnd("wndWaitErr", canvas);
		Label("ttl_wait_err_txt", wroomerr); Label("wait_err_txt", wroomerr); Btn("btn_back_multi", wroomerr); Btn("btn_multi_repeat", wroomerr);
		GameObject multiErr = Wnd("wndMultiErr", canvas);
		Label("ttl_multierr_txt", multiErr); Label("multierr_txt", multiErr); Btn("btn_multierr_close", multiErr, "OK");
		// The manager gets the six multiplayer windows that it shows and hides.
		ml.auth = auth; ml.autherr = autherr; ml.menu = menuMulti; ml.wroom = wroom; ml.wroomerr = wroomerr; ml.wndMultiErr = multiErr;

		UI_shooter ui = Add<UI_shooter>(Obj("UI_shooter"));
		// UI_shooter holds the HUD, the menus, the language and help windows, and the camera.
		ui.wndGamePlay = hud; ui.wndMainMenu = main; ui.wndLang = lang; ui.wnd0 = wnd0; ui.wndHowto = howto; ui.wndHowto2 = help;
		ui.menuMulti = menuMulti; ui.wndWeap = weap; ui.wndReset = reset; ui.cam = cam;
		btn_menu bm = Add<btn_menu>(Obj("btn_menu"));
		bm.click5 = GameObject.Find("click5"); bm.wrong = GameObject.Find("wrong");
		Add<btn_multi>(Obj("btn_multi"));
		shop sh = Add<shop>(Obj("shop"));
		sh.shop1 = shops[0]; sh.shop2 = shops[1]; sh.shop3 = shops[2]; sh.shop4 = shops[3]; sh.wnd01 = thanks;
		Add<HUDFPS>(Obj("HUDFPS"));
		Add<audioplay>(Obj("audioplay"));

		// One object, UI2, carries the options, skins, kill-stats and map scripts, each wired to
		// its window.
		GameObject ui2 = Obj("UI2");
		options o = Add<options>(ui2);
		o.bLng1 = tg[0]; o.bLng2 = tg[1]; o.bSound1 = tg[2]; o.bSound2 = tg[3];
		o.graf1 = tg[4]; o.graf2 = tg[5]; o.graf11 = tg[6]; o.graf22 = tg[7]; o.graf111 = tg[8]; o.graf222 = tg[9]; o.graf1111 = tg[10]; o.graf2222 = tg[11];
		o.wndOptions = opt; o.menu = main;
		Add<skinz>(ui2).wndSkins = skins;
		kills_stat ks = Add<kills_stat>(ui2);
		ks.wnd = kills; ks.p1 = panels[0]; ks.p2 = panels[1]; ks.p3 = panels[2];
		Add<wndmap>(ui2).wndMap = map;
		// The HUD is hidden last, after every script already holds a reference to it.
		hud.SetActive(false);
	}

	static void MessageTexts(GameObject wnd)
	{
		// These three message texts are shared by wnd0 and wnd01.
		Label("ttl_wnd0", wnd); Label("wnd0_txt", wnd); Label("wnd0_txt2", wnd);
	}
}
