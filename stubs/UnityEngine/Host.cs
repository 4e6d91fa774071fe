// Stand-in for the Unity engine's player loop (the host, which can't run here): it keeps the scene,
// runs frames in Unity's order, passes messages by name and takes the host's input and contacts;
// physics is not simulated. Public for the example and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal class Invocation
	{
		public MonoBehaviour target;
		public string method;
		public double due;
		public float rate;
	}

	public static class Host
	{
		const float Step = 1f / 60f;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>> ();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		static bool loaded;
		internal static bool building;
		internal static int pendingLevel = -1;
		internal static double time;
		internal static readonly List<Touch> touches = new List<Touch> ();
		internal static readonly List<KeyCode> keys = new List<KeyCode> ();

		// What the scripts did that the host shows: exceptions, GUI drawn in the last frame, URLs.
		public static readonly List<Exception> Errors = new List<Exception> ();
		public static readonly List<string> Drawn = new List<string> ();
		public static readonly List<string> Opened = new List<string> ();
		public static bool QuitAsked;

		// Starts the world afresh with build as scene 0; the next frame drops the old scene and loads it.
		public static void Boot (Action build)
		{
			touches.Clear ();
			keys.Clear ();
			Errors.Clear ();
			Drawn.Clear ();
			Opened.Clear ();
			QuitAsked = false;
			loaded = false;
			time = 0;
			Time.timeScale = 1f;
			builders [0] = build;
			Application.LoadLevel (0);
		}

		public static GameObject[] Roots { get { return roots.ToArray (); } }

		public static void AddTouch (float x, float y, TouchPhase phase)
		{
			touches.Add (new Touch { position = new Vector2 (x, y), phase = phase });
		}

		public static void ReleaseKey (KeyCode key)
		{
			keys.Add (key);
		}

		/// <summary>
		/// Each frame here advances a fixed 1/60 second scaled by timeScale and runs FixedUpdate
		/// and OnGUI exactly once. Unity measures real time, may run FixedUpdate zero or several
		/// times a frame and may call OnGUI more than once.
		/// </summary>
		public static void Frame ()
		{
			if (pendingLevel >= 0)
				Load ();
			Time.deltaTime = Step * Time.timeScale;
			time += Time.deltaTime;
			Starts ();
			Each ("FixedUpdate", null, true);
			Each ("Update", null, true);
			RunInvokes ();
			Drawn.Clear ();
			Each ("OnGUI", null, true);
			Sweep ();
			touches.Clear ();
			keys.Clear ();
		}

		public static void Run (float seconds)
		{
			for (int i = Mathf.RoundToInt (seconds / Step); i > 0; i--)
				Frame ();
		}

		// A message to every script on the object, as NGUI sends OnPress and OnClick.
		public static void Send (GameObject go, string message, object arg)
		{
			Starts ();
			Deliver (go, message, arg);
		}

		// A contact between two objects, as the physics engine would report it.
		public static void Contact (GameObject a, GameObject b)
		{
			Starts ();
			Collider2D ca = a.GetComponent<Collider2D> ();
			Collider2D cb = b.GetComponent<Collider2D> ();
			if (ca.isTrigger || cb.isTrigger) {
				Deliver (a, "OnTriggerEnter2D", cb);
				Deliver (b, "OnTriggerEnter2D", ca);
			} else {
				Collision2D forA = Hit (a, b);
				Collision2D forB = Hit (b, a);
				Deliver (a, "OnCollisionEnter2D", forA);
				Deliver (b, "OnCollisionEnter2D", forB);
			}
		}

		// The normal is the face of the other's box that faces self; a body moving into it bounces.
		static Collision2D Hit (GameObject self, GameObject other)
		{
			Vector2 half = other.GetComponent<BoxCollider2D> ().size * 0.5f;
			Vector3 d = self.transform.position - other.transform.position;
			Vector2 normal = Mathf.Abs (d.x) / half.x > Mathf.Abs (d.y) / half.y
				? new Vector2 (Mathf.Sign (d.x), 0f) : new Vector2 (0f, Mathf.Sign (d.y));
			Rigidbody2D body = self.GetComponent<Rigidbody2D> ();
			float into = body == null ? 0f : Vector2.Dot (body.velocity, normal);
			if (into < 0f)
				body.velocity = body.velocity - 2f * into * normal;
			return new Collision2D (other, other.GetComponent<Rigidbody2D> (), normal);
		}

		/// <summary>
		/// Awake is never sent here, unlike Unity, which calls it on every script before OnEnable;
		/// scripts here get only OnEnable and then Start.
		/// </summary>
		static void Load ()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			if (loaded)
				Each ("OnDisable", null, false);
			foreach (GameObject go in roots.ToArray ())
				MarkGone (go);
			roots.Clear ();
			invokes.Clear ();
			doomed.Clear ();
			building = true;
			try {
				builders [level] ();
			} finally {
				building = false;
			}
			Each ("OnEnable", null, false);
			if (loaded)
				Each ("OnLevelWasLoaded", level, false);
			loaded = true;
		}

		static void Starts ()
		{
			foreach (MonoBehaviour b in Live ())
				if (!b.started && IsLive (b)) {
					b.started = true;
					Call (b, "Start", null);
				}
		}

		static void Each (string message, object arg, bool onlyStarted)
		{
			foreach (MonoBehaviour b in Live ())
				if ((b.started || !onlyStarted) && IsLive (b))
					Call (b, message, arg);
		}

		static bool IsLive (MonoBehaviour b)
		{
			return !b.gone && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static List<GameObject> Active ()
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject go in roots)
				if (go.activeSelf)
					Collect (go, list);
			return list;
		}

		// The object and the descendants whose own flag is on, in hierarchy order.
		static void Collect (GameObject go, List<GameObject> list)
		{
			list.Add (go);
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelf)
					Collect (child.gameObject, list);
		}

		static List<MonoBehaviour> Live ()
		{
			return Scripts (Active ());
		}

		static List<MonoBehaviour> Scripts (IEnumerable<GameObject> objects)
		{
			return objects.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static void Broadcast (GameObject go, string message)
		{
			if (building)
				return;
			List<GameObject> list = new List<GameObject> ();
			Collect (go, list);
			foreach (MonoBehaviour b in Scripts (list))
				if (b.enabled)
					Call (b, message, null);
		}

		static void Deliver (GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in Scripts (new GameObject[] { go }))
				Call (b, message, arg);
		}

		// Messages are found by name, private or public, taking no argument or one.
		internal static void Call (MonoBehaviour target, string message, object arg)
		{
			if ((object)target == null)
				return;
			Tuple<Type, string> key = Tuple.Create (target.GetType (), message);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				for (Type t = target.GetType (); method == null && t != null; t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == message && m.GetParameters ().Length <= 1);
				methods [key] = method;
			}
			if (method == null)
				return;
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Exception error = e.InnerException;
				Console.Error.WriteLine ("script exception: " + error.GetType ().Name + ": " + error.Message
					+ " " + (error.StackTrace ?? "").Split ('\n') [0].Trim ());
				Errors.Add (error);
			}
		}

		internal static void Schedule (MonoBehaviour target, string method, float delay, float rate)
		{
			invokes.Add (new Invocation { target = target, method = method, due = time + delay, rate = rate });
		}

		static void RunInvokes ()
		{
			invokes.RemoveAll (i => i.target.gone);
			foreach (Invocation i in invokes.Where (i => i.due <= time + 1e-6).OrderBy (i => i.due).ToList ()) {
				if (!invokes.Contains (i))
					continue;
				if (i.rate > 0f)
					i.due += i.rate;
				else
					invokes.Remove (i);
				Call (i.target, i.method, null);
			}
		}

		internal static void Destroy (GameObject go, float delay)
		{
			doomed.Add (new KeyValuePair<GameObject, double> (go, time + delay));
		}

		static void Sweep ()
		{
			foreach (KeyValuePair<GameObject, double> d in doomed.Where (d => d.Value <= time + 1e-6).ToList ()) {
				doomed.Remove (d);
				GameObject go = d.Key;
				if (go.destroyed)
					continue;
				if (go.activeInHierarchy)
					Broadcast (go, "OnDisable");
				go.transform.Detach ();
				MarkGone (go);
			}
		}

		static void MarkGone (GameObject go)
		{
			go.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkGone (child.gameObject);
		}

		internal static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = Copy (source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy)
				Broadcast (copy, "OnEnable");
			return original is Component ? copy.components [source.components.IndexOf ((Component)original)] : (Object)copy;
		}

		// A new instance of every component (field initialisers run), the original's public fields copied.
		static GameObject Copy (GameObject source, Transform parent)
		{
			GameObject copy = new GameObject (source.name);
			if ((object)parent != null)
				copy.transform.parent = parent;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component made = (Component)Activator.CreateInstance (c.GetType ());
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
					if (!f.IsInitOnly)
						f.SetValue (made, f.GetValue (c));
				copy.Attach (made);
			}
			foreach (Transform child in source.transform.children)
				Copy (child.gameObject, copy.transform);
			return copy;
		}
	}
}
