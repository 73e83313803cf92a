/*
 * Drives an enemy that wanders until the diver comes within AlertDist on the horizontal plane,
 * then moves forward and aims and fires ARROW at intervals. FixedUpdate acts only on objects
 * tagged "Enemy": it checks whether Global names this object as killed, calls IsPlayerNear while
 * it is alive, and applies any timed turn. Movement is requested by writing forw into
 * human_movement's UD.tp[0].
 */
using UnityEngine;
using static mtest;

public class robot_play : MonoBehaviour {

	private float deltatime;
	private float turnTime;
	private float startmovetime;
	private float startturntime;
	private float sign;
	public GameObject ARROW;
	public AudioSource snd_shoot;
	public int AlertDist = 30;
	public int FreeDist = 151;
	float shootLenght = 150;
	float FishSpeed = 0.2f;
	public int weap_id;

	public float walkspeed = 0.2f;
	public float runspeed = 1f;
	public float fishcost = 1f;

	void Start () {

		diver = GameObject.Find ("diver");
		CalcRadius ();
		ARROW.transform.position = new Vector3 (transform.position.x, 1.48f, transform.position.z);
		
		// The integer Random.Range(1, 5) returns 1 to 4, so deltatime lies between 0.65 and 1.4
		// seconds. For example, 2 gives 0.4 + 0.5 = 0.9.
		deltatime = 0.4f + 1f / Random.Range (1, 5);	
		startmovetime = deltatime * 2 + Time.time;
		
		LastPosition = transform.position;
	}

	Vector3 LastPosition;
	public int isTurning = 0;
	public int isMonsterRun = 0;

	int rot = 0;
	double radius;
	float TerrY;
	float deeptime = 0f;
	bool CollisionExit = false;

	bool isKilled = false;
	bool playernear = false;
	bool isRunA = false;

	float shootingTimer = 0;
	int shootingStep = 0;
	GameObject diver;

	void GetHeight(float x, float y, float z)
	{
		Ray ray = new Ray (new Vector3(x, y, z), Vector3.down);
		RaycastHit hitData;
		if (Physics.Raycast (ray, out hitData)) {
			// Only a hit on "ground2" gives a real height, and other colliders give 10000. If
			// nothing is hit, TerrY keeps its previous value.
			if (hitData.collider != null && hitData.collider.name == "ground2") {
				TerrY = hitData.point.y;
			}
			else {
				TerrY = 10000f;
			}
		}
	}
	
	void FixedUpdate() {
		if (tag == "Enemy"){
		deltatime = 0.4f + 1f / Random.Range (1, 5);	

		LastPosition = transform.position;
		
		// Once Global names this object, its fishcost is published and it stops running. isKilled
		// is never cleared here.
		if (Global.KilledEnemy == name) {
			isKilled = true;
			Global.KilledEnemyCost = fishcost;
			isMonsterRun = 0;
		}

		if (!isKilled){ 
		//ROBOT
		//ALARM

		IsPlayerNear ();
		}
		
		//TURNING
		if (isTurning > 0) {
			if (isTurning == 1)	transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y + 2f, 0);
			else transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y - 2, 0);
			// isTurning 1 turns +2 degrees per step and any other positive value turns −2. When
			// turnTime passes, the turn ends and running begins.
			if (turnTime < Time.time) {
				GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
				isTurning = 0;
				isMonsterRun = 1;
			}
		}
		if (isMonsterRun == 1) {
			GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
		}	
	}
	}
	void IsPlayerNear() {
		int i;
		CalcRadius ();
		// Wandering goes forward until startmovetime, then picks a turn. The integer
		// Random.Range(-1, 1) gives −1 or 0, which is mapped to −1 or +1. The turn lasts
		// deltatime, after which the next forward leg lasts 4×deltatime. When radius equals
		// AlertDist exactly, neither branch runs.
		if (radius > AlertDist) {
			if (startmovetime > Time.time) {
					FishSpeed = walkspeed;
					GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
				} else {
				if (startturntime < Time.time) {
					startturntime = deltatime + Time.time;
					sign = Random.Range (-1, 1);
					if (sign < 0) sign = -1;
					else sign = 1;
				}

			}
			
			if (startturntime > Time.time) {
				transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y + sign * 2f, 0);
				GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;
			} else if (startmovetime < Time.time) {
					startmovetime = deltatime * 4 + Time.time;
			}
		}
		if (radius < AlertDist) {
			isMonsterRun = 1;
			FishSpeed = runspeed;
			GetComponent<human_movement>().UD.tp[0] = UsrData.tme.forw;

			// shootingTimer drops by 1 per call while the diver is in range, so a shot fires every
			// 151 calls.
			if (shootingTimer == 0 )MonsterShooting ();
			else shootingTimer--;

			// The attack animation starts only once. It uses "Attack01" if the Animation has that
			// state, and otherwise the child's "swim".
			if (!isRunA) {

					i = 0;
					foreach (AnimationState state in GetComponent<Animation> ()) {
						if (state.name == "Attack01") {
							GetComponent<Animation> ().Play ("Attack01");
							i = 1;
						}
					}
					if (i == 0) {
						transform.GetChild (0).GetComponent<Animation> ().Play ("swim");
					}

				isRunA = true;

			}
			playernear = true;
		}
		// Between AlertDist and FreeDist, isMonsterRun stays 1, so FixedUpdate keeps the enemy
		// moving forward until the diver is farther than FreeDist.
		if (radius > FreeDist) {
			isMonsterRun = 0;
			playernear = false;
		}
	}

	void MonsterShooting() {
		if (Global.Graphics > 0)GameObject.Find ("har").GetComponent<ParticleSystem> ().Emit (5);
		if (!snd_shoot.isPlaying && Global.SFX == 0) {
			snd_shoot.Play ();
		}
		shootingTimer = shootLenght;
		
		// ARROW is pointed at the diver and then tilted on X by −270 degrees.
		ARROW.transform.LookAt (diver.transform);
		ARROW.transform.localEulerAngles -= new Vector3(270, 0, 0);
	}
	
	void CalcRadius() {
		float X = transform.position.x;
		float X2 = diver.transform.position.x;
		float Z = transform.position.z;
		float Z2 = diver.transform.position.z;
		// Distance on the X–Z plane only, so height differences are ignored. For example, offsets
		// of 3 and 4 give 5.
		radius = Mathf.Sqrt ((X-X2)*(X-X2) + (Z-Z2)*(Z-Z2));
	}
	
}
