// Stand-in for the Unity engine (a host that can't run here): objects, components and the scene
// hierarchy, with only the members the game's scripts, the example and the tests call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		internal virtual bool gone { get { return false; } }

		public static void Destroy (Object obj)
		{
			Destroy (obj, 0f);
		}

		/// <summary>
		/// The object is cast to GameObject, so destroying a component here throws
		/// InvalidCastException, whereas Unity removes just that component.
		/// </summary>
		public static void Destroy (Object obj, float t)
		{
			Host.Destroy ((GameObject)obj, t);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate (original, position, rotation);
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.gone;
			bool bNull = (object)b == null || b.gone;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object obj)
		{
			return obj != null;
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		readonly Transform ownTransform;

		public GameObject (string name)
		{
			this.name = name;
			tag = "Untagged";
			activeSelf = true;
			ownTransform = new Transform ();
			ownTransform.owner = this;
			components.Add (ownTransform);
			Host.roots.Add (this);
		}

		internal override bool gone { get { return destroyed; } }
		public string tag { get; set; }
		public bool activeSelf { get; internal set; }
		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public bool activeInHierarchy {
			get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool before = activeInHierarchy;
			activeSelf = value;
			if (before != activeInHierarchy)
				Host.Broadcast (this, value ? "OnEnable" : "OnDisable");
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				if (transform.GetChild (i).gameObject.activeInHierarchy)
					found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			if (!Host.building && activeInHierarchy)
				Host.Call (c as MonoBehaviour, "OnEnable", null);
			return c;
		}

		internal void Attach (Component c)
		{
			c.owner = this;
			components.Add (c);
		}

		/// <summary>
		/// Matches the whole name only; Unity also takes a path with slashes.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.Active ())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			return all.Length > 0 ? all [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.Active ().FindAll (go => go.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		internal override bool gone { get { return (object)owner == null || owner.destroyed; } }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> () where T : Component
		{
			return owner.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return owner.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: switching it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Host.Schedule (this, methodName, time, 0f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.Schedule (this, methodName, time, repeatRate);
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Only the parents' offsets are added; Unity also applies their rotation and scale.
		/// </summary>
		public Vector3 position {
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				Detach ();
				parentTransform = value;
				if ((object)value == null)
					Host.roots.Add (gameObject);
				else
					value.children.Add (this);
				position = world;
			}
		}

		internal void Detach ()
		{
			if ((object)parentTransform == null)
				Host.roots.Remove (gameObject);
			else
				parentTransform.children.Remove (this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform FindChild (string name)
		{
			return children.Find (t => t.name == name);
		}
	}
}
