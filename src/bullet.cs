/*
 * Handles firing for one character: Start fills a per-weapon table in s_timer0 and resets pistol
 * visibility, CanIShot and onShoot compare two timestamps in s_timer with Time.time, and onShoot
 * then spends ammo, plays effects and sounds, casts a ray and damages whatever Player, Enemy or
 * medic object it hits. Update runs only for the object named diver and tilts the visible pistol
 * while a reload is running. s_timer[0] holds when the next shot is allowed and s_timer[1] when
 * the reload ends; only onShoot writes them, so Start must run before the other methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullet : MonoBehaviour {
	
	public GameObject pistol1;
	public GameObject pistol2;
	public GameObject pistol3;
	

	/// <summary>
	/// Rows are weapon ids; only rows 1 to 3 are filled in Start, so any other id keeps zero rounds
	/// and never passes the ammo check.
	/// </summary>
	public float[,] s_timer0;
	public float [] s_timer; //timer[]
	private bool debuggg = false;
	/// <summary>
	/// Set once Update has tilted the pistols for the current reload, so the angle is written once
	/// per reload rather than every frame.
	/// </summary>
	private bool reload = false;
	private float dtime_show;
	public void Start(){
		s_timer0 = new float[20,6];
		s_timer = new float[2];
			
		s_timer0[1,0] = 1; //импульс по спусковому крючку
		s_timer0[1,1] = 4; //перезарядка в секунды
		s_timer0[1,2] = 12; //количество патронов
		s_timer0[1,3] = 1; //магазинов в запасе
		s_timer0[1,4] = 12; //количество в обойме
		s_timer0[1,5] = 18; //урон
		s_timer0[2,0] = 0.05f;
		s_timer0[2,1] = 6;
		s_timer0[2,2] = 30;
		s_timer0[2,3] = 1;
		s_timer0[2,4] = 30;
		s_timer0[2,5] = 31;
		s_timer0[3,0] = 0.05f;
		s_timer0[3,1] = 6;
		s_timer0[3,2] = 50;
		s_timer0[3,3] = 1;
		s_timer0[3,4] = 50;
		s_timer0[3,5] = 51;
		if (gameObject.name == "diver") gameObject.GetComponent<Player>().weap_id = 1;
		else if ((gameObject.GetComponent<human_movement>().role == "Enemy") && (mtest.ui.disp != UI_shooter.dis.multi)) { //enemy
			// Integer division lowers enemy delays as the stored level rises: at main_level 4 the
			// delays become 3 - 2 = 1, 5 - 2 = 3 and 8 - 2 = 6 seconds.
			s_timer0[1,0] = 3 - PlayerPrefs.GetInt("main_level")/2;
			s_timer0[2,0] = 5 - PlayerPrefs.GetInt("main_level")/2;
			s_timer0[3,0] = 8 - PlayerPrefs.GetInt("main_level")/2;
		}
		// Finds pistol0 to pistol2 by name anywhere in the scene, not through the pistol1 to
		// pistol3 fields, and leaves only pistol0 shown.
		GameObject.Find("pistol0").GetComponent<MeshRenderer>().enabled = true;
		GameObject.Find("pistol1").GetComponent<MeshRenderer>().enabled = false;
		GameObject.Find("pistol2").GetComponent<MeshRenderer>().enabled = false;
	}
	void Update () {
		// While a reload deadline lies ahead, each visible pistol is tilted to 320 degrees on x.
		if ((s_timer[1] > Time.time) && gameObject.name == "diver" && !reload) { //if reload && reload not passed
			if (pistol1.GetComponent<MeshRenderer>().enabled) pistol1.transform.localEulerAngles = new Vector3(320,pistol1.transform.localEulerAngles.y,pistol1.transform.localEulerAngles.z);
			if (pistol2.GetComponent<MeshRenderer>().enabled) pistol2.transform.localEulerAngles = new Vector3(320,pistol2.transform.localEulerAngles.y,pistol2.transform.localEulerAngles.z);
			if (pistol3.GetComponent<MeshRenderer>().enabled) pistol3.transform.localEulerAngles = new Vector3(320,pistol3.transform.localEulerAngles.y,pistol3.transform.localEulerAngles.z);
			reload = true;
		}
		// When the deadline has passed, visible pistols go back to 270 degrees and the flag is
		// cleared, so the next reload tilts them again.
		if ((s_timer[1] < Time.time) && gameObject.name == "diver" && reload) { //if reload && reload time is over
			if (pistol1.GetComponent<MeshRenderer>().enabled) pistol1.transform.localEulerAngles = new Vector3(270,pistol1.transform.localEulerAngles.y,pistol1.transform.localEulerAngles.z);
			if (pistol2.GetComponent<MeshRenderer>().enabled) pistol2.transform.localEulerAngles = new Vector3(270,pistol2.transform.localEulerAngles.y,pistol2.transform.localEulerAngles.z);
			if (pistol3.GetComponent<MeshRenderer>().enabled) pistol3.transform.localEulerAngles = new Vector3(270,pistol3.transform.localEulerAngles.y,pistol3.transform.localEulerAngles.z);
			reload = false;
		}
			
	}
	/// <summary>
	/// Same readiness test that onShoot applies, with no side effects: both timestamps must be past
	/// and the weapon row must still hold rounds.
	/// </summary>
	public bool CanIShot (int weap_id) {
		if ((s_timer[0] < Time.time) && (s_timer[1] < Time.time) && (s_timer0[weap_id,2] > 0)) {
			return true;
		}
		return false;
	}
	public void onShoot (Vector3 v1,Vector3 v2,int weap_id) {
		bool fire = false;
			// In multiplayer every shooter other than diver fires regardless of timers and ammo,
			// and the bookkeeping below is skipped for it.
			if ((mtest.ui.disp == UI_shooter.dis.multi) && (gameObject.name != "diver")) {fire = true;}
			// Trying to shoot during a reload plays the reload sound once, and only while sound is
			// on (Snd is 0).
			if ((s_timer[1] > Time.time)  && !GetComponent<human_movement>().snd_perez.isPlaying &&  PlayerPrefs.GetInt("Snd") == 0) {
				GetComponent<human_movement>().snd_perez.Play();
			}
			// && binds tighter than ||, so this reads as (both timers past and rounds left) or
			// fire.
			if ((s_timer[0] < Time.time) && (s_timer[1] < Time.time) && (s_timer0[weap_id,2] > 0) || (fire)) {
				if (!fire) {
					s_timer[0] = Time.time + s_timer0[weap_id,0];
					if (s_timer0[weap_id,2] > 0) s_timer0[weap_id,2]--;
					// Example with weapon 1 (12 rounds, 1 spare, 4 s reload): the 12th shot leaves
					// 0, sets the reload end to now + 4, uses the spare and refills to 12 at once,
					// yet s_timer[1] still blocks shots for those 4 s; with no spares left the
					// count stays 0.
					if (s_timer0[weap_id,2] == 0) {
						s_timer[1] = Time.time + s_timer0[weap_id,1];
						if (s_timer0[weap_id,3] > 0) {
							s_timer0[weap_id,3]--;
							s_timer0[weap_id,2] = s_timer0[weap_id,4];
						}
					}
				}
				// Effects are picked by child name: two muzzle flash particles and one shell per
				// shot.
				Component [] children = GetComponentsInChildren<ParticleSystem>();
				foreach (Component child in children) 
				{
					if (child.name == "FX_MuzzleFlash") child.GetComponent<ParticleSystem>().Emit(2);
					if (child.name == "FX_Shells") child.GetComponent<ParticleSystem>().Emit(1);
					
				}
				if (gameObject.name == "diver") GameObject.Find("Cam1").GetComponent<Animation>().Play("cam_shoot");
				
				if (PlayerPrefs.GetInt("Snd") == 0) {
				// The shot sound follows the weapon id stored in UD, not the weap_id argument.
				if (GetComponent<human_movement>().UD.weap_id == 1) GetComponent<human_movement>().snd_shoot1.Play();
				if (GetComponent<human_movement>().UD.weap_id == 2) GetComponent<human_movement>().snd_shoot2.Play();
				if (GetComponent<human_movement>().UD.weap_id == 3) GetComponent<human_movement>().snd_shoot3.Play();
				}
				
				//for debug
				
				if (debuggg) GameObject.Find("gui01").GetComponent<UnityEngine.UI.Text>().text = "st: "+v1.x + ", "+ v1.y +", "+ v1.z;
				RaycastHit hit;
				if (debuggg) {
					UnityEngine.UI.Text ui =  GameObject.Find("gui01").GetComponent<UnityEngine.UI.Text>();
					string uitxt =  ui.text;
					ui.text = uitxt + "\nen: "+v2.x + ", "+ v2.y +", "+ v2.z;
				}
				// Mask 256 is bit 8, so the ray tests only colliders on layer 8; it runs from v1
				// toward v2 and stops after 300 units.
				int Layers = 256;
				if (Physics.Raycast (v1, v2-v1, out hit, 300.0f, Layers)) {
					
					if (mtest.ui.disp == UI_shooter.dis.multi) {
						// A target whose death time has not yet run out takes no damage and the
						// method returns.
						if (hit.collider.gameObject.GetComponent<human_movement>().deadtime > Time.time) return;
					}

					if ((hit.collider.gameObject.tag == "Player") && (hit.collider.gameObject.name != name)) {
						int ddmg = (int)s_timer0[weap_id,5];
						// The highest armor flag wins: weapon 2 (damage 31) against bron2 deals
						// (int)(31 * 0.7) = 21.
						if (PlayerPrefs.GetInt("bron3") == 1) {ddmg = (int)(s_timer0[weap_id,5]*0.5f);} else
						if (PlayerPrefs.GetInt("bron2") == 1) {ddmg = (int)(s_timer0[weap_id,5]*0.7f);} else
						if (PlayerPrefs.GetInt("bron1") == 1) {ddmg = (int)(s_timer0[weap_id,5]*0.85f);} 
						hit.collider.gameObject.GetComponent<human_movement>().UD.health -= ddmg;
						if (PlayerPrefs.GetInt("Snd") == 0) {
							if (hit.collider.gameObject.GetComponent<human_movement>().UD.health > 30) {
								// Integer Random.Range excludes its upper bound, so targets above
								// 30 health get pain sound 1 to 3 and weaker ones 2 to 4.
								int rr = Random.Range(1,4);
								if (rr == 1) hit.collider.gameObject.GetComponent<human_movement>().snd_arr1.Play(); 
								if (rr == 2) hit.collider.gameObject.GetComponent<human_movement>().snd_arr2.Play(); 
								if (rr == 3) hit.collider.gameObject.GetComponent<human_movement>().snd_arr3.Play(); 
							}
							else {
								int rr = Random.Range(2,5);
								if (rr == 2) hit.collider.gameObject.GetComponent<human_movement>().snd_arr2.Play(); 
								if (rr == 3) hit.collider.gameObject.GetComponent<human_movement>().snd_arr3.Play(); 
								if (rr == 4) hit.collider.gameObject.GetComponent<human_movement>().snd_arr4.Play(); 
							}
						}
						if (mtest.ui.disp == UI_shooter.dis.multi) {
							if (hit.collider.gameObject.GetComponent<human_movement>().UD.health <= 0) { //nafirm
								// fir ends as this shooter's position among Enemy-tagged objects,
								// e.g. 2 if it is the third one found.
								int fir = -1;
								foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
									fir++;
									if (enemy == gameObject) {
										break;
									}
								}						
								// Positions at or past mtest.ml.nfirm move up by one, so that slot
								// is never given to a shooter.
								if (fir >= mtest.ml.nfirm) fir++;
								hit.collider.gameObject.GetComponent<human_movement>().UD.nfirm = fir;
								GameObject.Find("UI2").GetComponent<kills_stat>().ShowStat(mtest.ui.m.GD.FD[fir].usrdata.name,
									GameObject.Find("diver").GetComponent<human_movement>().UD.name,
									mtest.ui.m.GD.FD[fir].usrdata.weap_id
									);
							}
							mtest.ml.SendMessage(hit.collider.gameObject.GetComponent<human_movement>().UD);
						}
						// Random.Range(2,10) yields 2 to 9, so the hit marker lasts 0.5 plus
						// between 0.11 and 0.5 seconds.
						hit.collider.gameObject.GetComponent<Player>().dtime_show = Time.time + 0.5f + 1f/Random.Range(2,10);
						
						// Lower remaining health picks overlays further along: above 70 Death1 or
						// Death2, above 30 Death2 to Death4, otherwise Death4 to Death6.
						if (hit.collider.gameObject.GetComponent<human_movement>().UD.health > 70) GameObject.Find("Death"+Random.Range(1,3)).GetComponent<UnityEngine.UI.Image>().enabled = true;
						else 
						if (hit.collider.gameObject.GetComponent<human_movement>().UD.health > 30) GameObject.Find("Death"+Random.Range(2,5)).GetComponent<UnityEngine.UI.Image>().enabled = true;
						else 
						if (hit.collider.gameObject.GetComponent<human_movement>().UD.health < 31) GameObject.Find("Death"+Random.Range(4,7)).GetComponent<UnityEngine.UI.Image>().enabled = true;
						
						if (!GameObject.Find("Cam1").GetComponent<Animation>().IsPlaying("cam_hurt")) GameObject.Find("Cam1").GetComponent<Animation>().Play("cam_hurt");
						
					} else if ((hit.collider.gameObject.tag == "Enemy") && (hit.collider.gameObject.name != name)) {
						// Only the health subtraction depends on the mode; the pain sound and hit
						// animation below run in multiplayer too.
						if (mtest.ui.disp != UI_shooter.dis.multi) 
							hit.collider.gameObject.GetComponent<human_movement>().UD.health -= (int)s_timer0[weap_id,5];
							if (PlayerPrefs.GetInt("Snd") == 0) {
								if (hit.collider.gameObject.GetComponent<human_movement>().UD.health > 30) {
									int rr = Random.Range(1,4);
									if (rr == 1) hit.collider.gameObject.GetComponent<human_movement>().snd_arr1.Play(); 
									if (rr == 2) hit.collider.gameObject.GetComponent<human_movement>().snd_arr2.Play(); 
									if (rr == 3) hit.collider.gameObject.GetComponent<human_movement>().snd_arr3.Play(); 
								}
								else {
									int rr = Random.Range(2,5);
									if (rr == 2) hit.collider.gameObject.GetComponent<human_movement>().snd_arr2.Play(); 
									if (rr == 3) hit.collider.gameObject.GetComponent<human_movement>().snd_arr3.Play(); 
									if (rr == 4) hit.collider.gameObject.GetComponent<human_movement>().snd_arr4.Play();
								}
							}
						 // The hit animation plays only for a target still alive and past its
						 // death time.
						 if (hit.collider.gameObject.GetComponent<human_movement>().UD.health > 0 && (hit.collider.gameObject.GetComponent<human_movement>().deadtime < Time.time)) {
							hit.collider.gameObject.GetComponent<AnimationCntr>().HitPlaying();
						}
					}
					if (hit.collider.gameObject.tag == "medic") {
						// The medic's box is switched off so a second cast can reach the collider
						// behind it.
						BoxCollider medicBox = hit.collider.gameObject.GetComponent<BoxCollider>();
						medicBox.enabled = false;
						// This cast goes to the point v2 rather than along a 300-unit direction,
						// uses no layer mask, and replaces hit; armor does not reduce this damage.
						if (Physics.Linecast(v1, v2, out hit))	{
							if ((hit.collider.gameObject.tag == "Enemy") && (hit.collider.gameObject.name == "medic")) {
								hit.collider.gameObject.GetComponent<human_movement>().UD.health -= (int)s_timer0[weap_id,5];
								if (PlayerPrefs.GetInt("Snd") == 0) {
									if (hit.collider.gameObject.GetComponent<human_movement>().UD.health > 30) {
										int rr = Random.Range(1,4);
										if (rr == 1) hit.collider.gameObject.GetComponent<human_movement>().snd_arr1.Play(); 
										if (rr == 2) hit.collider.gameObject.GetComponent<human_movement>().snd_arr2.Play(); 
										if (rr == 3) hit.collider.gameObject.GetComponent<human_movement>().snd_arr3.Play(); 
									}
									else {
										int rr = Random.Range(2,5);
										if (rr == 2) hit.collider.gameObject.GetComponent<human_movement>().snd_arr2.Play(); 
										if (rr == 3) hit.collider.gameObject.GetComponent<human_movement>().snd_arr3.Play(); 
										if (rr == 4) hit.collider.gameObject.GetComponent<human_movement>().snd_arr4.Play();
									}
								}	
								if ((hit.collider.gameObject.GetComponent<human_movement>().UD.health > 0) && (hit.collider.gameObject.GetComponent<human_movement>().deadtime < Time.time)) {
									hit.collider.gameObject.GetComponent<AnimationCntr>().HitPlaying();
								}
							}
						}
						// The box is switched back on whether or not the second cast hit anything.
						medicBox.enabled = true;
					}
				}
				
			}
		}// end OnShoot()
}
