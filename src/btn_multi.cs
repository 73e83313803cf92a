/*
 * Button handlers for the multiplayer screen. They start a quick match or create a room through
 * GPGMultiplayer, record the player count in numpl_usr and stamp wtime with the current time. They
 * then move mtest.ml.f into the waiting phase wroom. Retry buttons choose what to restart from the
 * error phase stored in f, and the leaderboard button signs in first when needed.
 */
using UnityEngine;


public class btn_multi : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	public void btn_back_multi(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		mtest.ui.disp = UI_shooter.dis.main;
		mtest.ui.onWndDisable (mtest.ui.disp);
		mtest.ui.wndGamePlay.SetActive(false);
		mtest.ui.wndMainMenu.SetActive(true);
		GPGMultiplayer.leaveRoom();
		mtest.ml.f = multigame_shooter.fase.no;
	}

	public void btn_2vs6(){
		Debug.Log("onPress");
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		mtest.ml.numpl_usr = 2;
		// With numpl_usr set to 2, the first two arguments are both 1.
		GPGMultiplayer.startQuickMatch(mtest.ml.numpl_usr-1, mtest.ml.numpl_usr-1, 0,1);
		mtest.ml.wtime = Time.time;
		mtest.ml.MultiReset();
		mtest.ml.f = multigame_shooter.fase.wroom;
	}

	public void btn_8(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		mtest.ml.numpl_usr = 8;
		mtest.ml.wtime = Time.time;
		// With numpl_usr set to 8, the first two arguments are 2 and 7.
		GPGMultiplayer.createRoomProgrammatically(2, mtest.ml.numpl_usr-1, 0,1);
		mtest.ml.MultiReset();
		mtest.ml.f = multigame_shooter.fase.wroom;
	}

	public void btn_invitation(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		GPGMultiplayer.showInvitationInbox();
	}

	public void btn_chpl(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		GPGMultiplayer.showPlayerSelector(1, 1, 1);
	}

	public void btn_repeat(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		mtest.ml.f = multigame_shooter.fase.auth;
		mtest.ml.wtime = Time.time;
	}

	public void btn_repeat_wroom(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		// On a getnews error, retries getnews: sendmyname is cleared and wtime2 is set dtime
		// ahead, for example 105 at time 100 with dtime 5.
		if (mtest.ml.f == multigame_shooter.fase.getnewserr){
			mtest.ml.f = multigame_shooter.fase.getnews;
			mtest.ml.sendmyname = false;
			mtest.ml.wtime = Time.time;
			mtest.ml.wtime2 = Time.time + mtest.ml.dtime;
		}else if (mtest.ml.f == multigame_shooter.fase.wroomerr && mtest.ml.isRoomLeft){
			mtest.ml.isRoomLeft = false;
			
			mtest.ui.GameReset();
			mtest.ui.disp = UI_shooter.dis.multi;
			mtest.ml.StartM();
		}else{
			GPGMultiplayer.leaveRoom();
			if (mtest.ml.numpl_usr < 3) btn_2vs6(); else btn_8();
			mtest.ml.wtime = Time.time;
			mtest.ml.MultiReset();
			mtest.ml.f = multigame_shooter.fase.wroom;
		}
	}

	// OK of the player-left window: the players left in the room play on.
	public void btn_multierr_close(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		mtest.ml.wndMultiErr.SetActive(false);
		mtest.ml.isPeerLeft = false;
		mtest.ui.disp = UI_shooter.dis.multi;
	}

	public void btn_leaderboard(){
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		// A signed-out user is only sent to sign-in, so the leaderboard opens on a later press.
		if (!PlayGameServices.isSignedIn()) {//Authenticates the user
			PlayGameServices.authenticate();
		}else{
			PlayGameServices.showLeaderboard(mtest.ml.leaderboardID);
		}
	}

}
