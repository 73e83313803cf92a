/*
 * Drives one character in a shooter from the command state held in UD. Each physics step it turns
 * queued movement slots into CharacterController moves and turns, and fires queued shots through
 * the bullet component. It also runs a timed knock-down, death and get-up cycle keyed on deadtime.
 * Trigger contacts feed that cycle: a car hit lowers UD.health and sets deadtime, and the object
 * named "diver" touching a downed "Enemy" moves that enemy's s_timer0 counts onto the diver's
 * bullet component. onReset must run (Start does it) before FixedUpdate reads UD.
 */
using UnityEngine;
using System;



public class human_movement:MonoBehaviour {
	
	
	public GameObject ARROW;
	public GameObject Weapon_point;
	public GameObject cam;
	/// <summary>
	/// Live state the step loop reads and writes: pose, health, the queued commands in tp and a
	/// pending shot in weap_id.
	/// </summary>
	public UsrData UD;
	public UsrData prevUD;
	
	public bool multi = false;
	
	bool debuggg = false;


	public int bron = 0;
	public string role;
	public string level_role;
	public int health = 100;
	public int car_damage = 51;
	public int enemy_weap = 0;
	
	public AudioSource snd_shoot1;
	public AudioSource snd_shoot2;
	public AudioSource snd_shoot3;
	public AudioSource snd_perez;
	public AudioSource snd_arr1;
	public AudioSource snd_arr2;
	public AudioSource snd_arr3;
	public AudioSource snd_arr4;
	public AudioSource snd_dead1;
	public AudioSource snd_dead2;
	
	private Vector3 forw = Vector3.zero;
	private float speed = 0.03f;
	
	CharacterController controller;

	/// <summary>
	/// Time.time deadline: while it lies in the future the character is down, and the last second
	/// before it passes is when it gets up.
	/// </summary>
	public float deadtime;
	/// <summary>
	/// Seconds a death keeps the character down before the get-up step runs.
	/// </summary>
	public float deadtime0 = 10;

	/// <summary>
	/// Time.time before which further car contacts are ignored.
	/// </summary>
	float carTrig = 0;
	/// <summary>
	/// Turn ramp factors grown by WhichButton while a turn slot is held and zeroed when none is;
	/// starting at 1 gives the full turn rate until the first release.
	/// </summary>
	public float speedX = 1, speedY = 1;
	
	public bool statik = false;
	
	float mv_time = 0;
	float dmv_time = 0.1f;


	void Start () {
		controller = GetComponent<CharacterController>();
		onReset();
		// The diver moves 0.1 per physics step instead of the default 0.03.
		if(name == "diver") speed = 0.1f;
	}

	/// <summary>
	/// Plays the car's own Animation when an object tagged other than Enemy, Player or medic leaves
	/// a Car-named trigger whose parent is tagged car.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(tag!="Enemy" && tag!="Player" &&tag!="medic"){
			if(other.gameObject.name.Substring(0,3) == "Car"){
				if(other.gameObject.transform.parent.tag=="car"){
					other.gameObject.transform.parent.GetComponent<Animation>().Play();
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds UD from the current transform and base health, with 7 empty command slots and 3 zom
	/// vectors, and clears deadtime so the character counts as up.
	/// </summary>
	public void onReset(){
		UD = new UsrData();
		UD.pos = transform.position;
		UD.eulerA = transform.eulerAngles;
		UD.health = health;
		deadtime = 0;
		UD.tp = new UsrData.tme[7];
		UD.zom = new Vector3[3];
	}
	/// <summary>
	/// GOLD becomes the new MONEY with a floor of 30 (GOLD 50 gives 50, GOLD 20 gives 30). Weapon,
	/// ammo and bron keys are cleared, and Start is rerun on the diver's bullet component.
	/// </summary>
	public void DeathReset(){
		GameObject.Find ("diver").GetComponent<bullet>().Start();
		if(PlayerPrefs.GetInt("GOLD")>30){
			PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("GOLD"));
		}
		else{
			PlayerPrefs.SetInt("MONEY", 30);
		}

		PlayerPrefs.SetInt("gun2", 0);
		PlayerPrefs.SetInt("gun3", 0);
		PlayerPrefs.SetInt("amo1", 0);
		PlayerPrefs.SetInt("amo2", 0);
		PlayerPrefs.SetInt("amo3", 0);
		PlayerPrefs.SetInt("bron1", 0);
		PlayerPrefs.SetInt("bron2", 0);
		PlayerPrefs.SetInt("bron3", 0);
	}
	/// <summary>
	/// Applies the pose stored in UD to the transform, the reverse of what onReset copies.
	/// </summary>
	public void onSet(){
		transform.position = UD.pos;
		transform.eulerAngles = UD.eulerA;
	}
		void OnTriggerEnter(Collider other){
			if(other.gameObject.name.Substring(0,3) == "Car"){
				// carTrig opens a 5 second window after a hit in which more car contacts are
				// ignored, and the deadtime check skips characters already down.
				if(carTrig<Time.time){
				if(deadtime<Time.time){
					if(other.gameObject.transform.GetComponentsInParent<Animation>().Length>0){
						carTrig = Time.time +5;
					if(name=="diver" && !cam.GetComponent<Animation>().IsPlaying("cam_death")){
							cam.GetComponent<Animation>().Play("cam_death");
						}
					
					
						// With car_damage 51, health 100 drops to 49 and the character is down for
						// 4 seconds; a second hit would give -2, so health is set to 0 instead.
						if(UD.health-car_damage>0){
						UD.health -= car_damage;
						deadtime = Time.time +4;
						
						if(PlayerPrefs.GetInt("Snd")==0){
							// Integer Random.Range excludes its upper bound, so i is 1, 2 or 3.
							int i = UnityEngine.Random.Range (1, 4);
							if(i==1){
								snd_arr1.Play();
							}
							else if(i==2){
								snd_arr2.Play();
							}
							else if(i==3){
								snd_arr3.Play();
							}
						}
					}else{
							UD.health = 0;
							// Putting deadtime in the past lets the death branch of FixedUpdate,
							// which needs deadtime < Time.time, run on the next physics step.
							deadtime = Time.time-1;
						}
					
						}
					}}
				}		
		// When the diver touches this character while it is down and its role is Enemy, the
		// enemy's s_timer0 counts move onto the diver's bullet component.
		// GetComponent<human_movement>() here is this same component.
		if(other.gameObject.name == "diver"){ 
			if(deadtime > Time.time){
				if(GetComponent<human_movement>().role == "Enemy"){
					
					if(!GetComponent<human_movement>().snd_perez.isPlaying){
						// The pickup sound plays only if the enemy holds a nonzero column 2 for
						// weapon 1, 2 or 3.
						if(GetComponent<bullet>().s_timer0[1,2]>0 || GetComponent<bullet>().s_timer0[2,2]>0 ||  GetComponent<bullet>().s_timer0[3,2]>0){
							GetComponent<human_movement>().snd_perez.Play();
						}
					}
					
					
					// Weapon 1 merge: column 2 is added and capped at column 4, and an overflow
					// adds just 1 to column 3 (25 plus 10 with cap 30 gives 30 and column 3 plus
					// 1). Column 3 is then added, and an empty column 2 is refilled to the cap by
					// taking 1 from column 3. enemy_weap is not cleared here, but the enemy's own
					// counts are already zero after the first merge.
					if(GetComponent<human_movement>().enemy_weap == 1){
						
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,2] += GetComponent<bullet>().s_timer0[1,2];
						GetComponent<bullet>().s_timer0[1,2] = 0;
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,2] > GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,4]){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,3] ++;
						}
						
						
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,3] += GetComponent<bullet>().s_timer0[1,3];
						GetComponent<bullet>().s_timer0[1,3] = 0;
							

						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,2] == 0 && GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,3]>0){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[1,3] --;
						}
						

					}


					// First pickup of weapon 2 (gun2 key still 0) marks the gun owned, and on
					// level 3 also tags this enemy as Boss, which the payout in FixedUpdate reads.
					// Column 2 is copied rather than added, then capped and refilled as for weapon
					// 1.
					if(GetComponent<human_movement>().enemy_weap == 2 && PlayerPrefs.GetInt("gun2")==0){
						if(PlayerPrefs.GetInt("level")==3){
							GetComponent<human_movement>().level_role = "Boss";
						}
						PlayerPrefs.SetInt("gun2", 1);
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] = GetComponent<bullet>().s_timer0[2,2];
						GetComponent<bullet>().s_timer0[2,2] = 0;
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] > GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,4]){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3] += 1;
						}
						// Clearing enemy_weap makes this transfer happen once per enemy.
						GetComponent<human_movement>().enemy_weap = 0;
						
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3] += GetComponent<bullet>().s_timer0[2,3];
						GetComponent<bullet>().s_timer0[2,3] = 0;
						
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] == 0 && GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3]>0){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3] --;
						}
							
					}else if(GetComponent<human_movement>().enemy_weap == 2){
							
							// Gun already owned: the same merge as for weapon 1, adding column 2
							// instead of copying it.
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] += GetComponent<bullet>().s_timer0[2,2];
							GetComponent<bullet>().s_timer0[2,2] = 0;
							if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] > GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,4]){
								GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,4];
								GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3] += 1;
							}
							GetComponent<human_movement>().enemy_weap = 0;
						
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3] += GetComponent<bullet>().s_timer0[2,3];
							GetComponent<bullet>().s_timer0[2,3] = 0;
						
							if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] == 0 && GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3]>0){
								GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,4];
								GameObject.Find ("diver").GetComponent<bullet>().s_timer0[2,3] --;
							}
						}

					// Weapon 3 follows the weapon 2 pattern: copy on first pickup with the gun3
					// key set, add when already owned, and enemy_weap cleared either way.
					if(GetComponent<human_movement>().enemy_weap == 3 && PlayerPrefs.GetInt("gun3")==0){
						PlayerPrefs.SetInt("gun3", 1);
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] = GetComponent<bullet>().s_timer0[3,2];
						GetComponent<bullet>().s_timer0[3,2] = 0;
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] > GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,4]){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3] += 1;
						}
						GetComponent<human_movement>().enemy_weap = 0;
						
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3] += GetComponent<bullet>().s_timer0[3,3];
						GetComponent<bullet>().s_timer0[3,3] = 0;
						
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] == 0 && GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3]>0){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3] --;
						}
						
					}else if(GetComponent<human_movement>().enemy_weap == 3){
						
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] += GetComponent<bullet>().s_timer0[3,2];
						GetComponent<bullet>().s_timer0[3,2] = 0;
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] > GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,4]){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3] += 1;
						}
						GetComponent<human_movement>().enemy_weap = 0;
						
						GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3] += GetComponent<bullet>().s_timer0[3,3];
						GetComponent<bullet>().s_timer0[3,3] = 0;
						
						if(GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] == 0 && GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3]>0){
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,2] = GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,4];
							GameObject.Find ("diver").GetComponent<bullet>().s_timer0[3,3] --;
						}
					}


				}
		}}}
	

	
	/// <summary>
	/// Runs the per-step cycle in this order: health bar, death, get-up in the last second of
	/// deadtime, then movement and shooting only while the character is up with health above 0.
	/// </summary>
	public void FixedUpdate(){
		// In multiplayer every character moves 0.1 per step.
		if(speed!=0.1f && mtest.ui.disp==UI_shooter.dis.multi){
			speed=0.1f;
		}

		
		if(tag == "Player"){
			if(mtest.ui.disp==UI_shooter.dis.single || (mtest.ui.disp==UI_shooter.dis.multi && mtest.ml.f==multigame_shooter.fase.getnews)){
				if(UD.health<0) UD.health=0;
			// Health maps to one of 13 sprites through (int)Lerp(0,12,health/100): 49 gives 5.88
			// and sprite 5, 100 gives 12, and Lerp clamps values above 100.
			GameObject.Find ("GScrollbar").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("town/health_bar/health"+(int)Mathf.Lerp(0,12,(float)UD.health/100));
			}
		}
		// Setting deadtime ahead inside this branch keeps it from running again while the
		// character is down.
		if(UD.health <= 0 && deadtime < Time.time){
			GetComponent<AnimationCntr>().DeathPlay();
			
				if(name=="diver"){
					cam.GetComponent<Animation>().Play("cam_death");
				}
			deadtime = Time.time + deadtime0;
			if(GetComponent<human_movement>().role=="Enemy"){
				if(mtest.ui.disp == UI_shooter.dis.single){
					// Single-mode enemy payout is 10 + 10·level, plus 10 + 15·level for a Boss; on
					// level 3 that is 40, or 95 for a Boss.
					PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") + 10 + 10*PlayerPrefs.GetInt("level"));
					if(GetComponent<human_movement>().level_role=="Boss"){
						PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") + 10 + 15*PlayerPrefs.GetInt("level"));
					}
				}
			}
			if(PlayerPrefs.GetInt("Snd")==0){
					// Picks 1 or 2, because the upper bound is exclusive.
					int i = UnityEngine.Random.Range (1, 3);
					if(i==1){
						snd_dead1.Play();
					}
					if(i==2){
						snd_dead2.Play();
					}
				}
			
			#region reset_lvl
			if(mtest.ui.disp == UI_shooter.dis.single && name=="diver"){//reset_single
					// If another window is open, the dead screen is queued in nextdisp instead of
					// the message being shown now.
					if(!mtest.ui.isWndActive())
						mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN,1,4], mtest.L.w[mtest.ui.lngN , 1,5], PlayerPrefs.GetInt("level").ToString());
					else mtest.ui.nextdisp = UI_shooter.dis.dead;

				DeathReset();

				print ("death reset single human_movement");
				mtest.lev.LevelReset();
			}
			#endregion
			if(mtest.ui.disp == UI_shooter.dis.multi && name=="diver"){//reset multi



				DeathReset();
			}
		}
		//--------------------------
		if(Time.time > deadtime-1 && deadtime>Time.time){
			
			if(UD.health <= 0){
				UD.health = health;
				if(mtest.ui.disp == UI_shooter.dis.single && name=="diver"){
					mtest.lev.LoadLevel();
				}
				if(mtest.ui.disp == UI_shooter.dis.multi && name=="diver"){
					// Multiplayer respawn at a position from coords with a random extra yaw of 0
					// to 350 degrees; the new pose is copied into UD and sent through mtest.ml.
					GameObject.Find ("diver").transform.position = coords.GetPlayerCoords();
					GameObject.Find ("diver").transform.localEulerAngles += new Vector3(0,UnityEngine.Random.Range(0,350),0);
					UD.pos = transform.position;
					UD.eulerA = transform.eulerAngles;
					mtest.ml.SendMessage(UD);
					
				}
			}

			
			if(name!="diver"){
			GetComponent<AnimationCntr>().GetUp();
			}
			if(name=="diver"){
				if(!cam.GetComponent<Animation>().IsPlaying("cam_getup")){
				cam.GetComponent<Animation>().Play("cam_getup");
			}
			}			
		}
		/*****************
		 * 
		 * 
		 * IDLE & ACT
		 * 
		 * 
		 * ******************/ 
		if(deadtime < Time.time && UD.health>0){

			//Y constrint
			if(name=="diver"){
				// The diver's height is held at 0.314, and a position below 0 is also put back to
				// 0.314 rather than to 0.
				if(transform.position.y > 0.314f){
					transform.position = new Vector3(transform.position.x, 0.314f, transform.position.z);
				}
				if(transform.position.y < 0f){
					transform.position = new Vector3(transform.position.x, 0.314f, transform.position.z);
				}
			}
			
			// Characters with role medic or enemy follow their parent's position, and the parent's
			// height is capped at 0.314 as well.
			if(role == "medic" || role == "enemy"){
				if(transform.parent.transform.position!=transform.position){
					transform.position = transform.parent.transform.position;
				}
			}
			if(role == "medic" || role == "enemy"){
				if(transform.parent.transform.position.y > 0.314f){
					transform.parent.transform.position = new Vector3(transform.parent.transform.position.x, 0.314f, transform.parent.transform.position.z);
				}
			}


			bool act = false;
			// A queued shot fires through bullet.onShoot. Other characters clear weap_id so each
			// received shot fires once, while the diver's value is left as it is here.
			if(UD.weap_id>0){
				if(debuggg){
				GameObject.Find ("gui05").GetComponent<GUIText>().text = "h_m shoot x: " + UD.sht_start_pos.x + "   w: "+UD.weap_id;
				}
				GetComponent<bullet>().onShoot(UD.sht_start_pos, UD.sht_end_pos, UD.weap_id);
				act = true;
				if(name!="diver"){
				UD.weap_id = 0;
				}
			}
			// Each non-empty command slot is applied, and the pose is written back into UD after
			// it. A turn direction with no slot this step has its ramp zeroed, so turning starts
			// slowly again after release.
			if(UD.tp.Length>0){
				bool around_lOff = true;
				bool around_rOff = true;
				for(int ii=0;ii<UD.tp.Length;ii++){
					if(UD.tp[ii]!=UsrData.tme.no){
						WhichButton(ii);
				
					act = true;
					UD.pos = transform.position;
					UD.eulerA = transform.eulerAngles;

					if(UD.tp[ii]==UsrData.tme.around_l){
						around_lOff = false;
					}
					if(UD.tp[ii]==UsrData.tme.around_r){
						around_rOff = false;
					}
				}}
				if(around_lOff){speedX = 0;}
				if(around_rOff){speedY = 0;}
			}

			//IDLE
			if(!act && mtest.ui.disp == UI_shooter.dis.multi){
				GetComponent<AnimationCntr>().IdlePlay();
			}
		}
	}
	/// <summary>
	/// Applies one command slot. Moves go through controller.Move at speed units per step along the
	/// local axis; for medic and enemy roles the parent is moved to the new position and the child
	/// is set back onto it.
	/// </summary>
	void WhichButton(int i){
		/*****************
		 * 
		 * MOOVE FORWARD
		 * 
		 * ******************/
		if(UD.tp[i] == UsrData.tme.forw) {
			forw = transform.TransformDirection(Vector3.forward);
			GetComponent<AnimationCntr>().WalkPlay();
			controller.Move(forw * speed);
			Vector3 pos_1 = transform.position;
			if(role == "medic" || role == "enemy"){
			transform.parent.position = pos_1;
			transform.position = pos_1;
			}
		}

		/*****************
		 * 
		 * MOOVE BACKWARD
		 * 
		 * ******************/
		if(UD.tp[i] == UsrData.tme.back) {
			forw = transform.TransformDirection(Vector3.back);
			GetComponent<AnimationCntr>().WalkPlay();
			controller.Move(forw * speed);
		}

		/*****************
		 * 
		 * MOOVE LEFT
		 * 
		 * ******************/
		if(UD.tp[i] == UsrData.tme.step_l) {
			forw = transform.TransformDirection(Vector3.left);
			GetComponent<AnimationCntr>().WalkPlay();
			controller.Move(forw * speed);
		}

		/*****************
		 * 
		 * MOOVE RIGHT
		 * 
		 * ******************/
		if(UD.tp[i] == UsrData.tme.step_r) {
			forw = transform.TransformDirection(Vector3.right);
			GetComponent<AnimationCntr>().WalkPlay();
			controller.Move(forw * speed);
		}


		/*****************
		 * 
		 * ROUND LEFT
		 * 
		 * ******************/
		if(UD.tp[i] == UsrData.tme.around_l) {
			// Each held step adds 0.03 to speedX, and the yaw changes by Lerp(0,2.5,speedX): 0.075
			// degrees on the first step from 0, reaching the 2.5 degree cap on the 34th step.
			speedX += 0.03f;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,  transform.eulerAngles.y - (Mathf.Lerp(0,2.5f, speedX)), transform.eulerAngles.z);
		}
		
		
		/*****************
		 * 
		 * ROUND RIGHT
		 * 
		 * ******************/
		if(UD.tp[i] == UsrData.tme.around_r) {
			// Same ramp as turning left, using speedY and a positive yaw change.
			speedY += 0.03f;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,  transform.eulerAngles.y + (Mathf.Lerp(0,2.5f, speedY)), transform.eulerAngles.z);
		}
	}


public string GetHumanName(){
	return name;
}
public Vector3 GetWeaponPos(){
	return Weapon_point.transform.position;
}

}
