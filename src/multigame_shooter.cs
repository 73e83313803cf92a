/*
 * Runs a networked match over a real-time room from the Prime31 Play Games plugin. Update acts as
 * a per-frame state machine over the phase field f, moving through sign-in, menu, waiting room, a
 * hello handshake and the getnews play phase, and it chooses which popup window is visible. Plugin
 * events (room connected, peer left, left room, message received) change f and set flags that
 * Update reads on later frames. Messages are pFirmData objects serialized to XML and sent
 * unreliably. GetId turns participant ids into slot numbers that index every per-player array, and
 * slot 0 acts as master and places all characters.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Prime31;

public class multigame_shooter : MonoBehaviour {

	/// <summary>
	/// Seconds between repeated hello sends while answers are still missing; wtime2 is pushed this
	/// far ahead after each send.
	/// </summary>
	public float dtime = 5f;
	private float gtime = 120f;
	/// <summary>
	/// Phase timeouts in seconds, measured from wtime; auth, waiting room and hello each switch to
	/// their error phase once their limit has passed.
	/// </summary>
	private float max_wait_auth = 120f;
	private float max_wait_wroom = 200f;
	private float max_wait_isdataload = 300f;
	private float max_wait_hello = 30f;
	private float max_wait_getnews = 30f;
	private float max_wait_calc = 30f;
	private int fz = 35;
	/// <summary>
	/// msg1 holds the last received message summary shown in the status text, and msg2 the last
	/// sent summary used in the send log.
	/// </summary>
	string msg1 = string.Empty;
	string msg2 = string.Empty;
	string msg3 = string.Empty;
	string msg4 = string.Empty;
	/// <summary>
	/// Status text is written into the gui04 object only when this is true.
	/// </summary>
	bool debuggg = false;
	/// <summary>
	/// Enemy objects in scene order. A remote slot i maps to Z[i] when i &lt; nfirm and to Z[i-1]
	/// when i &gt; nfirm; for example, with nfirm 2 and four players, slots 0, 1 and 3 use Z[0],
	/// Z[1] and Z[2].
	/// </summary>
	public GameObject[] Z;
	UI_shooter ui;
	float[] tstmp;
	/// <summary>
	/// Popup windows tagged "wnd"; onWndDisable hides them all, and Update then activates the one
	/// that fits the phase.
	/// </summary>
	public GameObject auth, autherr, menu, wroom, wroomerr, hello, getnewserr,  isdataload, ierr, wndMultiErr;
	/// <summary>
	/// One pFirmData per slot, indexed by the slot numbers GetId assigns; allocated in the hello
	/// phase.
	/// </summary>
	public GameData GD;
	//multi
	private bool _isGameInProgress;
    private string _lastReceivedMessage = string.Empty;
	/// <summary>
	/// sendmyname is set once the hello data is built and sent, and MultiReset clears it.
	/// isPeerLeft and isRoomLeft are set by the leave handlers and read by Update.
	/// </summary>
	public bool isMaster, HelloEnd, sendmyname, isSolsended, isSendSolExpire,isPeerLeft, isRoomLeft;
	private string PeerLeftID;
	/// <summary>
	/// Row i, column 0 receives the participant id of slot i in GetId.
	/// </summary>
	private string[,] players;
	public int maxplayers = 8;
	/// <summary>
	/// Per-slot handshake flags: msg is set when that slot's hello arrives after our own was sent,
	/// and ans when its helloans reply arrives. isMsg and isAns skip the local slot.
	/// </summary>
	private bool[] ans, msg;//сообщение получено
    /// <summary>
    /// Participant ids, reordered by GetId so that an id's index is its slot number.
    /// </summary>
    string[] arr;// playerParticipantIds;
	/// <summary>
	/// Sort keys built in GetId from hash codes of each id's trailing characters; swapped together
	/// with arr.
	/// </summary>
	private System.Numerics.BigInteger[] arr2;
	/// <summary>
	/// Slots whose participant left during the match; SetLeftPl treats them as having completed the
	/// handshake.
	/// </summary>
	private bool[] leftpl;
	/// <summary>
	/// Local slot number after GetId; 0 makes this player master.
	/// </summary>
	public int nfirm;
	/// <summary>
	/// wtime marks when the current wait started, and wtime2 is the time of the next hello resend.
	/// </summary>
	public float wtime, wtime2;
	int quit_cnt = 0;
	Lang L;
	public string leaderboardID;
	/// <summary>
	/// Update has blocks for auth through getnewserr; the other values only affect the status text
	/// and the leave handlers.
	/// </summary>
	public enum fase { no, auth, autherr, menu, wroom, wroomerr,hello, helloerr, getnews,getnewserr, isdataload, ierr, calc, calcerr, sinht, wdata, sendsol,senddata };
	public fase f;
	/// <summary>
	/// The last phase and display pair passed to onWndDisable; windows are hidden only when the
	/// pair differs from these.
	/// </summary>
	public fase chfase;
	public enum disp {no, auth,hello,w};
	public disp d,chdisp;
	private Rect rect;
	/// <summary>
	/// Player count including the local player, taken as the participant list length plus one
	/// because the local id is added separately.
	/// </summary>
	public int numpl,numpl_usr;
	private int send_sinh, send_sinh2;
	private bool classch;
	/// <summary>
	/// Snapshot of the room participants taken once during hello setup.
	/// </summary>
	private GPGMultiplayerParticipant[] MP;
	private float max_wait0;
	/// <summary>
	/// Builds the same hello payload as SendMessage and prints its byte length and text without
	/// sending; a payload is serialized only in the hello phase.
	/// </summary>
	void TestSnd(object pObject){		
		string msg2 = null;
		var stream = new MemoryStream();
		var serializer = new XmlSerializer(typeof(pFirmData));
		var writer = new XmlTextWriter( stream, Encoding.UTF8);
		pFirmData pF; pF = new pFirmData();
		if(f == fase.hello){
			pF.f = "hello";
			pF.usrdata = (UsrData)pObject;
			pF.usrdata.timest = Time.time;
			serializer.Serialize (writer, pF);
			stream = (MemoryStream)writer.BaseStream;
		}
		print(stream.ToArray().Length);
		UTF8Encoding enc = new UTF8Encoding();
		string rest = enc.GetString(stream.ToArray());
		rest = rest.Replace("pFirmData2","pFirmData");
		enc = new UTF8Encoding();
		print(rest);
	}
	/// <summary>
	/// Registers this instance in the static mtest.ml so other scripts, and the leaderboard call in
	/// the message handler, can reach it.
	/// </summary>
	public void Start(){
		mtest.ml = this;
		PlayGameServices.enableDebugLog(true);
	}
	/// <summary>
	/// Starts sign-in only when it is needed and stamps wtime so the auth timeout counts from here.
	/// It then clears match flags and the level and enters auth with disp.w, so the next
	/// onWndDisable call hides the old windows.
	/// </summary>
	public void StartM(){//запуск основного режима игры
		if(ui == null && mtest.ui != null){ui = mtest.ui;}
		if(!PlayGameServices.isSignedIn()){
			wtime = Time.time;
			PlayGameServices.authenticate();
		}
		MultiReset ();
		mtest.lev.LevelReset();
		f = fase.auth;
		d = disp.w;
		onWndDisable(f,d);
	}
	/// <summary>
	/// Runs on every GUI event; the status string is rebuilt in every phase except no.
	/// </summary>
	void OnGUI(){//статус
		if(f != fase.no){wndStatus(0);}
	}
	/// <summary>
	/// Looks up the object named diver on each call, so that object must exist whenever the phase
	/// is not no. The text reaches the screen only with debuggg set.
	/// </summary>
	void wndStatus(int windowID) {
		string msg = string.Empty;
		if(f == fase.auth){msg = "AUTH";}
		if(f == fase.autherr){msg = "AERR";}
		if(f == fase.menu){msg = "MENU";}
		if(f == fase.wroom){msg = "WR";}
		if(f == fase.wroomerr){msg = "WERR";}
		if(f == fase.hello){msg = "H: ";}
		if(f == fase.helloerr){msg = "HERR";}
		if(f == fase.getnews){msg = "G";}
		if(f == fase.getnewserr){msg = "GERR";}
		if(f == fase.isdataload){msg = "isdataload: Ожидание решений";}
		if(f == fase.ierr){msg = "ierr: ?Ошибка ожидания решений";}
		if(f == fase.calc){msg = "calc: Калькуляция";}
		if(f == fase.sinht){msg = "sinht";}
		if(f == fase.wdata){msg = "wdata";}
		if(f == fase.sendsol){msg = "sendsol";}
		if(f == fase.senddata){msg = "senddata";}
		msg += 
			"2v. nfirm: " + nfirm + "; isMast: " + isMaster + ";\nposX,Z: " + 
				GameObject.Find("diver").transform.position.x + ", " + 
				GameObject.Find("diver").transform.position.z + 
				"  s_my_name: " + sendmyname;
		// Health and death time are appended only after enemies tagged "Enemy" exist in the scene.
		if(GameObject.FindGameObjectsWithTag("Enemy").Length > 0){
			msg += "health d: " + 
				GameObject.Find("diver").GetComponent<human_movement>().UD.health + 
				" deadtime d: " +
				GameObject.Find("diver").GetComponent<human_movement>().deadtime;
		}
		msg += 
			"\nrecv: "+msg1;
		if(debuggg){
			UnityEngine.GameObject.Find("gui04").GetComponent<UnityEngine.UI.Text>().text = msg;
		}
	}
	/// <summary>
	/// The phase blocks below are sequential ifs, not else-ifs, so a phase set in one block is
	/// handled by a later block in the same frame; for example, an auth timeout sets autherr and
	/// the autherr block runs at once.
	/// </summary>
	public void Update() {
		/*Timer Works*/
		if(!classch && mtest.ml != null && mtest.L.w != null){
			L = mtest.L;
			classch = true;
		}
		// The peer-left popup appears only when isPeerLeft is set, which happens only in rooms
		// larger than two. It takes the leaver's name from GD.FD at the leaver's slot and is
		// skipped while the end or dead screen is up.
		if(isPeerLeft && !isRoomLeft &&
			mtest.ui.disp != UI_shooter.dis.endg && mtest.ui.disp != UI_shooter.dis.dead){
			if(f == fase.isdataload || f == fase.calc || f == fase.getnews || f == fase.wroom || f == fase.hello){
			wndMultiErr.SetActive(true);//Игрок покинул игру
			UnityEngine.GameObject.Find("ttl_multierr_txt").GetComponent<UnityEngine.UI.Text>().text =
			L.w[mtest.ui.lngN,35,8] + GD.FD[GetSenderId(PeerLeftID)].usrdata.name + L.w[mtest.ui.lngN,35,9];
			UnityEngine.GameObject.Find("multierr_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,36,0];
			}
		}
		// Polls sign-in every frame. On success it enters menu and captions the "menu1" objects in
		// the order Find returns them; the menu block then re-captions them in name order.
		if (f == fase.auth) {
			if(PlayGameServices.isSignedIn()){
				f = fase.menu;
				onWndDisable(f,d);
				menu.SetActive(true);
				int u = 0;
				foreach(GameObject sp in GameObject.FindGameObjectsWithTag("menu1")){// text menu 1	
					sp.GetComponentInChildren<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,32,u];
					u++;
				}
			}else{
				onWndDisable(f,d);
				auth.SetActive(true);
				UnityEngine.GameObject.Find("ttl_login_txt").GetComponent<UnityEngine.UI.Text>().text =  L.w[mtest.ui.lngN,33,5];
				UnityEngine.GameObject.Find("login_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,33,6];
				UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,49,0];
				// The loading image's offsets scale with screen width minus height, and it turns 5
				// degrees each frame it is shown, so its spin speed follows the frame rate.
				UnityEngine.GameObject.Find("img_loading").GetComponent<RectTransform>().offsetMax =
					new Vector2(0, (Screen.width - Screen.height) * 0.02f);// or 0.02f
				UnityEngine.GameObject.Find("img_loading").GetComponent<RectTransform>().offsetMin =
					new Vector2(0,-(Screen.width - Screen.height) * 0.02f);// or 0.02f
				UnityEngine.GameObject.Find("img_loading").transform.eulerAngles = 
					new Vector3(UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.x,//x
					    UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.y,//y
						UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.z-5);//z
				// For example, with wtime 10 and max_wait_auth 120, the phase becomes autherr on
				// the first frame after Time.time passes 130.
				if(wtime + max_wait_auth < Time.time){
					f = fase.autherr;
					}
			}
		}
		// Runs every frame while in error and restamps wtime each time, so a retry measures its
		// timeout from the last error frame.
		if (f == fase.autherr) {
			onWndDisable(f,d);
			wtime = Time.time;
			autherr.SetActive(true);
			UnityEngine.GameObject.Find("ttl_login_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,33,7];
			UnityEngine.GameObject.Find("login_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,33,8];
			UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,1];
			UnityEngine.GameObject.Find("btn_multi_repeat_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,8];
		}
		// wtime is kept at the current time while the menu shows, so the waiting-room timeout
		// starts counting from the moment the menu is left.
		if (f == fase.menu) {
			wtime = Time.time;
			int uj = 0;
			string[] menuarr = new string[]{L.w[mtest.ui.lngN,33,0],L.w[mtest.ui.lngN,33,1],L.w[mtest.ui.lngN,33,2],L.w[mtest.ui.lngN,33,3],
				L.w[mtest.ui.lngN,32,9],L.w[mtest.ui.lngN,32,10]};
			// menuarr holds six captions, which are assigned to the "menu1" objects sorted by
			// object name.
			foreach(GameObject sp in GameObject.FindGameObjectsWithTag("menu1").OrderBy(go=>go.name).ToArray()){// text menu 1	
					sp.GetComponentInChildren<UnityEngine.UI.Text>().text = menuarr[uj];
					uj++;
				}
		}
		// MultiReset runs every frame here, keeping the match flags cleared until
		// onRoomConnectedEvent switches to hello. After max_wait_wroom seconds the phase becomes
		// wroomerr.
		if (f == fase.wroom) {
			MultiReset();
			onWndDisable(f,d);
			wroom.SetActive(true);
			UnityEngine.GameObject.Find("ttl_waiting_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,33,9];
			UnityEngine.GameObject.Find("waiting_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,0];
			UnityEngine.GameObject.Find("img_loading").GetComponent<RectTransform>().offsetMax =
				new Vector2(0, (Screen.width - Screen.height) * 0.02f);// or 0.02f
			UnityEngine.GameObject.Find("img_loading").GetComponent<RectTransform>().offsetMin =
				new Vector2(0,-(Screen.width - Screen.height) * 0.02f);// or 0.02f
			UnityEngine.GameObject.Find("img_loading").transform.eulerAngles = 
				new Vector3(UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.x,//x
				    UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.y,//y
				    UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.z-5);//z
			UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,49,0];
			if(Time.time > wtime + max_wait_wroom){f = fase.wroomerr;}
		}
		// isRoomLeft is set only by the leave handlers during play. In that case the player is
		// marked dead and the end screen is queued with room-left captions; otherwise the captions
		// describe a waiting timeout.
		if (f == fase.wroomerr) {
			wtime = Time.time;
			onWndDisable(f,d);
			wroomerr.SetActive(true);
			if(isRoomLeft){
				ui.isDead = true; mtest.ui.nextdisp = UI_shooter.dis.endg;
				UnityEngine.GameObject.Find("ttl_wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,35,6];
				UnityEngine.GameObject.Find("wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,35,7];//Данный матч панным образом завершен, так как игрок покинул игру.В статистику данный матч не войдет.
				UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,1];
				UnityEngine.GameObject.Find("btn_multi_repeat_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,8];
				}else{
			UnityEngine.GameObject.Find("ttl_wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,1];
			UnityEngine.GameObject.Find("wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,2];
			UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,1];
			UnityEngine.GameObject.Find("btn_multi_repeat_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,8];
			}
		}
		if (f == fase.hello) {
			onWndDisable(f,d);
			wroom.SetActive(true);
			UnityEngine.GameObject.Find("ttl_waiting_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,3];
			UnityEngine.GameObject.Find("waiting_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,4];
			UnityEngine.GameObject.Find("img_loading").GetComponent<RectTransform>().offsetMax =
				new Vector2(0, (Screen.width - Screen.height) * 0.02f);// or 0.02f
			UnityEngine.GameObject.Find("img_loading").GetComponent<RectTransform>().offsetMin =
				new Vector2(0,-(Screen.width - Screen.height) * 0.02f);// or 0.02f
			UnityEngine.GameObject.Find("img_loading").transform.eulerAngles = 
				new Vector3(UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.x,//x
				    UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.y,//y
				    UnityEngine.GameObject.Find("img_loading").transform.eulerAngles.z-5);//z
			UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,49,0];
			/* создаем имя пользователя*/
			if(!sendmyname){
				isSolsended = false;//on num of players change
				numpl = GPGMultiplayer.getParticipants().ToArray().Length +1;
				UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().onReset();
				UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().DeathReset();
				mtest.lev.LoadLevelMulti(numpl-1);
				Z = GameObject.FindGameObjectsWithTag("Enemy");
				MP = GPGMultiplayer.getParticipants().ToArray();
				GD = new GameData();//Initializing Data
				GD.FD = new pFirmData[numpl];
				for(int i = 0;i < numpl;i++){
					GD.FD[i].usrdata = new UsrData();
					GD.FD[i].usrdata.tp = new UsrData.tme[7];
				GD.FD[0].usrdata.zom = new Vector3[numpl];
				}
				
				// Per-slot arrays are sized to numpl; every later index into them is a slot
				// number.
				players = new string[numpl,999];
				arr = new string[numpl];
				arr2 = new System.Numerics.BigInteger[numpl];
				ans = new bool[numpl];
				msg = new bool[numpl];
				leftpl = new bool[numpl];
				// Called again now that ans and msg exist, so both start all false.
				ClearPlayers();//Cleaning players
				// Other participants fill the first numpl-1 entries and the local id goes last;
				// GetId then reorders all of them into slot order.
				for(int i = 0;i < numpl-1;i++){/*create all their ids*/
						arr[i] = MP[i].participantId;
					}
				arr[numpl-1] = GPGMultiplayer.getCurrentPlayerParticipantId();
				GetId();
				// Master places everyone. For each other slot j it gives Z[j-1] random coordinates
				// and stores them in zom[j], and it stores its own diver position in zom[0]; the
				// hello sent below carries zom to the other players.
				if(nfirm == 0){isMaster = true;
					for( int j = 1;j < numpl;j++){
						Z[j-1].GetComponent<human_movement>().UD.pos = coords.GetCoords();
						Z[j-1].GetComponent<human_movement>().onSet();
				GD.FD[0].usrdata.zom[j] = Z[j-1].GetComponent<human_movement>().UD.pos;}
						UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().UD.pos = coords.GetCoords();
						UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().onSet();
				GD.FD[0].usrdata.pos = UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().UD.pos;
				GD.FD[0].usrdata.zom[0] = UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().UD.pos;
				}else{
					isMaster = false;
					}
					// Without a saved firmname, the name becomes the localized default prefix plus
					// a random number.
					if(PlayerPrefs.GetString("firmname") == string.Empty){
						GD.FD[nfirm].usrdata.name = L.w[mtest.ui.lngN,37,0] + " " + 
							Random.Range(51782,99999);
					}else{
						GD.FD[nfirm].usrdata.name = PlayerPrefs.GetString("firmname");
					}
				GD.FD[nfirm].usrdata.rating = PlayerPrefs.GetInt("rating");
				// During hello this field carries the saved skin value, which the SetSkin calls
				// below read for each slot.
				GD.FD[nfirm].usrdata.nfirm = PlayerPrefs.GetInt("skin");
				UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().UD.name = GD.FD[nfirm].usrdata.name;
				UnityEngine.GameObject.Find("diver").GetComponent<human_movement>().UD.rating = GD.FD[nfirm].usrdata.rating;
				sendmyname = true;
				// Broadcast as a "hello" message because f is hello.
				SendMessage(GD.FD[nfirm].usrdata);
			}
			// Runs before the completion check so that slots of players who left do not hold up
			// the handshake.
			SetLeftPl();//После завершения получения присваиваем значения msg ans если игрок вышел
			// The handshake is complete when every other slot has both sent its hello and answered
			// ours.
			if(isAns() && isMsg()){
				ClearPlayers();//очищаем массив
				wtime = Time.time;
				wtime2 = Time.time+ dtime;
				/* Устанавливаем скины врагов*/
				if(nfirm == 0){
				mtest.lev.SetSkin(Z[0],GD.FD[1].usrdata.nfirm);}
				if(nfirm != 0){mtest.lev.SetSkin(Z[0],GD.FD[0].usrdata.nfirm);}
					// Gives each remote slot's skin to its mapped enemy; for example, with nfirm 1
					// and three players, slot 0 goes to Z[0] and slot 2 to Z[1].
					for(int i = 0;i < numpl;i++){
						if(i > nfirm){mtest.lev.SetSkin(Z[i-1],GD.FD[i].usrdata.nfirm);}
						if(i < nfirm){mtest.lev.SetSkin(Z[i],GD.FD[i].usrdata.nfirm);}
					}
				// From now on SendMessage tags outgoing data as "getnews", and the handler applies
				// incoming getnews updates.
				f = fase.getnews;
				mtest.ui.wndGamePlay.SetActive(true);
			}else{
				// Resends hello every dtime seconds while any answer is missing. The hello timeout
				// is checked only on a resend, so with dtime 5 and max_wait_hello 30 it fires at
				// the first resend after 30 seconds.
				if(!isAns() && wtime2 < Time.time){
					SendMessage(GD.FD[nfirm].usrdata);
					wtime2 = Time.time+ dtime;
				if(Time.time > wtime + max_wait_hello){f = fase.helloerr;}
				}
			}
		}
		// Restamps both timers each frame it stays in error, and reuses the wroomerr window with
		// hello-specific captions.
		if (f == fase.helloerr) {
			wtime = Time.time;
			wtime2 = Time.time;
			onWndDisable(f,d);
			wroomerr.SetActive(true);
			UnityEngine.GameObject.Find("ttl_wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,5];
			UnityEngine.GameObject.Find("wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,34,6];
			UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,1];
		}
		if (f == fase.getnews) {
			onWndDisable(f,d);
		}
		if (f == fase.getnewserr) {
			onWndDisable(f,d);
			wroomerr.SetActive(true);
			UnityEngine.GameObject.Find("ttl_wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,35,0];
			UnityEngine.GameObject.Find("wait_err_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,35,1];
			UnityEngine.GameObject.Find("btn_back_multi_txt").GetComponent<UnityEngine.UI.Text>().text = L.w[mtest.ui.lngN,48,1];
		}
	}
	/// <summary>
	/// Handles every incoming real-time message. It drops its own messages and unknown senders,
	/// deserializes the pFirmData, updates the handshake flags and answers hellos. In getnews it
	/// applies newer player states to the mapped enemy.
	/// </summary>
	void onRealTimeMessageReceivedEvent( string senderParticipantId, byte[] bytes )
	{
			pFirmData pF; pF = new pFirmData();
			if(senderParticipantId == GPGMultiplayer.getCurrentPlayerParticipantId()){return;}
			// GetSenderId returns arr.Length for an unknown id, so this drops strangers as well as
			// anything that arrives before hello setup has built arr.
			if(arr == null || GetSenderId(senderParticipantId) >= arr.Length){return;}
			var serializer = new XmlSerializer(typeof(pFirmData));
			var ms = new MemoryStream(bytes);
			var writer = new XmlTextWriter( ms, Encoding.UTF8);
			// With XmlResolver set to null, the parser fetches no external resources referenced by
			// the payload.
			var reader = XmlReader.Create(ms, new XmlReaderSettings { XmlResolver = null });
			pF = (pFirmData)serializer.Deserialize(reader);
			// A hello is counted only after our own hello has gone out, since sendmyname is set
			// right after setup.
			if(f == fase.hello && pF.f == "hello" && sendmyname){
				msg[GetSenderId(senderParticipantId)] = true;
			}
			if(f == fase.hello && pF.f == "helloans"){
					ans[GetSenderId(senderParticipantId)] = true;}
			if(f == fase.getnews){msg1 = "health" + pF.usrdata.health +string.Empty;
				print(Mathf.Round(Time.time*100) + "==== fase: " + f +
					" ================ RECEIVE MSG: " + msg1 +
					"\n isAns(): "+isAns()+" isMsg(): "+isMsg());}
			else{msg1 = pF.f;print(Mathf.Round(Time.time*100) + "==== fase: " + f +
					" ================ RECEIVE MSG: " + msg1 +
					"\n isAns(): "+isAns()+" isMsg(): "+isMsg());}
			// Each received hello, resends included, overwrites the sender's slot data and is
			// answered with a "helloans" to that sender alone. A hello from slot 0 also carries
			// zom, the positions for every slot.
			if(pF.f == "hello" && sendmyname){
				if(GetSenderId(senderParticipantId) == 0 && pF.usrdata.zom != null && pF.usrdata.zom.Length >= numpl){//Расставляем зомби и выбранного солдата(тогда когда сообщение отправитель ВЕДУЩИЙ)
					for( int i = 0;i < numpl; i++){
							print("\n\n============= SETTING POS ON SLAVE i=:"+i+ " pos: " + 
								pF.usrdata.zom[i].x + "," + pF.usrdata.zom[i].z);
						// Slot positions map as in Z: our own slot moves the diver, a higher slot
						// moves Z[i-1] and a lower slot moves Z[i].
						if(i == nfirm){
							print("\n\n============= DIVER POS ON SLAVE i=" + i+ " pos: " + 
							      pF.usrdata.zom[i].x + "," + pF.usrdata.zom[i].z);
						GameObject.Find("diver").GetComponent<human_movement>().UD.pos = pF.usrdata.zom[i];
						GameObject.Find("diver").GetComponent<human_movement>().onSet();}
						if(i > nfirm){
							print("\n============= NEXT ON SLAVE i>nfirm: "+pF.usrdata.zom[i].x+","+pF.usrdata.zom[i].z);
						Z[i-1].GetComponent<human_movement>().UD.pos = pF.usrdata.zom[i];
							Z[i-1].GetComponent<human_movement>().onSet();}
						if(i < nfirm){
							print("\n============= Enemy pos i<nfirm: "+pF.usrdata.zom[i].x+","+pF.usrdata.zom[i].z);
						Z[i].GetComponent<human_movement>().UD.pos = pF.usrdata.zom[i];
							Z[i].GetComponent<human_movement>().onSet();}
					}
				}
				//Здесь присваиваются имена для врагов, то есть др игроков
				GD.FD[GetSenderId(senderParticipantId)].usrdata = pF.usrdata;//Берем пришедшие данные и присваиваем имена в GD
				// Empty names, and names equal to the default prefix for word-table indexes 1 or
				// 2, become "Player" plus the slot number plus one; for example, slot 2 shows as
				// Player 3.
				if(GD.FD[GetSenderId(senderParticipantId)].usrdata.name == string.Empty || 
					GD.FD[GetSenderId(senderParticipantId)].usrdata.name == L.w[1,37,0] || GD.FD[GetSenderId(senderParticipantId)].usrdata.name == L.w[2,37,0]){//На случай если игры разных версий!!!
					GD.FD[GetSenderId(senderParticipantId)].usrdata.name = "Player " + (GetSenderId(senderParticipantId)+1);}
				pF.f = "helloans";
				SendAMessage(senderParticipantId,pF);
			}
			// Messages are unreliable and may arrive out of order, so a getnews update is applied
			// only when its timestamp beats the last one kept for that sender. Each timestamp is
			// compared only with that same sender's earlier ones.
			if(f == fase.getnews && pF.f == "getnews" && pF.usrdata.timest > GD.FD[GetSenderId(senderParticipantId)].usrdata.timest){
				GD.FD[GetSenderId(senderParticipantId)].usrdata.timest = pF.usrdata.timest;
				GD.FD[GetSenderId(senderParticipantId)].usrdata = pF.usrdata;
				// A sender in a higher slot than ours drives Z[slot-1]; the branch below handles
				// lower slots with Z[slot].
				if(GetSenderId(senderParticipantId) > nfirm){
					// A nonzero weapon id marks a shot: the weapon is stored for the kill feed and
					// the shooting animation plays.
					if(pF.usrdata.weap_id != 0){
						Z[GetSenderId(senderParticipantId)-1].GetComponent<human_movement>().enemy_weap = pF.usrdata.weap_id;
						GD.FD[GetSenderId(senderParticipantId)].usrdata.enemy_weap = pF.usrdata.weap_id;
						Z[GetSenderId(senderParticipantId)-1].GetComponent<AnimationCntr>().ShootingPlay();}
					// A kill is detected when the local copy is still alive but the update reports
					// health at or below zero. The update's nfirm is then read as the slot
					// credited with the kill, after a check that it lies inside GD.FD. When that
					// slot is ours, the player gains 80 money and 1 rating, and the new rating is
					// submitted.
					if(Z[GetSenderId(senderParticipantId)-1].GetComponent<human_movement>().UD.health > 0 && pF.usrdata.health <= 0 &&
						pF.usrdata.nfirm >= 0 && pF.usrdata.nfirm < GD.FD.Length){//kill
						GameObject.Find("UI2").GetComponent<kills_stat>().ShowStat(GD.FD[pF.usrdata.nfirm].usrdata.name,GD.FD[GetSenderId(senderParticipantId)].usrdata.name,GD.FD[pF.usrdata.nfirm].usrdata.enemy_weap);
						if(pF.usrdata.nfirm == nfirm){PlayerPrefs.SetInt("MONEY",(PlayerPrefs.GetInt("MONEY") + 80));
							PlayerPrefs.SetInt("rating",(PlayerPrefs.GetInt("rating") + 1));
							PlayGameServices.submitScore(mtest.ml.leaderboardID,PlayerPrefs.GetInt("rating"));}
					}
					// The enemy's whole state is replaced by the update, and onSet then applies
					// the received position and rotation.
					Z[GetSenderId(senderParticipantId)-1].GetComponent<human_movement>().UD = pF.usrdata;
					Z[GetSenderId(senderParticipantId)-1].GetComponent<human_movement>().UD.pos = pF.usrdata.pos;
					Z[GetSenderId(senderParticipantId)-1].GetComponent<human_movement>().UD.eulerA = pF.usrdata.eulerA;
					Z[GetSenderId(senderParticipantId)-1].GetComponent<human_movement>().onSet();
					UnityEngine.MonoBehaviour.print ("\n\n============== on master received and setting zombie data ===============");
					UnityEngine.MonoBehaviour.print("my deadtime: "+GameObject.Find ("diver").GetComponent<human_movement>().deadtime+ " Time.time: "+Time.time);
				}
				// Mirrors the branch above for senders in lower slots, which map to Z[slot] with
				// no offset.
				if(GetSenderId(senderParticipantId) < nfirm){
					if(pF.usrdata.weap_id != 0){
						Z[GetSenderId(senderParticipantId)].GetComponent<human_movement>().enemy_weap = pF.usrdata.weap_id;
						GD.FD[GetSenderId(senderParticipantId)].usrdata.enemy_weap = pF.usrdata.weap_id;
						Z[GetSenderId(senderParticipantId)].GetComponent<AnimationCntr>().ShootingPlay();}
					if(Z[GetSenderId(senderParticipantId)].GetComponent<human_movement>().UD.health > 0 && pF.usrdata.health <= 0 &&
						pF.usrdata.nfirm >= 0 && pF.usrdata.nfirm < GD.FD.Length){//kill
						GameObject.Find("UI2").GetComponent<kills_stat>().ShowStat(GD.FD[pF.usrdata.nfirm].usrdata.name,GD.FD[GetSenderId(senderParticipantId)].usrdata.name,GD.FD[pF.usrdata.nfirm].usrdata.enemy_weap);
						UnityEngine.MonoBehaviour.print("\n\n============== on slave received that i'm a killer  =============== me nfirm: "+nfirm+" pF.usrdata.nfirm: "+pF.usrdata.nfirm);
						if(pF.usrdata.nfirm == nfirm){PlayerPrefs.SetInt("MONEY",(PlayerPrefs.GetInt("MONEY") + 80));
							PlayerPrefs.SetInt("rating",(PlayerPrefs.GetInt("rating") + 1));
							PlayGameServices.submitScore(mtest.ml.leaderboardID,PlayerPrefs.GetInt("rating"));}
					}
					Z[GetSenderId(senderParticipantId)].GetComponent<human_movement>().UD = pF.usrdata;
					Z[GetSenderId(senderParticipantId)].GetComponent<human_movement>().UD.pos = pF.usrdata.pos;
					Z[GetSenderId(senderParticipantId)].GetComponent<human_movement>().UD.eulerA = pF.usrdata.eulerA;
					Z[GetSenderId(senderParticipantId)].GetComponent<human_movement>().onSet();
					UnityEngine.MonoBehaviour.print ("\n\n============== on slave received and setting zombie data  ===============");
					UnityEngine.MonoBehaviour.print("my deadtime: "+GameObject.Find ("diver").GetComponent<human_movement>().deadtime+ " Time.time: "+Time.time);
				}
			}
	}
	/// <summary>
	/// Serializes the given pFirmData unchanged; an empty participant id broadcasts instead of
	/// sending to one peer.
	/// </summary>
	public void SendAMessage(string participantId, object pObject){//сообщить о своем появлении
		var stream = new MemoryStream();
		var serializer = new XmlSerializer(typeof(pFirmData));
		var writer = new XmlTextWriter( stream, Encoding.UTF8);
		pFirmData pF; pF = new pFirmData();
		pF = (pFirmData)pObject;
		serializer.Serialize (writer, pF);
		stream = (MemoryStream)writer.BaseStream;
		if(participantId!=string.Empty){
		GPGMultiplayer.sendUnreliableRealtimeMessage(participantId,stream.ToArray());}
		else{GPGMultiplayer.sendUnreliableRealtimeMessageToAll(stream.ToArray());}
		msg3 = Mathf.Round(Time.time*100) + "sendans:  " + pF.f + " ";
		Debug.Log("==============================SEND ANS MESSAGE" + "\n\n\n" + msg2+" Lenght: "+stream.Length);
	}
	/// <summary>
	/// Tags the payload with the current phase, either "hello" or "getnews", and stamps it with
	/// Time.time, which receivers use to reject older getnews updates. It always broadcasts to the
	/// whole room.
	/// </summary>
	public void SendMessage(object pObject){//сообщить о своем появлении
		var stream = new MemoryStream();
		var serializer = new XmlSerializer(typeof(pFirmData));
		var writer = new XmlTextWriter( stream, Encoding.UTF8);
		pFirmData pF; pF = new pFirmData();
		if(f == fase.hello){
			pF.f = "hello";
			pF.usrdata = (UsrData)pObject;
			pF.usrdata.timest = Time.time;
			serializer.Serialize (writer, pF);
			stream = (MemoryStream)writer.BaseStream;
		}
		if(f == fase.getnews){
			pF.f = "getnews";
			pF.usrdata = (UsrData)pObject;
			pF.usrdata.timest = Time.time;
			serializer.Serialize (writer, pF);
			stream = (MemoryStream)writer.BaseStream;
			
		}
		GPGMultiplayer.sendUnreliableRealtimeMessageToAll(stream.ToArray());
		msg2 = Mathf.Round(Time.time*100) + " send: " + pF.f + "x,z: " + pF.usrdata.pos.x
			+ ", " + pF.usrdata.pos.z + " health: " + pF.usrdata.health ;
		Debug.Log("==============================SENDMESSAGE" + "\n\n\n" + msg2+" Lenght: "+stream.Length);
    }
	/// <summary>
	/// Gives each participant a slot number. It builds a numeric key per id from the hash codes of
	/// its trailing characters, sorts ids by key, and takes the local id's position as nfirm. Peers
	/// holding the same ids and hash codes reach the same numbering.
	/// </summary>
	public void GetId(){//прив на номер актера
		string c = string.Empty;
		string a = string.Empty;
		System.Numerics.BigInteger h;
		for(int i = 0;i < arr.Length;i++)
		{
			// The first pass uses only the last character. On a clash with an earlier key, the
			// loop repeats with p one lower, and both keys are rebuilt from one more trailing
			// character until they differ.
			int p = arr[i].Length-1;
			bool z = true;
			while(z){
				p -= 1;
				z = false;
				c = string.Empty;
				for( int j = arr[i].Length-1;j > p;j--){c += arr[i][j].GetHashCode()+ string.Empty;}
				arr2[i] = System.Numerics.BigInteger.Parse(c);
				for( int j = 0;j < i;j++){if(arr2[i] == arr2[j]){
						c = string.Empty;
						for(int x = arr[i].Length-1;x > p-1;x--){c += arr[j][x].GetHashCode()+ string.Empty;}
						arr2[j] = System.Numerics.BigInteger.Parse(c);z = true;}}
				}
		}
		// Bubble sort ascending by key, moving each id together with its key; for example, keys 7,
		// 3, 5 become 3, 5, 7.
		for(int i = 0; i < arr.Length; i++) //разворачиваем массив, от меньшей хэш суммы, к большей
		{
			for(int j = 0;j < arr.Length-i-1;j++)
			{ 
				if( arr2[j]>arr2[j+1]) // Сравниваем хэш суммы
				{ 
					h = arr2[j];
					arr2[j] = arr2[j+1];
					arr2[j+1] = h;	
					a = arr[j]; 
					arr[j] = arr[j+1]; 
					arr[j+1] = a;
				}
			}
		}
		// After sorting, with keys 7, 3, 5 where the local id held key 7, it lands at index 2, so
		// nfirm is 2.
		for(int i = 0; i < arr.Length; i++) //присваиваем порядок каждому игроку
		{
			players[i,0] = arr[i];
			if(arr[i] == GPGMultiplayer.getCurrentPlayerParticipantId())
			{
				nfirm = i;
			}
		}
	}
	/// <summary>
	/// Linear search returning the slot index, or arr.Length when the id is absent.
	/// </summary>
	public int GetSenderId(string senderParticipantId){//определяем id по senderParticipantId
		int i;
		for(i = 0;i < arr.Length;i++){
			if(arr[i] == senderParticipantId){return i;}
		}
		return i;
	}
	public bool isDataLoad(){
		return true;
	}
	/// <summary>
	/// True when every slot except our own has sent a hello; with two players, only the other slot
	/// is checked.
	/// </summary>
	public bool isMsg(){
		for(int i = 0;i < msg.Length;i++){if(i != nfirm && msg[i] != true){return false;}}
		return true;
	}
	public bool isAns(){
		for(int i = 0;i < ans.Length;i++){if(i != nfirm && ans[i] != true){return false;}}
		return true;
	}
	/// <summary>
	/// Players who left never send, so their slots count as finished for both the hello and the
	/// answer checks.
	/// </summary>
	public void SetLeftPl(){//После измения  размера комнаты, удалившихся участников устанавливаем в положение msg ans true как будто все игроки державшие эти поля отправили сообщения
		if(leftpl.Length > 0 && msg.Length > 0 && ans.Length > 0 && arr.Length > 0){
			for(int i = 0;i < leftpl.Length;i++){
				if(leftpl[i]){msg[i] = true;ans[i] = true;}}}
	}
	/// <summary>
	/// Before hello setup arr is null, so only the counters are reset.
	/// </summary>
	public void ClearPlayers(){//В начале игры
		isSolsended = false; send_sinh = 0; send_sinh2 = 0;quit_cnt = 0;
		if(arr != null){
		for(int i = 0;i < arr.Length;i++){
			ans[i] = false;
			msg[i] = false;
		}
		}
	}
	/// <summary>
	/// Clears the match flags but keeps the per-slot arrays, which the next hello setup
	/// reallocates.
	/// </summary>
	public void MultiReset(){
		isPeerLeft = false;
		isRoomLeft = false;
		isSendSolExpire = false;
		isMaster = false;
		sendmyname = false;
		PeerLeftID = string.Empty;//игрок покинул игру
		quit_cnt = 0; send_sinh = 0; send_sinh2 = 0;
	}
	void onPeerConnectedEvent( string id ){
    }
	/// <summary>
	/// Restarts both timers so the hello timeout counts from the moment the room connects, then
	/// enters the hello phase. The sound plays when the saved Snd value is 0.
	/// </summary>
	void onRoomConnectedEvent( GPGRoom room, GPGRoomUpdateStatus status )
	{
		if(PlayerPrefs.GetInt("Snd") == 0){GameObject.Find("gudok").GetComponent<AudioSource>().Play();}
		_isGameInProgress = true;
		wtime2 = Time.time;
		wtime = Time.time;
		f = fase.hello;
    }
	/// <summary>
	/// Leaving the room counts as an error only during isdataload, calc or getnews, and not while
	/// the end or dead screen is up.
	/// </summary>
	private void onDisconnectedOrLeftRoom(){
		if(PlayerPrefs.GetInt("Snd") == 0){GameObject.Find("wrong").GetComponent<AudioSource>().Play();}
		if(ui.disp != UI_shooter.dis.endg && ui.disp != UI_shooter.dis.dead){
			if(f == fase.isdataload || f == fase.calc || f == fase.getnews){
		isRoomLeft = true;
		
		f = fase.wroomerr;
			}
		}
	}
	/// <summary>
	/// Marks the leaver's slot so the handshake can finish without it. With two players the match
	/// ends at once; otherwise Update shows the peer-left popup. sendmyname guarantees that leftpl
	/// has already been sized.
	/// </summary>
	private void onPeerLeftEvent(string participantId){
		if(PlayerPrefs.GetInt("Snd") == 0){GameObject.Find("wrong").GetComponent<AudioSource>().Play();}
		if(ui.disp != UI_shooter.dis.endg && ui.disp != UI_shooter.dis.dead){
		if(f != fase.menu && f != fase.auth && sendmyname){//если не отсоединились от таймаута или подобного; before hello builds the players' arrays the room goes on without the leaver
		ui.disp = UI_shooter.dis.no;
		leftpl[GetSenderId(participantId)] = true;
		if(numpl == 2){
			isRoomLeft = true;//в 2 игроках выходим сразу
			f = fase.wroomerr;
		}else{
			isPeerLeft = true;
		PeerLeftID = participantId;
		}
		}
		}
    }
	/// <summary>
	/// The parameters shadow the fields of the same names. All "wnd" objects are hidden only when
	/// the pair changes, so a window activated afterwards in the same phase stays visible on later
	/// frames.
	/// </summary>
	public void onWndDisable(fase f, disp d){//всплывающие окна один активен всегда
		if(chfase != f || chdisp != d){
		GameObject[] gs = GameObject.FindGameObjectsWithTag("wnd");
		foreach(GameObject g in gs){g.SetActive(false);}
			chfase = f; chdisp = d;}
	}
	/// <summary>
	/// Requests all-time scores for this leaderboard.
	/// </summary>
	public void GetRating(){
		PlayGameServices.loadScoresForLeaderboard(leaderboardID,GPGLeaderboardTimeScope.AllTime,false,false);
	}
    /// <summary>
    /// Subscribes the handlers to plugin events; OnDisable removes them so a disabled object gets
    /// no callbacks.
    /// </summary>
    private void OnEnable()
    {
        GPGMultiplayerManager.onRoomConnectedEvent += onRoomConnectedEvent;
		GPGMultiplayerManager.onPeerLeftEvent += onPeerLeftEvent;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onLeftRoomEvent += onDisconnectedOrLeftRoom;
		GPGMultiplayerManager.onPeerConnectedEvent += onPeerConnectedEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
	}
	private void OnDisable()
	{
		GPGMultiplayerManager.onRoomConnectedEvent -= onRoomConnectedEvent;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onLeftRoomEvent -= onDisconnectedOrLeftRoom;
		GPGMultiplayerManager.onPeerLeftEvent -= onPeerLeftEvent;
		GPGMultiplayerManager.onPeerConnectedEvent -= onPeerConnectedEvent;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
	}
	void onWaitingRoomCompletedEvent( bool didSucceed )
    {
        _isGameInProgress = didSucceed;
    }
    public void submitScoreFailedEvent( string leaderboardId, string error )
	{
		Debug.Log( "submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error );
	}
	public void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		Debug.Log("submitScoreSucceededEvent");
		Prime31.Utils.logObject(scoreReport);
	}
}
