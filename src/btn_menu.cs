/*
 * Main-menu button handlers, each playing the click5 sound when Snd is 0. They switch
 * mtest.ui.disp and its windows between main menu, single play and multiplayer. They load or reset
 * levels through mtest.lev and leave the online room on the way back. WndClose uses
 * mtest.ui.nextdisp to chain follow-up messages after a window is closed.
 */
using UnityEngine;

public class btn_menu : MonoBehaviour {
	public GameObject click5;
	public GameObject wrong;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets nextdisp to no before opening single play so WndClose shows no leftover message.
	/// </summary>
	public void btnSingle(){

		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		mtest.ui.GameReset();
		
		mtest.ui.nextdisp = UI_shooter.dis.no;
		
		mtest.ui.disp = UI_shooter.dis.single;
		mtest.ui.onWndDisable (mtest.ui.disp);
		// A saved level above 1 opens the reset window, so the player can start over or keep their
		// progress. Its texts come from row 9 of the language table for the current language lngN.
		if (PlayerPrefs.GetInt ("level") > 1) {
			mtest.ui.wndReset.SetActive (true);
			GameObject.Find ("ttl_wnd0").GetComponent<UnityEngine.UI.Text> ().text = mtest.L.w [mtest.ui.lngN, 9, 1];
			GameObject.Find ("wnd0_txt2").GetComponent<UnityEngine.UI.Text> ().text = mtest.L.w [mtest.ui.lngN, 9, 2];
			GameObject.Find ("btn_start_over").GetComponent<UnityEngine.UI.Text> ().text = mtest.L.w [mtest.ui.lngN, 9, 0];
			GameObject.Find ("btn_close").GetComponent<UnityEngine.UI.Text> ().text = mtest.L.w [mtest.ui.lngN, 9, 1];
		}
		
		mtest.ui.wndGamePlay.SetActive(true);
		mtest.lev.LoadLevel();
	}

	public void btnHowto(){
		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		mtest.ui.disp = UI_shooter.dis.howto;
	}

	// The how-to page buttons pass their page, 0 to 2.
	public void btnHowtoPage(int page){
		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		mtest.ui.cpage = page;
	}

	public void btnMulti(){
		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		mtest.ui.disp = UI_shooter.dis.multi;
		mtest.ui.onWndDisable (mtest.ui.disp);
		if (mtest.ml != null) mtest.ml.StartM();
		if (mtest.ml != null) mtest.ml.MultiReset();
	}

	public void btnQuit(){
		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		Application.Quit();
	}
	
	public void btnBack(){
		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		
		// The level is reset only when leaving single play or a multiplayer match in the getnews
		// phase. Any multiplayer phase other than no also leaves the online room and returns the
		// phase to no. Both paths end on the main menu with the gameplay window hidden.
		if (mtest.ui.disp == UI_shooter.dis.single || (mtest.ui.disp == UI_shooter.dis.multi && mtest.ml.f == multigame_shooter.fase.getnews)) mtest.lev.LevelReset();
		if (mtest.ml.f != multigame_shooter.fase.no) {
			mtest.ui.disp = UI_shooter.dis.main;
			mtest.ui.onWndDisable (mtest.ui.disp);
			mtest.ui.wndMainMenu.SetActive(true);
			mtest.ml.f = multigame_shooter.fase.no;
			GPGMultiplayer.leaveRoom();
			mtest.ui.wndGamePlay.SetActive(false);
		}else{
			mtest.ui.disp = UI_shooter.dis.main;
			mtest.ui.onWndDisable (mtest.ui.disp);
			mtest.ui.wndMainMenu.SetActive (true);
			mtest.ui.wndGamePlay.SetActive(false);
		}
	}

	public void btnSignIn(){
		if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
		// Acts as a toggle: signs out a signed-in user, otherwise starts sign-in.
		if (PlayGameServices.isSignedIn()) {//Signs the user out
			PlayGameServices.signOut();

		} else {//Authenticates the user
			PlayGameServices.authenticate();
		}
	}

	/// <summary>
	/// Hides every window tagged wnd, then shows the message that nextdisp asks for. dead and endg
	/// show the same texts, and startlev uses the row numbered by the saved level. congr sets
	/// nextdisp to startlev only after the startlev check has run, so the level-start message waits
	/// for the next WndClose call.
	/// </summary>
	public void WndClose(){
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("wnd")) item.SetActive(false);
		
		if (mtest.ui.nextdisp==UI_shooter.dis.dead) {
			mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN,1,4],mtest.L.w[mtest.ui.lngN,1,5],PlayerPrefs.GetInt("level").ToString());
			mtest.ui.nextdisp=UI_shooter.dis.no;
		}

		if (mtest.ui.nextdisp==UI_shooter.dis.endg) {
			mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN,1,4],mtest.L.w[mtest.ui.lngN,1,5],PlayerPrefs.GetInt("level").ToString());
			mtest.ui.nextdisp=UI_shooter.dis.no;
		}

		if (mtest.ui.nextdisp==UI_shooter.dis.startlev) {
			mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN,PlayerPrefs.GetInt("level"),0],mtest.L.w[mtest.ui.lngN,PlayerPrefs.GetInt("level"),1],PlayerPrefs.GetInt("level").ToString());
			mtest.ui.nextdisp=UI_shooter.dis.no;
		}

		if (mtest.ui.nextdisp==UI_shooter.dis.congr) {
			mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN,1,2],mtest.L.w[mtest.ui.lngN,1,3],PlayerPrefs.GetInt("level").ToString());
			mtest.ui.nextdisp=UI_shooter.dis.startlev;
		}
		
	}

	public void btnShowWeapWnd(){
		mtest.ui.wndWeap.SetActive(true);
		mtest.ui.wndWeap.GetComponent<wnd_weap>().PreSet();
	}

	/// <summary>
	/// Saves level and main_level as 1 before LoadLevel runs, which drops saved progress.
	/// </summary>
	public void btnStartOver(){
		mtest.ui.GameReset();
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("wnd")) item.SetActive(false);
		PlayerPrefs.SetInt("level",1);
		PlayerPrefs.SetInt("main_level",1);

		mtest.lev.LoadLevel();
	}
}
