// Stand-in for Unity's time, input, screen, prefs, logging, application, resources and asset
// bundles (not Unity's code). The host sets input; prefs live in the file that PREFS_FILE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float timeScale = 1f;
		public static float deltaTime { get { return EngineLoop.FrameTime * timeScale; } }
	}

	public enum KeyCode
	{
		Escape, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static List<(Vector2 pos, int frames)> touching = new List<(Vector2, int)>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static Touch[] touches
		{
			get { return touching.Select(t => new Touch { position = t.pos }).ToArray(); }
		}

		// Host: hold a key, or touch a point, for some frames.
		public static void Hold(KeyCode key, int frames) { held[key] = frames; down.Add(key); }
		public static void TouchAt(Vector2 position, int frames) { touching.Add((position, frames)); }

		internal static void EndFrame()
		{
			down.Clear();
			foreach (KeyCode k in held.Keys.ToArray()) if (--held[k] <= 0) held.Remove(k);
			touching = touching.Select(t => (t.pos, t.frames - 1)).Where(t => t.Item2 > 0).ToList();
		}
		internal static void Clear()
		{
			held.Clear(); down.Clear(); touching.Clear();
			mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 664;
	}

	public static class Handheld
	{
		/// <summary>
		/// Vibrate only prints a line in this stub, where Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { Debug.Log("(vibrate)"); }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in the JSON file that the PREFS_FILE setting names (default: prefs.json here).
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loaded;
		static string file { get { return Environment.GetEnvironmentVariable("PREFS_FILE") ?? "prefs.json"; } }

		static Dictionary<string, string> Values()
		{
			if (values == null || loaded != file)
			{
				loaded = file;
				values = File.Exists(loaded) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loaded)) : new Dictionary<string, string>();
			}
			return values;
		}
		static string Get(string key, string kind) { return Values().TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null; }
		static void Set(string key, string kind, string v) { Values()[key] = kind + v; File.WriteAllText(loaded, JsonSerializer.Serialize(values)); }

		public static int GetInt(string key) { string v = Get(key, "i:"); return v == null ? 0 : int.Parse(v); }
		public static void SetInt(string key, int value) { Set(key, "i:", value.ToString()); }
		public static float GetFloat(string key) { string v = Get(key, "f:"); return v == null ? 0f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Get(key, "s:") ?? ""; }
		public static void SetString(string key, string value) { Set(key, "s:", value); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static bool isQuitting;
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
		public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			EngineLoop.pendingLoad = new AsyncOperation { scene = name };
			return EngineLoop.pendingLoad;
		}
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class RuntimeAnimatorController : Object { }
	public class AnimationClip : Object { public float length = 1f; }
	public class TextAsset : Object
	{
		public byte[] bytes = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host: registers an asset at a path; a GameObject becomes a prefab, outside the scene.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject g) MakeAsset(g);
			assets[path] = asset;
		}
		static void MakeAsset(GameObject g)
		{
			g.isAsset = true;
			GameObject.scene.Remove(g);
			foreach (Transform t in g.transform.children) MakeAsset(t.gameObject);
		}

		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object a)) return a;
			return LoadFile(path);
		}
		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out Object a) && type.IsInstanceOfType(a)) return a;
			if (type == typeof(Object)) return LoadFile(path);
			if (type == typeof(TextAsset) && LoadFile(path) != null) return LoadFile(path);
			// A missing resource gives a new blank object of the requested type, named for the
			// path, unlike Unity, which returns null.
			Object blank = type == typeof(GameObject) ? new GameObject(path, true) : (Object)Activator.CreateInstance(type);
			blank.name = path;
			return blank;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		static TextAsset LoadFile(string path)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
		}
	}

	public class AssetBundle : Object
	{
		public Object mainAsset;
		static HashSet<string> loaded = new HashSet<string>();
		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) return null;
			// A bundle file still loaded can't be loaded again until it is unloaded.
			if (!loaded.Add(Path.GetFullPath(path))) { Console.WriteLine("AssetBundle " + path + " is already loaded"); return null; }
			// The main asset is a new empty GameObject named after the file, whatever the file
			// holds, unlike Unity, which reads the bundle's contents.
			return new AssetBundle { name = path, mainAsset = new GameObject(Path.GetFileNameWithoutExtension(path), true) };
		}
		public void Unload(bool unloadAllLoadedObjects) { loaded.Remove(Path.GetFullPath(name)); }
		/// <summary>
		/// The bytes are ignored and the request is never finished, unlike Unity, which builds a
		/// bundle from them.
		/// </summary>
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(); }
	}
	public class AssetBundleCreateRequest : AsyncOperation { }

	public class WWW
	{
		public byte[] bytes;
		public AssetBundle assetBundle;
		// Its one caller passes an empty address: nothing is fetched.
		public WWW(string url) { }
	}
}
