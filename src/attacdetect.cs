/*
 * When an object named arrow enters this trigger, the enemy two levels up plays its death, its
 * name and the kill time go to Global, and the device may vibrate and play a hit sound.
 */
using UnityEngine;

public class attacdetect : MonoBehaviour {
	public int alert_distance;
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("diver");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.name == "arrow") {

			Global.isEnemyCol = true;
			gameObject.transform.parent.gameObject.transform.parent.GetComponent<Animation>().Play("DeathSlow");
			string enemyName=gameObject.transform.parent.gameObject.transform.parent.name;
			Global.KilledEnemy=enemyName;

			Global.KillTime=Time.time;

			if (Global.Vibration == 0) Handheld.Vibrate();

			if (GameObject.Find ("har").GetComponent<AudioSource>().isPlaying) GameObject.Find ("har").GetComponent<AudioSource>().Stop();

			// Values 51 to 99 play the diver sound, about 49 times in 100; values 0 to 50 play
			// hlop.
			if (Random.Range (0,100) > 50)
				GameObject.Find ("diver").GetComponent<AudioSource>().Play(); 
			else GameObject.Find ("hlop").GetComponent<AudioSource>().Play (); 



	
		}
	}
}
