// What a player would see: the active UI with its texts and sprites, the immediate-mode controls
// of the last frame, the world objects that are drawn, and the sounds that play.
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class ScreenView
{
	public static string Text()
	{
		// Output order is root UI trees, then the camera, then immediate-mode controls, then drawn
		// world objects, then playing sounds.
		StringBuilder s = new StringBuilder("== screen t=" + Time.time.ToString("F2") + "\n");
		// Only roots start a walk. Ui recurses into children, so each UI object is reached once
		// through its root.
		foreach (GameObject g in EngineLoop.Objects.Where(o => o.transform.parent == null)) Ui(g, 0, s);
		if (Camera.main != null) s.Append("camera: " + Camera.main.transform.position + " angles " + Camera.main.transform.eulerAngles + "\n");
		if (GUI.Controls.Count > 0) s.Append("gui: " + string.Join("  ", GUI.Controls) + "\n");
		// World objects are active objects without a RectTransform. They are listed only when a
		// renderer is enabled or an Animation is playing.
		foreach (GameObject g in EngineLoop.Objects.Where(o => o.activeInHierarchy && o.GetComponent<RectTransform>() == null))
		{
			Renderer r = g.GetComponent<Renderer>();
			Animation a = g.GetComponent<Animation>();
			Animator m = g.GetComponent<Animator>();
			if ((r == null || !r.enabled) && (a == null || !a.isPlaying)) continue;
			// The name is qualified by one parent level only, for example body/hit.
			string name = g.transform.parent == null ? g.name : g.transform.parent.name + "/" + g.name;
			s.Append("world: " + name + " " + g.transform.position + (m != null && m.state != null ? " " + m.state : "") + (a != null && a.isPlaying ? " " + a.playing : "") + "\n");
		}
		string[] sounds = EngineLoop.Objects.Where(o => o.activeInHierarchy && o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().isPlaying).Select(o => o.name).ToArray();
		if (sounds.Length > 0) s.Append("sound: " + string.Join(" ", sounds) + "\n");
		return s.ToString();
	}

	static void Ui(GameObject g, int depth, StringBuilder s)
	{
		if (!g.activeInHierarchy) return;
		string what = null;
		Text t = g.GetComponent<Text>();
		Image i = g.GetComponent<Image>();
		GUIText gt = g.GetComponent<GUIText>();
		GUITexture tx = g.GetComponent<GUITexture>();
		Button b = g.GetComponent<Button>();
		// Later checks overwrite earlier ones. A GUIText replaces a Text, an enabled Image appends
		// its sprite name in brackets, and a GUITexture replaces everything.
		if (t != null && t.enabled) what = "\"" + t.text + "\"";
		if (gt != null && gt.enabled) what = "\"" + gt.text + "\"";
		if (i != null && i.enabled) what = (what == null ? "" : what + " ") + "[" + (i.sprite == null ? "" : i.sprite.name) + "]";
		if (tx != null && tx.enabled) what = "[texture]";
		// A button whose first child is a Text shows that caption in brackets instead. The caption
		// child is then skipped in the recursion, so it is not printed twice.
		if (b != null && g.transform.childCount > 0 && g.transform.GetChild(0).GetComponent<Text>() != null)
			what = "[" + g.transform.GetChild(0).GetComponent<Text>().text + "]" + (i != null && i.sprite != null ? " " + i.sprite.name : "");
		if (b != null && !b.interactable) what += " (disabled)";
		RectTransform r = g.GetComponent<RectTransform>();
		// Anchors are printed only for a visible image that does not stretch over the whole parent
		// (0,0 to 1,1), such as the HUD's movement buttons.
		if (i != null && i.enabled && r != null && (r.anchorMin.x != 0 || r.anchorMin.y != 0 || r.anchorMax.x != 1 || r.anchorMax.y != 1))
			what += " at " + r.anchorMin + "-" + r.anchorMax;
		bool ui = g.GetComponent<RectTransform>() != null || gt != null || tx != null;
		// Non-UI objects print nothing, but their children are still walked at the same depth. A
		// window prints even when it has nothing else to show.
		if (ui && (what != null || g.tag == "wnd")) s.Append(new string(' ', depth * 2) + g.name + (g.tag == "wnd" ? " (window)" : "") + (what == null ? "" : ": " + what) + "\n");
		foreach (Transform c in g.transform)
			if (b == null || c != g.transform.GetChild(0) || c.GetComponent<Text>() == null) Ui(c.gameObject, ui ? depth + 1 : depth, s);
	}
}
