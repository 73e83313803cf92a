/*
 * Loads a prefab from an asset bundle file and instantiates it, triggered either by keys held in
 * Update or by buttons in OnGUI. Every call passes the name Firm1, and only RestoreBundle spawns
 * an object, at most once per component.
 */
using UnityEngine;

public class assetbundleteset : MonoBehaviour
{
	/// <summary>
	/// Set by the first RestoreBundle call and never cleared, so later calls do nothing.
	/// </summary>
	bool isRestored;

	void CreateBundle(string name)
	{
		AssetBundle ab = AssetBundle.LoadFromFile("Assets/Resources/Firm1q.bytes");

		WWW www = new WWW(string.Empty);
		if (www.assetBundle != null)
			www.assetBundle.mainAsset.name = ab.mainAsset.name;

		if (ab.mainAsset == null)
			Debug.Log("===Nope, sending isn't working");
		else
		{
			AssetBundle.LoadFromMemoryAsync(www.bytes);
			Debug.Log("===YAY! sending: " + ab.mainAsset.name);
		}
		ab.Unload(false);

	}

	void SerializeBundle(string name)
	{
		// Resources.Load takes a path without the extension, so this finds the Firm1q.bytes asset
		// as a TextAsset.
		var fileAsText = Resources.Load(name + "q") as TextAsset;
		if (fileAsText != null)
		{
			byte[] bytes = fileAsText.bytes.Clone() as byte[];
			Debug.Log("===Byte[] ready");
		}
		else Debug.Log("===fileAsText is null");

	}

	void RestoreBundle(string name)
	{
		if (!isRestored)
		{
			Vector3 defaultObjPos = new Vector3(0.0f, 0.0f, 0.0f);
			Quaternion q = Quaternion.identity;
			AssetBundle ab = AssetBundle.LoadFromFile("Assets/Resources/" + name + "q.bytes");
			if (ab.mainAsset == null)
				Debug.Log("===Nope, this isn't working");
			else
			{
				Instantiate(ab.mainAsset, defaultObjPos, q);
				Debug.Log("===YAY! Found the gameobject: " + ab.mainAsset.name);
			}
			// Unload(false) frees the bundle but keeps objects already loaded from it, so the
			// spawned copy survives.
			ab.Unload(false);
			isRestored = true;
		}
	}

	void Update()
	{

		// GetKey is true on every frame the key is held, so these calls can repeat each frame.
		if (Input.GetKey(KeyCode.D))
		{
			CreateBundle("Firm1");
		}

		if (Input.GetKey(KeyCode.S))
		{
			SerializeBundle("Firm1");
		}

		if (Input.GetKey(KeyCode.A))
		{
			RestoreBundle("Firm1");
		}
	}

	void OnGUI()
	{
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		if (GUILayout.Button("CreateBundle"))
		{
			CreateBundle("Firm1");
		}


		if (GUILayout.Button("SerializeBundle"))
		{
			SerializeBundle("Firm1");
		}


		if (GUILayout.Button("RestoreBundle"))
		{
			RestoreBundle("Firm1");
		}
	}

	void Start()
	{
	}
}
