// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and the one
// frame loop that the example and the tests share. Plain, but it behaves as the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// This stub destroys at once, so the object already compares equal to null on the next
		/// line. Unity instead delays the actual destruction until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o) { DestroyImmediate(o); }
		/// <summary>
		/// No OnDestroy message is sent to any destroyed script here, unlike Unity, which calls
		/// OnDestroy on a MonoBehaviour that is destroyed.
		/// </summary>
		public static void DestroyImmediate(Object o)
		{
			if (o == null) return;
			if (o is GameObject go) go.DestroyTree();
			else if (o is Component c) { EngineLoop.Deactivate(c); c.gameObject.components.Remove(c); c.destroyed = true; }
			else o.destroyed = true;
		}

		/// <summary>
		/// A component passed here throws InvalidCastException in this stub. Unity accepts a
		/// component, clones its whole game object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// The scripts instantiate only game objects (prefabs and bundle assets).
			return ((GameObject)original).CloneTree();
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!asset) scene.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			if (!value && was) EngineLoop.DeactivateTree(this);
			active = value;
			if (!was && activeInHierarchy) EngineLoop.ActivateTree(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) EngineLoop.Activate(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(this, list, true);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list, bool activeOnly)
		{
			if (activeOnly && !g.activeInHierarchy && !g.isAsset) return;
			foreach (Component c in g.components) if (c is T t) list.Add(t);
			foreach (Transform child in g.transform.children.ToArray()) Collect(child.gameObject, list, activeOnly);
		}
		public T[] GetComponentsInParent<T>()
		{
			List<T> list = new List<T>();
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components) if (c is T x) list.Add(x);
			return list.ToArray();
		}

		/// <summary>
		/// Only the plain name is compared here, so a path such as "a/b" finds nothing. Unity's
		/// Find follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		/// <summary>
		/// A tag that is not defined simply gives null in this stub, unlike Unity, which throws for
		/// an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		internal void DestroyTree()
		{
			if (destroyed) return;
			if (activeInHierarchy) EngineLoop.DeactivateTree(this);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			scene.Remove(this);
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}

		// Instantiate: a copy of the tree whose references into the tree point into the copy.
		internal GameObject CloneTree()
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			EngineLoop.loading++;
			GameObject copy = CopyNode(this, null, map);
			copy.name = name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			EngineLoop.loading--;
			if (copy.activeInHierarchy) EngineLoop.ActivateTree(copy);
			return copy;
		}
		static GameObject CopyNode(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer; g.active = src.active;
			map[src] = g; map[src.transform] = g.transform;
			if (parent != null) { g.transform.parent = parent; }
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent == null) { g.transform.position = src.transform.position; g.transform.eulerAngles = src.transform.eulerAngles; }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CopyNode(child.gameObject, g.transform, map);
			return g;
		}
		/// <summary>
		/// Every instance field is copied here, private and non-serialized ones included. Arrays
		/// are shallow-cloned, and other references outside the tree, such as a List, end up shared
		/// by original and copy. Unity copies only serialized fields, and it gives the clone its
		/// own copies of serialized lists and classes.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "<gameObject>k__BackingField") continue;
					object v = f.GetValue(src);
					if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
					else if (v is Array a) v = a.Clone();
					f.SetValue(dst, v);
				}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInParent<T>() { return gameObject.GetComponentsInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value == _enabled) return;
				bool live = gameObject != null && gameObject.activeInHierarchy;
				if (!value && live) EngineLoop.Send(this, "OnDisable");
				_enabled = value;
				if (value && live) EngineLoop.Activate(this);
			}
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { internal IEnumerator routine; internal MonoBehaviour owner; internal object waiting; }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineLoop.FindMessage(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			if (EngineLoop.Step(c)) EngineLoop.coroutines.Add(c);
			return c;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Vector3 _localEuler;
		public Vector3 localEulerAngles { get { return _localEuler; } set { _localEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); } }
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public Quaternion localRotation { get { return Quaternion.Euler(_localEuler); } set { localEulerAngles = value.eulerAngles; } }
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set
			{
				if (value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0) value = Quaternion.identity;
				localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
			}
		}
		public Vector3 eulerAngles
		{
			get { return _parent == null ? _localEuler : rotation.eulerAngles; }
			set { if (_parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.magnitude < 1e-6f) return;
			float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Asin(d.y / d.magnitude) * Mathf.Rad2Deg;
			eulerAngles = new Vector3(pitch, yaw, 0);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// Only direct children are searched by exact name, so a path such as "a/b" gives null
		/// here. Unity's Transform.Find follows such a path through the children.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	// The frame loop: lifecycle messages by name, in creation order (stand-in for Unity's player loop).
	public static class EngineLoop
	{
		public const float FrameTime = 0.02f;
		// Hooks run at the start of every frame (the plugin stand-ins raise their events here).
		public static event Action OnFrame;
		// Scene builders by name, for Application.LoadLevelAsync and the host.
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static int loading;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static AsyncOperation pendingLoad;
		static HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
		static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		static string lastError;

		public static IEnumerable<GameObject> Objects { get { return GameObject.scene.ToArray(); } }

		// Empties the scene and resets time, input and GUI (a fresh start for the host or a test).
		public static void Reset()
		{
			Clear();
			Time.time = 0;
			Input.Clear(); GUI.Clear();
			Application.isQuitting = false;
		}
		static void Clear()
		{
			foreach (GameObject g in GameObject.scene.ToArray()) if (g.transform.parent == null) Object.DestroyImmediate(g);
			GameObject.scene.Clear();
			coroutines.Clear(); awoken.Clear(); started.Clear();
			pendingLoad = null;
		}

		// A fresh start with the scene of that name.
		public static void LoadScene(string name)
		{
			Reset();
			Build(name);
		}
		static void Build(string name)
		{
			loading++;
			Scenes[name]();
			loading--;
			foreach (GameObject g in GameObject.scene.ToArray()) if (g.transform.parent == null && g.activeInHierarchy) ActivateTree(g);
		}

		/// <summary>
		/// FixedUpdate runs exactly once per frame and LateUpdate is never sent in this stub. Unity
		/// may run FixedUpdate zero or several times in a frame and calls LateUpdate after Update.
		/// </summary>
		public static void Frame()
		{
			OnFrame?.Invoke();
			StartPending();
			Broadcast("FixedUpdate");
			Physics.Step();
			StartPending();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				// Only an unfinished AsyncOperation holds a coroutine back here, and any other
				// yielded value, null included, resumes it on the next frame. Unity also waits on
				// instructions such as WaitForSeconds or a yielded nested Coroutine.
				if (c.waiting is AsyncOperation op && !op.isDone) continue;
				if (!Step(c)) coroutines.Remove(c);
			}
			GUI.BeginFrame();
			Broadcast("OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			if (pendingLoad != null)
			{
				// Load time here is fixed: progress rises by 0.04 each frame, which is 25 frames
				// from 0, then the old scene is cleared and the new one built. In Unity the time
				// depends on the load itself.
				pendingLoad.progress = Mathf.Min(1f, pendingLoad.progress + 0.04f);
				if (pendingLoad.progress >= 1f) { AsyncOperation op = pendingLoad; op.isDone = true; Clear(); Build(op.scene); }
			}
			Time.time += FrameTime;
		}

		internal static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
				c.waiting = c.routine.Current;
				return true;
			}
			catch (Exception e) { Report(e); return false; }
		}

		static void StartPending()
		{
			foreach (Component c in Live())
				if (c is MonoBehaviour m && m.enabled && !started.Contains(c)) { started.Add(c); Send(c, "Start"); }
		}

		static List<Component> Live()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in GameObject.scene.ToArray())
				if (g.activeInHierarchy) list.AddRange(g.components.Where(c => c is MonoBehaviour));
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (Component c in Live())
				if (!c.destroyed && c.gameObject.activeInHierarchy && ((MonoBehaviour)c).enabled && started.Contains(c)) Send(c, message);
		}

		internal static void ActivateTree(GameObject g)
		{
			if (!g.activeInHierarchy || loading > 0) return;
			foreach (Component c in g.components.ToArray()) Activate(c);
			foreach (Transform t in g.transform.children.ToArray()) ActivateTree(t.gameObject);
		}
		internal static void DeactivateTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Deactivate(c);
			foreach (Transform t in g.transform.children.ToArray()) DeactivateTree(t.gameObject);
		}
		internal static void Activate(Component c)
		{
			if (loading > 0 || !(c is MonoBehaviour m)) return;
			if (awoken.Add(c)) Send(c, "Awake");
			if (m.enabled && !c.destroyed) Send(c, "OnEnable");
		}
		internal static void Deactivate(Component c)
		{
			if (c is MonoBehaviour m && m.enabled && awoken.Contains(c) && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
		}

		internal static MethodInfo FindMessage(Type type, string name, int args)
		{
			if (cache.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
				if (found != null) break;
			}
			cache[(type, name, args)] = found;
			return found;
		}

		// Calls a message on one script; an exception is printed and the loop goes on, as in Unity.
		public static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = FindMessage(c.GetType(), message, args.Length);
			if (m == null) return;
			try { m.Invoke(c, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		// Sends a message to every script on the object.
		public static void SendToAll(GameObject g, string message, params object[] args)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Send(c, message, args);
		}

		static void Report(Exception e)
		{
			string frame = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			string text = e.GetType().Name + ": " + e.Message + " " + frame;
			if (text == lastError) return;
			lastError = text;
			Console.WriteLine(text);
		}
	}
}
