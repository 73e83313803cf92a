// Stand-in for Unity's immediate-mode GUI and uGUI (not Unity's code): a button returns true once
// when the host has clicked the button with that label; the last frame's controls stay readable.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState { public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; normal.background = other.normal.background; hover.background = other.hover.background; }
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();
		static List<string> drawing = new List<string>();
		static string click;
		// What the last frame's OnGUI drew, for the host's screen.
		public static List<string> Controls = new List<string>();

		// Host: click the immediate-mode button with this label in the next frame.
		public static void Click(string label) { click = label; }

		public static bool Button(Rect position, string text)
		{
			drawing.Add("[" + text + "]");
			if (click != text) return false;
			click = null;
			return true;
		}
		public static void Label(Rect position, string text) { drawing.Add(text); }

		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { Controls = drawing; click = null; }
		internal static void Clear() { drawing = new List<string>(); Controls = new List<string>(); click = null; color = Color.white; }
	}

	public static class GUILayout
	{
		public static bool Button(string text) { return GUI.Button(new Rect(), text); }
	}

	public class RectTransform : Component
	{
		public enum Axis { Horizontal, Vertical }
		public Vector2 anchorMin, anchorMax = new Vector2(1, 1), offsetMin, offsetMax;
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) offsetMax.x = offsetMin.x + size;
			else offsetMax.y = offsetMin.y + size;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite sprite; }
	public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
