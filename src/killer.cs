/*
 * Acts as a deadly trigger for the object named diver. On contact it vibrates when
 * Global.Vibration is 0, shows the death textures, emits 3 particles and applies DeathReset to the
 * Global state.
 */
using UnityEngine;

public class killer:MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider other){
		if (other.gameObject.name == "diver" ){
			if(Global.Vibration == 0) Handheld.Vibrate();
			GameObject.Find ("death3").GetComponent<GUITexture>().enabled = true;
			GameObject.Find ("Sphere").GetComponent<ParticleSystem>().Emit(3);
			DeathReset();
		}
	}
	
	/// <summary>
	/// MONEY becomes GOLD, or 0 if GOLD is not positive. Every fifth death sets the water time to
	/// 60 and lic2 to lic4 to 100, zeroes the gear values, and restarts the count.
	/// </summary>
	private void DeathReset(){
		if(Global.LANGUAGE == 1){
			GameObject.Find ("drowned").GetComponent<GUITexture>().enabled = true;
		}
		else{
			GameObject.Find ("drowned_eng").GetComponent<GUITexture>().enabled = true;
		}
		Global.MONEY = 0;
		if(Global.GOLD > Global.MONEY){
			Global.MONEY = Global.GOLD;
		}
		Global.isDead = true;
		Global.DeathCnt ++;//do reset every 5 deaths
		if(Global.DeathCnt == 5){
			Global.TimeWater = 60;
			Global.DeathCnt = 0;
			Global.lic2 =100;
			Global.lic3 =100;
			Global.lic4 =100;
			
			Global.Mask = 0;
			Global.Suit = 0;
			Global.Fins = 0;
			Global.PGun = 0;
			Global.AGun = 0;
			Global.Equipment = 0;
		}
	}
}
