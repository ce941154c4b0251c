// Stand-in for the Unity engine's objects, components, frame loop, sphere triggers and scenes (see
// shared/ENGINE.md): a plain stand-in that lets the scripts run, with only what they use. Host is the
// entry the example uses to build scenes and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject is queued for removal here, and a component passed in is ignored,
		/// whereas Unity removes the component.
		/// </summary>
		public static void Destroy(Object obj) => Host.Destroy(obj);
		public static void DestroyObject(Object obj) => Host.Destroy(obj);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, destroyed;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			self = value;
			if (value) Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? transform.children.Where(t => t.gameObject.activeInHierarchy)
				.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) =>
			Host.routines.Add(new Host.Routine { owner = this, method = methodName, due = Host.now + time, frame = Host.frame });

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Host.Routine { owner = this, body = routine };
			Host.routines.Add(r);
			Host.Resume(r);
		}
	}

	public class Transform : Component
	{
		Vector3 pos;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Rotation is a plain world value here; unlike in Unity, turning a parent neither turns
		/// nor moves its children.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		/// <summary>The world position; moving it moves the children by the same offset.</summary>
		public Vector3 position
		{
			get => pos;
			set => Move(value - pos);
		}

		void Move(Vector3 offset)
		{
			pos += offset;
			foreach (var c in children) c.Move(offset);
		}

		public Transform parent
		{
			get => up;
			set => SetParent(value);
		}

		public void SetParent(Transform p)
		{
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void DetachChildren()
		{
			foreach (var c in children.ToList()) c.SetParent(null);
		}
	}

	public class Collider : Component
	{
		public float radius = 1f;
		public bool isTrigger;
	}

	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider that the ray meets, with no length limit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = default;
			var d = direction.normalized;
			foreach (var c in Host.Colliders())
			{
				var to = c.transform.position - origin;
				float along = to.x * d.x + to.y * d.y + to.z * d.z;
				float miss = to.sqrMagnitude - along * along;
				if (miss > c.radius * c.radius) continue;
				// A ray that starts inside a collider hits it at distance 0 here; Unity's Raycast
				// skips colliders that contain the ray's origin.
				float t = Math.Max(0f, along - (float)Math.Sqrt(c.radius * c.radius - miss));
				if (along + c.radius < 0 || (hit.collider != null && t >= hit.distance)) continue;
				hit.collider = c;
				hit.distance = t;
			}
			return hit.collider != null;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time => (float)Host.now;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	/// <summary>The host's entry: a builder for each scene name, loading a scene and stepping a frame.</summary>
	public static class Host
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static bool building;
		internal static double now;
		internal static long frame;
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string next;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator body;
			public object wait;
			public double due;
			public long frame;
		}

		public static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);
		internal static IEnumerable<Collider> Colliders() => Active().SelectMany(g => g.components.OfType<Collider>());

		/// <summary>Unloads the scene at once and has the builder of that name make the new one.</summary>
		public static void LoadScene(string name)
		{
			objects.Clear();
			routines.Clear();
			touching.Clear();
			scene = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (var g in objects.ToList()) Wake(g);
		}

		internal static void RequestScene(string name) => next = name;

		/// <summary>One frame of the given length: Start, Update, triggers, timers, the frame's end.</summary>
		public static void Step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			var live = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live)
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			foreach (var b in live)
				if (b.started && Live(b)) Call(b, "Update");
			Triggers();
			foreach (var r in routines.ToList())
				if (r.frame < frame && r.wait is not WaitForEndOfFrame && now >= r.due - 1e-6) Resume(r);
			foreach (var r in routines.ToList())
				if (r.wait is WaitForEndOfFrame) Resume(r);
			foreach (var g in doomed) Remove(g);
			doomed.Clear();
			if (next != null) { var n = next; next = null; LoadScene(n); }
		}

		static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

		internal static void Wake(GameObject g)
		{
			if (building || !g.activeInHierarchy) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (var t in g.transform.children.ToList()) Wake(t.gameObject);
		}

		static void Triggers()
		{
			var cols = Colliders().ToList();
			var overlaps = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Unlike Unity, neither object needs a Rigidbody, and only OnTriggerEnter is
					// sent, never OnTriggerStay or OnTriggerExit.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject &&
						Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
						overlaps.Add((a, b));
				}
			foreach (var (a, b) in overlaps.Where(p => !touching.Contains(p)).ToList())
			{
				foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", b);
				foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", a);
			}
			touching = overlaps;
		}

		/// <summary>Runs a coroutine to its next yield, or calls an invoked method; drops it with its object.</summary>
		internal static void Resume(Routine r)
		{
			routines.Remove(r);
			// A routine ends only when its object is removed; in Unity, deactivating the
			// GameObject also stops its coroutines.
			if (!objects.Contains(r.owner.gameObject)) return;
			if (r.method != null) { Call(r.owner, r.method); return; }
			try
			{
				if (!r.body.MoveNext()) return;
			}
			catch (Exception e) { Debug.Log(e.ToString()); return; }
			r.wait = r.body.Current;
			r.frame = frame;
			r.due = now + (r.wait is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		internal static void Destroy(Object obj)
		{
			if (obj is GameObject g) doomed.Add(g);
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			g.transform.SetParent(null);
			objects.Remove(g);
			foreach (var t in g.transform.children.ToList()) Remove(t.gameObject);
		}

		/// <summary>Calls a script's method by name, private too; an exception is written out and play goes on.</summary>
		internal static object Call(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, Type.GetTypeArray(args), null);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.ToString()); return null; }
		}
	}
}
