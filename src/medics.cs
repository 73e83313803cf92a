/*
 * Heals people who touch a medic, using a trigger collider that Update enables only once the medic
 * child's deadtime has passed. Each heal adds de health, draws from the energy pool en, and is
 * spaced by dtime; when the pool runs dry, healing waits out recharge_time. On contact the medic
 * faces the diver, stands and dances, and on exit it walks or idles again.
 */
using UnityEngine;

public class medics : MonoBehaviour {

	public float rt;
	public float en;
	public float dt;
	public float Energy = 25f;
	public float dtime = 0.5f;
	public float de = 1f;
	public float recharge_time = 30f;
	
	void Start(){
		rt = 0f;
		// en starts full at Energy, which LoadLevel randomises right after cloning, before Start
		// runs.
		en = Energy;
	}
	
	void Update(){
		if(GetComponentInChildren<human_movement>().deadtime < Time.time){
			GetComponent<BoxCollider>().enabled = true;
		}else{
			GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(GetComponentInChildren<human_movement>().deadtime < Time.time){
			if(other.gameObject.tag == "Player" || (other.gameObject.tag == "Enemy" && other.gameObject.name != "medic")){
				if(GetComponentInChildren<human_movement>().statik == false){
					GetComponentInChildren<AnimationCntr>().WalkPlay();
				}else{
					GetComponentInChildren<AnimationCntr>().IdlePlay();
				}
				GetComponentInChildren<human_movement>().statik = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(GetComponentInChildren<human_movement>().deadtime < Time.time){
			if(other.gameObject.tag == "Player" || (other.gameObject.tag == "Enemy" && other.gameObject.name != "medic")){
				if(other.gameObject.GetComponent<human_movement>().deadtime < Time.time){
					// Heals only when any recharge has elapsed, at least one unit of energy would
					// remain, and health is below 100 minus de; e.g. with de 1, a person at 99
					// gets nothing.
					if(rt < Time.time && en-de > 0f && other.gameObject.GetComponent<human_movement>().UD.health < 100f-de){
						en -= de;
						other.gameObject.GetComponent<human_movement>().UD.health += (int)de;
						dt = Time.time + dtime;
					}else if(en-de <= 0f){
						rt = Time.time + recharge_time;
					}
					transform.LookAt(GameObject.Find("diver").transform);
					GetComponentInChildren<human_movement>().statik = true;
					GetComponentInChildren<human_movement>().UD.tp[0] = UsrData.tme.no;
					GetComponentInChildren<AnimationCntr>().SexyDancePlay();
					if(other.gameObject.tag == "Player" && !GameObject.Find("obleg").GetComponent<AudioSource>().isPlaying){
						GameObject.Find("obleg").GetComponent<AudioSource>().Play();
					}
				}
			}
		}
	}

	void OnTriggerStay(Collider other) {
		if(GetComponentInChildren<human_movement>().deadtime < Time.time){
			if(other.gameObject.tag == "Player" || (other.gameObject.tag == "Enemy" && other.gameObject.name != "medic")){
				if(other.gameObject.GetComponent<human_movement>().deadtime < Time.time){
					// Unlike entry, staying also waits for dt, so healing repeats every dtime.
					// When energy runs out, a recharge deadline is set and en is refilled at once;
					// the deadline then blocks healing until it passes.
					if(rt < Time.time && dt < Time.time &&en-de > 0f && other.gameObject.GetComponent<human_movement>().UD.health < 100f-de){
						en -= de;
						other.gameObject.GetComponent<human_movement>().UD.health += (int)de;
						dt = Time.time + dtime;
					}else if(en-de <= 0f){
						rt = Time.time + recharge_time;
						en = Energy;
					}
					GetComponentInChildren<AnimationCntr>().SexyDancePlay();
				}
			}
		}
	}
}
