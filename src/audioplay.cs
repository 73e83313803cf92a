/*
 * Plays one randomly chosen town_sound source at scene start, then starts another now and then
 * while none is playing, only when the Snd preference is 0.
 */
using UnityEngine;

public class audioplay : MonoBehaviour {
	public string last_wnd;
	
	// Use this for initialization
	void Start () {

		// The index 0 to 13 plays the item at that position in the found list; with fewer tagged
		// objects, some rolls play nothing.
		int rndNumber = Random.Range(0,14);
		int counter = 0;

		if (PlayerPrefs.GetInt("Snd") == 0)
		if (GameObject.FindGameObjectsWithTag("town_sound").Length > 0) 
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("town_sound")){
			if (counter == rndNumber) item.GetComponent<AudioSource>().Play(); counter++;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (PlayerPrefs.GetInt("Snd") == 0)
		if (Random.Range(0,1000)>997 && !isSoundPlaying()) {
			int rndNumber = Random.Range(0,14);
			int counter = 0;
			if (GameObject.FindGameObjectsWithTag("town_sound").Length > 0) 
				foreach(GameObject item in GameObject.FindGameObjectsWithTag("town_sound")){
					if (counter == rndNumber) item.GetComponent<AudioSource>().Play(); counter++;
				}
		}
	}

	bool isSoundPlaying(){
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("town_sound")){
			if (item.GetComponent<AudioSource>().isPlaying) return true;
		}
		return false;
	}
}
