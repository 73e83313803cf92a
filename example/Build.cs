// Small helpers that the scene builders share: objects, UI pieces, sounds and animations.
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	/// <summary>
	/// Makes a GameObject. When a parent is given, the object is reparented and its local position
	/// and rotation are zeroed, so it sits exactly on the parent. A null tag leaves the tag unset,
	/// and the layer defaults to 0.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, int layer = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) { g.transform.parent = parent.transform; g.transform.localPosition = Vector3.zero; g.transform.localEulerAngles = Vector3.zero; }
		if (tag != null) g.tag = tag;
		g.layer = layer;
		return g;
	}

	/// <summary>
	/// Returns the new component, so calls nest, as in Add&lt;BoxCollider&gt;(hit).isTrigger =
	/// true.
	/// </summary>
	public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	/// <summary>
	/// Every UI helper below goes through here, so each UI piece carries a RectTransform.
	/// ScreenView relies on that to tell UI from world objects.
	/// </summary>
	public static GameObject Ui(string name, GameObject parent, string tag = null)
	{
		GameObject g = Obj(name, parent, tag);
		g.AddComponent<RectTransform>();
		return g;
	}

	public static Text Label(string name, GameObject parent, string text = "", string tag = null)
	{
		Text t = Ui(name, parent, tag).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Img(string name, GameObject parent, string tag = null, bool shown = true)
	{
		Image i = Ui(name, parent, tag).AddComponent<Image>();
		i.enabled = shown;
		return i;
	}

	// A button: an image, the Button, and its label as a child Text named NAME_txt.
	public static GameObject Btn(string name, GameObject parent, string label = "", string tag = null)
	{
		// The button is built on Img, so its root holds the Image and its first child is the
		// caption. ScreenView reads child 0's text as the button's label.
		GameObject g = Img(name, parent, tag).gameObject;
		g.AddComponent<Button>();
		Label(name + "_txt", g, label);
		return g;
	}

	// A window: tagged wnd, hidden until a script shows it.
	public static GameObject Wnd(string name, GameObject parent)
	{
		GameObject g = Ui(name, parent, "wnd");
		// The window starts inactive, so ScreenView skips it and everything under it until a
		// script calls SetActive(true).
		g.SetActive(false);
		return g;
	}

	public static AudioSource Sound(string name, GameObject parent = null, string tag = null)
	{
		return Obj(name, parent, tag).AddComponent<AudioSource>();
	}

	public static Animation Clips(GameObject g, params string[] names)
	{
		Animation a = g.AddComponent<Animation>();
		// Each name gets a new empty clip, so scripts can play it by name even though it holds no
		// curves.
		foreach (string n in names) a.AddClip(new AnimationClip(), n);
		return a;
	}

	public static RectTransform Anchors(GameObject g, float x0, float y0, float x1, float y1)
	{
		// g must come from Ui or a helper built on it, because only those add a RectTransform.
		RectTransform r = g.GetComponent<RectTransform>();
		r.anchorMin = new Vector2(x0, y0);
		r.anchorMax = new Vector2(x1, y1);
		return r;
	}
}
