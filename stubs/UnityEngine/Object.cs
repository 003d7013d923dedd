// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members that the game's scripts call. The frame loop
// that drives them is EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Clones a GameObject with its children; the clone enters the scene.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return EngineHost.Clone ((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Removes a GameObject at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			EngineHost.destroyQueue.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			EngineHost.roots.Add (this);
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)EngineHost.Attach (this, new T ());
		}

		/// <summary>
		/// The first component of type T or a subclass of it, or null.
		/// </summary>
		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return EngineHost.Objects ().FirstOrDefault (o => o.tag == tag);
		}

		/// <summary>
		/// Calls the method of that name, private ones included, on every behaviour of this object.
		/// </summary>
		public void SendMessage (string methodName)
		{
			EngineHost.Send (this, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		/// <summary>
		/// The components of type T on this object and all its descendants.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : class
		{
			return EngineHost.Tree (gameObject).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			EngineHost.invokes.Add (new EngineHost.Invocation (this, methodName, time, -1));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add (new EngineHost.Invocation (this, methodName, time, repeatRate));
		}

		public void StartCoroutine (string methodName)
		{
			StartCoroutine ((IEnumerator)EngineHost.Call (this, methodName));
		}

		/// <summary>
		/// Runs the routine up to its first yield now, and on from there in later frames.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			EngineHost.Step (new EngineHost.Routine { owner = this, steps = routine });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition = Vector3.zero;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>
		/// World position, composed from the parents.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		/// <summary>
		/// Setting it keeps the local position, rotation and scale; a child of a prefab leaves the scene.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform == null)
					EngineHost.roots.Remove (gameObject);
				else
					parentTransform.children.Remove (this);
				parentTransform = value;
				value.children.Add (this);
			}
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate (Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis (angle, axis);
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (child => child.name == name);
		}

		internal Vector3 TransformPoint (Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint (local);
		}

		internal Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint (point);
			Vector3 unrotated = Quaternion.Inverse (localRotation) * (local - localPosition);
			return new Vector3 (unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
		}

		/// <summary>
		/// The largest |scale| in x or y, composed from the parents.
		/// </summary>
		internal float PlanarScale ()
		{
			float own = Math.Max (Math.Abs (localScale.x), Math.Abs (localScale.y));
			return parentTransform == null ? own : own * parentTransform.PlanarScale ();
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
