/*
 * Starts loading a named scene asynchronously when the object starts. While that load runs, OnGUI
 * stretches the "Image" rect so it works as a progress bar.
 */
using UnityEngine;
using System.Collections;
using static mtest;
using UnityEngine.UI;

public class preloader : MonoBehaviour {
	private AsyncOperation async;
	public bool isLoading = false;

	void OnGUI ()
	{
		GUI.color = new Color (1f, 1f, 1f, 0.5f);
		if (isLoading) {
			print ("async.progress: " + async.progress);
			// The right anchor follows progress, so 0.5 fills half the width. Zero offsets make
			// the rect match its anchors exactly.
			GameObject.Find ("Image").GetComponent<RectTransform> ().anchorMax = new Vector2(async.progress, 0.099f);
			GameObject.Find ("Image").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 0f);
			GameObject.Find ("Image").GetComponent<RectTransform> ().offsetMax = new Vector2(0f, 0f);
			GameObject.Find ("Image").GetComponent<RectTransform> ().offsetMin = new Vector2(0f, 0f);
		}
	}

	// Use this for initialization
	void Start () {
		StartCoroutine("StartLevel");
	}
	
	// Update is called once per frame
	void Update () {

	}
	IEnumerator StartLevel()
	{
		async = Application.LoadLevelAsync ("__EditModeScene29-04");
		// Set after async is assigned, so OnGUI never reads an empty operation.
		isLoading = true;
		if (async.isDone) {
			yield return async;
		}
		yield return null;
	}
}
