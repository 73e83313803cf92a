// Stand-in for Unity's colliders, rays, camera and trigger messages (not Unity's code): colliders
// are axis-aligned boxes, and a trigger overlap sends OnTriggerEnter, Stay and Exit to both sides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 halfSize { get { return new Vector3(0.5f, 0.5f, 0.5f); } }
		/// <summary>
		/// Bounds ignore the transform's rotation and scale, so every collider is an axis-aligned
		/// box, unlike Unity, where a box collider turns and scales with its object.
		/// </summary>
		internal Vector3 min { get { return transform.position - halfSize; } }
		internal Vector3 max { get { return transform.position + halfSize; } }
		internal bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 halfSize { get { return size / 2f; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 halfSize { get { return new Vector3(radius, height / 2f, radius); } }
		/// <summary>
		/// Move only shifts the position, with no collision, sliding or ground check, unlike
		/// Unity's CharacterController.Move.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live()
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Live())
			{
				if (((1 << c.gameObject.layer) & layerMask) == 0 || c.Contains(origin)) continue;
				if (Slab(origin, d, c.min, c.max, out float t) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, point = origin + d * t };
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, DefaultRaycastLayers);
		}

		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0; return false; }
					continue;
				}
				float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
				if (a > b) { float s = a; a = b; b = s; }
				near = System.Math.Max(near, a); far = System.Math.Min(far, b);
				if (near > far) { t = 0; return false; }
			}
			t = near;
			return true;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		// One physics step of the frame loop: trigger messages to the scripts of both objects.
		internal static void Step()
		{
			Collider[] all = Live().ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
						now.Add((all[i], all[j]));
			foreach ((Collider a, Collider b) in now) Message(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in touching.ToArray())
				if (!now.Contains((a, b)) && a != null && b != null) Message(a, b, "OnTriggerExit");
			touching = now;
		}
		static void Message(Collider a, Collider b, string message)
		{
			if (a == null || b == null) return;
			EngineLoop.SendToAll(a.gameObject, message, b);
			if (a != null && b != null) EngineLoop.SendToAll(b.gameObject, message, a);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		// A plain pinhole: the ray from the camera through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float k = Mathf.Tan(fieldOfView / 2f * Mathf.Deg2Rad);
			float x = (2f * position.x / Screen.width - 1f) * k * Screen.width / Screen.height;
			float y = (2f * position.y / Screen.height - 1f) * k;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}
}
