// Stands in for the Unity engine, which can't run here: it is not Unity. It holds only the members
// that the game's scripts call, and Host, the frame loop that the engine would run.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)System.Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color operator + (Color x, Color y) { return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator - (Color x, Color y) { return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
	}

	public class Object
	{
		public virtual string name { get; set; }
		public static T[] FindObjectsOfType<T> ()
		{
			List<T> found = new List<T> ();
			foreach (GameObject o in Host.Active ())
				foreach (Component c in o.components)
					if (c is T t) found.Add (t);
			return found.ToArray ();
		}
	}

	public class Material : Object { public Material (string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip (string name) { this.name = name; } }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform ();
			transform.gameObject = this;
			Host.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes and no OnEnable or OnDisable is ever called, whereas Unity calls
		/// them when the active state changes.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default (T);
		}
		public static GameObject FindWithTag (string tag)
		{
			// Returns null for a tag that no active object carries, with no check that the tag is
			// defined; Unity throws for an undefined tag.
			return Host.Active ().Find (o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		// On this object, then up its parents.
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Vector3 facing = Vector3.forward;
		Transform p;
		List<Transform> children = new List<Transform> ();

		// World position: a child keeps its offset from its parent.
		public Vector3 position {
			// The parent's rotation never turns the offset, and a child's forward just copies its
			// parent's; Unity combines both rotations.
			get { return p == null ? local : p.position + local; }
			set { local = p == null ? value : value - p.position; }
		}
		public Transform parent {
			get { return p; }
			set {
				Vector3 world = position;
				if (p != null) p.children.Remove (this);
				p = value;
				if (p != null) p.children.Add (this);
				position = world;
			}
		}
		// A child faces as its parent does.
		public Vector3 forward { get { return p == null ? facing : p.forward; } set { facing = value; } }
		public Transform GetChild (int index) { return children[index]; }
		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 0) forward = d * (1 / d.magnitude);
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<Routine> routines = new List<Routine> ();
		List<Routine> invokes = new List<Routine> ();

		class Routine { public IEnumerator e; public double due; public int frame; }

		// Runs at once to the first yield, as Unity does.
		public void StartCoroutine (IEnumerator routine) { Begin (routines, routine); }
		// Leaves pending Invoke calls alone.
		public void StopAllCoroutines () { routines.Clear (); }
		public void Invoke (string methodName, float time) { Begin (invokes, Later (methodName, time)); }

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Host.Call (this, methodName);
		}
		static void Begin (List<Routine> list, IEnumerator e)
		{
			Routine r = new Routine ();
			r.e = e;
			list.Add (r);
			Next (list, r);
		}
		static void Next (List<Routine> list, Routine r)
		{
			if (r.e.MoveNext ()) {
				WaitForSeconds w = r.e.Current as WaitForSeconds;
				r.due = Host.now + (w == null ? 0 : w.seconds);
				r.frame = Host.frameCount;
			} else
				list.Remove (r);
		}
		// Resumes what is due: a WaitForSeconds in scaled time, anything else a frame later.
		internal void Tick ()
		{
			foreach (List<Routine> list in new[] { invokes, routines })
				foreach (Routine r in list.ToArray ())
					if (list.Contains (r) && Host.frameCount > r.frame && Host.now + 1e-6 >= r.due)
						Next (list, r);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool detectCollisions = true;
		public RigidbodyConstraints constraints;
		public float mass = 1;
		public Vector3 velocity;
		// A force over one 0.02 s physics step; its Z is along the body's facing.
		public void AddRelativeForce (Vector3 force) { velocity = velocity + transform.forward * (force.z * 0.02f / mass); }
	}

	// A sphere around its object's position.
	public class Collider : Component { public float radius = 0.5f; }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class SkinnedMeshRenderer : Behaviour { }

	// No sound device here: it keeps the clips it was given.
	public class AudioSource : Behaviour
	{
		public List<AudioClip> played = new List<AudioClip> ();
		public void PlayOneShot (AudioClip clip) { played.Add (clip); }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}

	// Kept in memory; a key never set reads 0.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { int v; ints.TryGetValue (key, out v); return v; }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine (message); }
	}

	public static class Application
	{
		// Ends the current scene's objects; the host builds the level it names.
		public static void LoadLevel (string name)
		{
			Host.level = name;
			Host.objects.Clear ();
		}
	}

	// The engine's frame loop, not a Unity class.
	public static class Host
	{
		public static float frame = 0.01f;
		public static string level;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static double now;
		internal static int frameCount;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void Reset ()
		{
			objects.Clear ();
			touching.Clear ();
			PlayerPrefs.ints.Clear ();
			now = 0;
			frameCount = 0;
			level = null;
			Time.timeScale = 1;
		}
		public static void Run (float seconds)
		{
			for (int i = (int)System.Math.Round (seconds / frame); i > 0; i--)
				Step (frame);
		}
		public static void Step (float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Live ())
				if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
			foreach (MonoBehaviour b in Live ())
				if (b.enabled && !b.started) { b.started = true; Call (b, "Start"); }
			foreach (MonoBehaviour b in Live ())
				if (b.enabled && b.started) Call (b, "Update");
			foreach (MonoBehaviour b in Live ())
				b.Tick ();
			foreach (MonoBehaviour b in Live ())
				if (b.enabled && b.started) Call (b, "LateUpdate");
			// Physics runs once per frame, after LateUpdate and with that frame's deltaTime, not
			// in Unity's fixed steps before Update.
			Physics ();
		}

		internal static List<GameObject> Active () { return objects.FindAll (o => o.activeInHierarchy); }
		static List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject o in Active ())
				foreach (Component c in o.components)
					if (c is MonoBehaviour b) live.Add (b);
			return live;
		}
		// Lifecycle methods are private in the scripts, so they are called by name.
		internal static void Call (MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Physics ()
		{
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject o in Active ()) {
				Rigidbody rb = o.GetComponent<Rigidbody> ();
				if (rb != null && !rb.isKinematic) {
					Vector3 step = rb.velocity * Time.deltaTime;
					if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
					o.transform.position += step;
				}
				Collider c = o.GetComponent<Collider> ();
				if (c != null) colliders.Add (c);
			}
			HashSet<(Collider, Collider)> touchingNow = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Colliders of one body don't collide with each other.
					Rigidbody body = a.GetComponentInParent<Rigidbody> ();
					if (body != null && body == b.GetComponentInParent<Rigidbody> ()) continue;
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					touchingNow.Add ((a, b));
					// Every new overlap gets OnCollisionEnter, even with no non-kinematic
					// Rigidbody on either side, such as a collider with no Rigidbody against a
					// kinematic car; Unity sends collision messages only when one is involved.
					if (!touching.Contains ((a, b))) {
						Send (a, b);
						Send (b, a);
					}
				}
			touching = touchingNow;
		}
		static void Send (Collider to, Collider other)
		{
			foreach (Component c in to.gameObject.components.ToArray ())
				if (c is MonoBehaviour b) Call (b, "OnCollisionEnter", new Collision { collider = other });
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color;
	}
}
