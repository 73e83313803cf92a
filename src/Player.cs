/*
 * Drives the local player every physics step: it reads keyboard and mouse, or touch and tilt, into
 * the movement record held by the human_movement component (UD), works out whether anything
 * changed, and in the multiplayer getnews phase sends that record through mtest.ml. Each step
 * first copies and clears the tp action slots, lets WhichButton or WhichButtonMobile refill them
 * from slot 0 upward, then compares them with the copy. The same step keeps the player inside the
 * play area, hides damage images once a timer passes, plays ambient town sounds and an occasional
 * camera clip, and refreshes the ammo and money texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Player : MonoBehaviour {
	private bool debuggg = true;
	public GameObject cam;
	public int weap_id = 1;
	public bool CamAnimation;
	private float dodger = 1f;
	/// <summary>
	/// Latest accelerometer x reading, written by WhichButtonMobile; beyond ±0.2 it turns the
	/// player.
	/// </summary>
	public static float Serfing=0;

	/// <summary>
	/// Time after which HideDamage switches the Death images off, compared against Time.time.
	/// </summary>
	public float dtime_show;
	private float event_time;
	UsrData prev_UD;
	UsrData.tme[] prev_tp;
	private float speedX;
	/// <summary>
	/// Reused by WhichButton both as the pitch step and as the resulting pitch angle.
	/// </summary>
	private float speedZ;
	void Start(){
		GameObject.Find ("UI2").GetComponent<options> ().ReloadGraf ();
	}
	void FixedUpdate () {
		// Integer Range excludes its maximum, so this yields 0..999 and only 999 passes: about one
		// step in a thousand, and only while the Snd preference is 0; the town index runs 1..14.
		if (UnityEngine.Random.Range (0, 1000)>998 && PlayerPrefs.GetInt ("Snd") == 0) {
			GameObject.Find("town"+UnityEngine.Random.Range(1,15)).GetComponent<AudioSource>().Play();
		}

		if (mtest.ui != null && mtest.ml != null) {

			// Single-player runs this block every step, multiplayer only in the getnews phase;
			// both need mtest.ui and mtest.ml to exist.
			if (mtest.ui.disp == UI_shooter.dis.single || (mtest.ui.disp == UI_shooter.dis.multi && mtest.ml.f == multigame_shooter.fase.getnews)) {
				// Leaving the 80..400 square on x or z moves the player to a position from
				// coords.GetCoords.
				if (this.transform.position.z < 80 || this.transform.position.z > 400 || this.transform.position.x < 80 || this.transform.position.x > 400) {
					this.transform.position = coords.GetCoords ();
				}

				HideDamage ();
			// The copy is taken before the slots are cleared so that the comparison below can tell
			// whether this step's input differs from the last one.
			prev_tp=new UsrData.tme[GetComponent<human_movement>().UD.tp.Length];
			for(int j=0;j<prev_tp.Length;j++){
			prev_tp[j]=GetComponent<human_movement>().UD.tp[j];
			}
			// Clearing makes any slot the input readers don't write this step read as no.
			for(int j=0;j<GetComponent<human_movement>().UD.tp.Length;j++){
			GetComponent<human_movement>().UD.tp[j]=UsrData.tme.no;
			}

			// Any active object tagged wnd blocks input, except wndKillStat.
			bool wndNow = false;
			foreach (GameObject findGO in GameObject.FindGameObjectsWithTag("wnd"))
				if (findGO.activeSelf && findGO.name != "wndKillStat")
					wndNow = true;
			// Input is read only after deadtime has passed and while no window is open.
			if (GetComponent<human_movement>().deadtime<Time.time && !wndNow) { 
					// Any touch or nonzero tilt selects the mobile reader; otherwise keyboard and
					// mouse are read.
					if (Input.touches.Length > 0 || Input.acceleration.x != 0 || Input.acceleration.y != 0) {
						WhichButtonMobile ();
					} else {
						WhichButton();
					}
			}
			// An open window also cancels any shot in progress.
			if (wndNow) {
				GetComponent<human_movement>().UD.weap_id=0;
			}
				bool obnov=false;
			for(int j=0;j<prev_tp.Length;j++){
				if(prev_tp[j]!=GetComponent<human_movement>().UD.tp[j]){obnov=true;}
			}
			// A shot the bullet component refuses is dropped here, before the check below, so it
			// does not force a send.
			if (mtest.ml.f == multigame_shooter.fase.getnews && GetComponent<human_movement> ().UD.weap_id != 0) {
				if (!GetComponent<bullet> ().CanIShot (GetComponent<human_movement> ().UD.weap_id))
					GetComponent<human_movement> ().UD.weap_id = 0;
			}
			// Firing sends every step even when the action slots are unchanged.
			if(GetComponent<human_movement>().UD.weap_id!=0){obnov=true;}
			if(mtest.ml.f==multigame_shooter.fase.getnews && obnov){

				// Position and angles are copied into the record only when it is about to be sent.
				GetComponent<human_movement>().UD.pos=this.transform.position;
				GetComponent<human_movement>().UD.eulerA=this.transform.eulerAngles;
				prev_UD = GetComponent<human_movement> ().UD;
				mtest.ml.SendMessage (GetComponent<human_movement> ().UD);
				
			}
				bool cam_an_go = false;
			if (!cam.GetComponent<Animation>().IsPlaying("cam_shoot") &&
				!cam.GetComponent<Animation>().IsPlaying("cam_death") &&
				!cam.GetComponent<Animation>().IsPlaying("cam_getup"))
				cam_an_go = true;
			// cam_an_go is true only when cam_shoot isn't playing, so this reduces to: no idle
			// clip while a weapon is being fired.
			if(cam_an_go && !cam.GetComponent<Animation>().IsPlaying("cam_shoot") && GetComponent<human_movement> ().UD.weap_id!=0)
				cam_an_go=false;
			// Values 996..999 pass, about four steps in a thousand.
			if (CamAnimation && cam_an_go && UnityEngine.Random.Range (0, 1000) > 995 && !cam.GetComponent<Animation> ().IsPlaying ("cam") && GetComponent<human_movement>().deadtime<Time.time) {
				cam.GetComponent<Animation> ().Play ("cam");
			}

				// The HUD uses the weap_id field, the selected weapon, not UD.weap_id, which is 0
				// whenever the player isn't firing; columns 2 and 3 of that s_timer0 row are
				// shown.
				GameObject.Find ("BulletTxt").GetComponent<Text>().text =  GetComponent<bullet>().s_timer0[weap_id,2]+"";
				GameObject.Find ("BulletTxt2").GetComponent<Text>().text = " / "+GetComponent<bullet>().s_timer0[weap_id,3];
				GameObject.Find ("MoneyTxt").GetComponent<Text>().text = PlayerPrefs.GetInt ("MONEY") + "$";
			}
		}
	}
	void WhichButtonMobile(){
		float[] posFire=new float[4];
		float[] pos=new float[4];
		int k=0;
		Player.Serfing = Input.acceleration.x;
		if (Player.Serfing < -0.2f) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.around_l;
			k++;
		}
		if (Player.Serfing > 0.2f) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.around_r;
			k++;
		}
		// Stays 0 unless some touch lands on the fire button.
		GetComponent<human_movement>().UD.weap_id=0;
		for(int i=0;i<Input.touches.Length;i++){
			// A button's screen area is its anchor box scaled by the screen size, e.g. anchorMin.x
			// 0.8 on a 1920-wide screen gives 1536; the comparisons are strict, so edges don't
			// count.
			posFire[0]=Screen.width*GameObject.Find ("fire").GetComponent<RectTransform>().anchorMin.x;
			posFire[1]=Screen.height*GameObject.Find ("fire").GetComponent<RectTransform>().anchorMin.y;
			posFire[2]=Screen.width*GameObject.Find ("fire").GetComponent<RectTransform>().anchorMax.x;
			posFire[3]=Screen.height*GameObject.Find ("fire").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>posFire[0] && Input.touches[i].position.x<posFire[2] && Input.touches[i].position.y>posFire[1] && Input.touches[i].position.y<posFire[3]){
				// The shot runs along the touch ray from distance 0 to 300 units.
				Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
				GetComponent<human_movement>().UD.sht_start_pos=ray.GetPoint(0);
				GetComponent<human_movement>().UD.sht_end_pos=ray.GetPoint(300);
				GetComponent<human_movement>().UD.weap_id=weap_id;
				if(i<=GetComponent<human_movement>().UD.tp.Length)
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.shoot;
				k++;
			}

			// Every button a touch falls inside writes the next slot k, so overlapping buttons or
			// several fingers fill several slots in test order.
			pos[0]=Screen.width*GameObject.Find ("btnleft_ar").GetComponent<RectTransform>().anchorMin.x;
			pos[1]=Screen.height*GameObject.Find ("btnleft_ar").GetComponent<RectTransform>().anchorMin.y;
			pos[2]=Screen.width*GameObject.Find ("btnleft_ar").GetComponent<RectTransform>().anchorMax.x;
			pos[3]=Screen.height*GameObject.Find ("btnleft_ar").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>pos[0] && Input.touches[i].position.x<pos[2] && Input.touches[i].position.y>pos[1] && Input.touches[i].position.y<pos[3]){
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.around_l;
				k++;
			}
			pos[0]=Screen.width*GameObject.Find ("btnfwrd").GetComponent<RectTransform>().anchorMin.x;
			pos[1]=Screen.height*GameObject.Find ("btnfwrd").GetComponent<RectTransform>().anchorMin.y;
			pos[2]=Screen.width*GameObject.Find ("btnfwrd").GetComponent<RectTransform>().anchorMax.x;
			pos[3]=Screen.height*GameObject.Find ("btnfwrd").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>pos[0] && Input.touches[i].position.x<pos[2] && Input.touches[i].position.y>pos[1] && Input.touches[i].position.y<pos[3]){
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.forw;
				k++;
			}
			pos[0]=Screen.width*GameObject.Find ("btnbwrd").GetComponent<RectTransform>().anchorMin.x;
			pos[1]=Screen.height*GameObject.Find ("btnbwrd").GetComponent<RectTransform>().anchorMin.y;
			pos[2]=Screen.width*GameObject.Find ("btnbwrd").GetComponent<RectTransform>().anchorMax.x;
			pos[3]=Screen.height*GameObject.Find ("btnbwrd").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>pos[0] && Input.touches[i].position.x<pos[2] && Input.touches[i].position.y>pos[1] && Input.touches[i].position.y<pos[3]){
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.back;
				k++;
			}
			pos[0]=Screen.width*GameObject.Find ("btnright_ar").GetComponent<RectTransform>().anchorMin.x;
			pos[1]=Screen.height*GameObject.Find ("btnright_ar").GetComponent<RectTransform>().anchorMin.y;
			pos[2]=Screen.width*GameObject.Find ("btnright_ar").GetComponent<RectTransform>().anchorMax.x;
			pos[3]=Screen.height*GameObject.Find ("btnright_ar").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>pos[0] && Input.touches[i].position.x<pos[2] && Input.touches[i].position.y>pos[1] && Input.touches[i].position.y<pos[3]){
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.around_r;
				k++;
			}

			pos[0]=Screen.width*GameObject.Find ("btnleft").GetComponent<RectTransform>().anchorMin.x;
			pos[1]=Screen.height*GameObject.Find ("btnleft").GetComponent<RectTransform>().anchorMin.y;
			pos[2]=Screen.width*GameObject.Find ("btnleft").GetComponent<RectTransform>().anchorMax.x;
			pos[3]=Screen.height*GameObject.Find ("btnleft").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>pos[0] && Input.touches[i].position.x<pos[2] && Input.touches[i].position.y>pos[1] && Input.touches[i].position.y<pos[3]){
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.step_l;
				k++;
			}
			pos[0]=Screen.width*GameObject.Find ("btnright").GetComponent<RectTransform>().anchorMin.x;
			pos[1]=Screen.height*GameObject.Find ("btnright").GetComponent<RectTransform>().anchorMin.y;
			pos[2]=Screen.width*GameObject.Find ("btnright").GetComponent<RectTransform>().anchorMax.x;
			pos[3]=Screen.height*GameObject.Find ("btnright").GetComponent<RectTransform>().anchorMax.y;
			if(Input.touches[i].position.x>pos[0] && Input.touches[i].position.x<pos[2] && Input.touches[i].position.y>pos[1] && Input.touches[i].position.y<pos[3]){
				GetComponent<human_movement>().UD.tp[k]=UsrData.tme.step_r;
				k++;
			}

		}
	}
		/// <summary>
		/// Each test either writes its action at slot k and advances, or writes no at k without
		/// advancing, so the next hit overwrites that slot; e.g. W up and S down gives slot 0 = no,
		/// then slot 0 = back, k = 1.
		/// </summary>
		void WhichButton(){
		int k=0;
		if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.forw;
			k++;
		} else {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}
		if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.back;
			k++;
		} else {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}
		if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.step_l;
			k++;
		} else {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}
		if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.step_r;
			k++;
		} else {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}

		if(Input.GetKey(KeyCode.Mouse0)){
			// Same 0 to 300 unit shot ray as the touch path, taken from the mouse position.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			GetComponent<human_movement>().UD.sht_start_pos=ray.GetPoint(0);
			GetComponent<human_movement>().UD.sht_end_pos=ray.GetPoint(300);
			GetComponent<human_movement>().UD.weap_id=weap_id;
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.shoot;
			k++;
		} else {
			GetComponent<human_movement>().UD.weap_id=0;
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}
		// Moving the cursor past the left or right screen edge turns the player.
		if(Input.mousePosition.x>Screen.width) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.around_r;
			k++;
		} else {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}
		if(Input.mousePosition.x<0) {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.around_l;
			k++;
		} else {
			GetComponent<human_movement>().UD.tp[k]=UsrData.tme.no;
		}
		// Cursor above the screen pitches Cam1 up. Lerp clamps its t to 0..1, so the first step
		// from speedZ 0 is Lerp(1,4,0.1) = 1.3 degrees; speedZ then holds the angle, so later
		// steps usually have t ≥ 1 and move 4 degrees.
		if(Input.mousePosition.y>Screen.height) {
			speedZ += 0.1f;
			speedZ=Mathf.Lerp(1f,4f,speedZ);
			speedZ=GameObject.Find("Cam1").transform.eulerAngles.x-speedZ;
			// Angles below 90 are kept at -90 or above; otherwise 270..360. E.g. x = 2 minus 4
			// gives -2, which Unity stores as 358.
			if(speedZ<90){
				speedZ= Mathf.Clamp(speedZ, -90,90);
			}else{
				speedZ= Mathf.Clamp(speedZ, 270,360);
			}
			GameObject.Find ("Cam1").transform.eulerAngles = new Vector3(speedZ,GameObject.Find("Cam1").transform.eulerAngles.y,0);
		}
		// Cursor below the screen pitches down; results under 60 are capped at 50, e.g. 48 + 4 =
		// 52 becomes 50.
		if(Input.mousePosition.y < 0) {
			speedZ += 0.1f;
			speedZ=Mathf.Lerp(1f,4f,speedZ);
			speedZ=GameObject.Find("Cam1").transform.eulerAngles.x+speedZ;
			if(speedZ<60){
				speedZ= Mathf.Clamp(speedZ, -10,50);
			}else{
				speedZ= Mathf.Clamp(speedZ, 270,360);
			}
			GameObject.Find ("Cam1").transform.eulerAngles = new Vector3(speedZ,GameObject.Find("Cam1").transform.eulerAngles.y,0);
		}
		}

	void HideDamage(){
		if (dtime_show < Time.time) {
			// The images are switched off only if at least one is still showing, so nothing is
			// written once all six are already hidden.
			if (GameObject.Find ("Death1").GetComponent<Image>().enabled ||
				GameObject.Find ("Death2").GetComponent<Image>().enabled ||
				GameObject.Find ("Death3").GetComponent<Image>().enabled ||
				GameObject.Find ("Death4").GetComponent<Image>().enabled ||
				GameObject.Find ("Death5").GetComponent<Image>().enabled ||
				GameObject.Find ("Death6").GetComponent<Image>().enabled) {
				GameObject.Find ("Death1").GetComponent<Image>().enabled = false;
				GameObject.Find ("Death2").GetComponent<Image>().enabled = false;
				GameObject.Find ("Death3").GetComponent<Image>().enabled = false;
				GameObject.Find ("Death4").GetComponent<Image>().enabled = false;
				GameObject.Find ("Death5").GetComponent<Image>().enabled = false;
				GameObject.Find ("Death6").GetComponent<Image>().enabled = false;
			}
		}
	}
}
