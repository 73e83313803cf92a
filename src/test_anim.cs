using UnityEngine;

public class test_anim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		foreach (AnimationState state in GetComponent<Animation>())
		{
			print ("name: " + state.name);
		}
	}
}
