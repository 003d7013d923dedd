// Stand-in for the Unity engine's player loop: scenes built by the host, frames of 0.02 s with the
// lifecycle calls, Invoke, coroutines, triggers and IMGUI, and the host's controls (pointer, GUI
// clicks, screen size, scene listing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal double due;
			internal readonly double repeat;

			internal Invocation (MonoBehaviour target, string method, float delay, float repeat)
			{
				this.target = target;
				this.method = method;
				due = now + delay;
				this.repeat = repeat;
			}
		}

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal double resume;
			internal WWW download;
		}

		public const float frameTime = 0.02f;
		/// <summary>
		/// Builds scene n; the host registers it. Application.LoadLevel goes through it.
		/// </summary>
		public static Action<int> sceneBuilder;
		/// <summary>
		/// The last frame's GUI calls: kind, rect, and text or texture name.
		/// </summary>
		public static readonly List<string> guiCalls = new List<string> ();
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static int frameCount;
		internal static double now;
		internal static int pendingLevel = -1;
		internal static string pendingClick;

		/// <summary>
		/// A new object that the host keeps out of the scene: it gets no calls until cloned.
		/// </summary>
		public static GameObject Prefab (string name)
		{
			GameObject prefab = new GameObject (name);
			roots.Remove (prefab);
			return prefab;
		}

		/// <summary>
		/// Every object of the scene, parents before their children.
		/// </summary>
		public static IEnumerable<GameObject> Objects ()
		{
			return roots.ToList ().SelectMany (Tree);
		}

		internal static IEnumerable<GameObject> Tree (GameObject root)
		{
			return new[] { root }.Concat (root.transform.children.ToList ().SelectMany (child => Tree (child.gameObject)));
		}

		/// <summary>
		/// Ends the current scene and builds scene n at once.
		/// </summary>
		public static void LoadLevel (int level)
		{
			foreach (GameObject root in roots.ToList ())
				destroy (root);
			invokes.Clear ();
			routines.Clear ();
			touching.Clear ();
			destroyQueue.Clear ();
			pendingLevel = -1;
			Application.loadedLevel = level;
			sceneBuilder (level);
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Frame ();
		}

		public static void Frame ()
		{
			now = frameCount * (double)frameTime;
			List<MonoBehaviour> behaviours = Objects ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour behaviour in behaviours.Where (b => b.enabled && !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where (b => b.enabled))
				Call (behaviour, "FixedUpdate");
			triggers ();
			foreach (MonoBehaviour behaviour in behaviours.Where (b => b.enabled))
				Call (behaviour, "Update");
			runInvokes ();
			foreach (Routine routine in routines.ToList ()) {
				if (routine.owner.gameObject.destroyed)
					routines.Remove (routine);
				else if (routine.download != null ? routine.download.isDone : now >= routine.resume)
					Step (routine);
			}
			guiCalls.Clear ();
			foreach (MonoBehaviour behaviour in behaviours.Where (b => b.enabled))
				Call (behaviour, "OnGUI");
			pendingClick = null;
			foreach (GameObject obj in destroyQueue.ToList ())
				destroy (obj);
			destroyQueue.Clear ();
			frameCount++;
			if (pendingLevel >= 0)
				LoadLevel (pendingLevel);
		}

		/// <summary>
		/// Holds the pointer at a screen pixel (origin bottom-left), or moves it while held.
		/// </summary>
		public static void Hold (float x, float y)
		{
			if (!Input.held)
				Input.downFrame = frameCount;
			Input.held = true;
			Input.mousePosition = new Vector3 (x, y, 0);
		}

		public static void Release ()
		{
			Input.held = false;
		}

		/// <summary>
		/// Presses, in the next frame, the GUI button whose text or texture name this is.
		/// </summary>
		public static void Click (string name)
		{
			pendingClick = name;
		}

		internal static Component Attach (GameObject obj, Component component)
		{
			component.gameObject = obj;
			obj.components.Add (component);
			// As the engine's serializer does, a serialized GUIStyle left null gets a new one.
			foreach (FieldInfo field in component.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (field.FieldType == typeof (GUIStyle) && serialized (field) && field.GetValue (component) == null)
					field.SetValue (component, new GUIStyle ());
			GameObject root = obj;
			while (root.transform != null && root.transform.parent != null)
				root = root.transform.parent.gameObject;
			if (component is MonoBehaviour behaviour && roots.Contains (root))
				Call (behaviour, "Awake");
			return component;
		}

		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> counterparts = new Dictionary<Object, Object> ();
			GameObject clone = copyTree (original, null, counterparts);
			foreach (KeyValuePair<Object, Object> pair in counterparts.Where (p => p.Key is Component)) {
				for (Type type = pair.Key.GetType (); type != typeof (Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where (serialized)) {
						object value = field.GetValue (pair.Key);
						if (value is Object reference && counterparts.ContainsKey (reference))
							value = counterparts[reference];
						field.SetValue (pair.Value, value);
					}
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (MonoBehaviour behaviour in Tree (clone).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ())
				Call (behaviour, "Awake");
			return clone;
		}

		static GameObject copyTree (GameObject original, Transform parent, Dictionary<Object, Object> counterparts)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			counterparts[original] = copy;
			counterparts[original.transform] = copy.transform;
			foreach (Component component in original.components.Where (c => !(c is Transform))) {
				Component copied = (Component)Activator.CreateInstance (component.GetType ());
				copied.gameObject = copy;
				copy.components.Add (copied);
				counterparts[component] = copied;
			}
			foreach (Transform child in original.transform.children)
				copyTree (child.gameObject, copy.transform, counterparts);
			return copy;
		}

		static bool serialized (FieldInfo field)
		{
			return field.IsPublic || field.IsDefined (typeof (SerializeField));
		}

		static void destroy (GameObject obj)
		{
			if (obj.transform.parent == null)
				roots.Remove (obj);
			else
				obj.transform.parent.children.Remove (obj.transform);
			foreach (GameObject part in Tree (obj))
				part.destroyed = true;
		}

		/// <summary>
		/// Calls a method by name, private ones included; an exception it throws is printed and the
		/// frame goes on.
		/// </summary>
		internal static object Call (MonoBehaviour behaviour, string name, params object[] args)
		{
			(Type, string) key = (behaviour.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try {
				return method.Invoke (behaviour, args);
			} catch (TargetInvocationException e) {
				logException (e.InnerException);
				return null;
			}
		}

		internal static void Send (GameObject obj, string name, params object[] args)
		{
			foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour> ().ToList ())
				Call (behaviour, name, args);
		}

		static void logException (Exception e)
		{
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace?.Split ('\n')[0]);
		}

		static void runInvokes ()
		{
			foreach (Invocation invocation in invokes.OrderBy (i => i.due).ToList ()) {
				if (invocation.target.gameObject.destroyed) {
					invokes.Remove (invocation);
				} else if (invocation.due <= now + 1e-6) {
					if (invocation.repeat < 0)
						invokes.Remove (invocation);
					else
						invocation.due += invocation.repeat;
					Call (invocation.target, invocation.method);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield and notes what it waits for.
		/// </summary>
		internal static void Step (Routine routine)
		{
			routines.Remove (routine);
			try {
				if (!routine.steps.MoveNext ())
					return;
			} catch (Exception e) {
				logException (e);
				return;
			}
			routine.download = routine.steps.Current as WWW;
			routine.resume = now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds - 1e-6 : frameTime / 2);
			routines.Add (routine);
		}

		/// <summary>
		/// Two colliders of different objects touch when their x,y distance is below the sum of their
		/// scaled radii; a pair that starts touching with a trigger among them sends OnTriggerEnter.
		/// </summary>
		static void triggers ()
		{
			List<Collider> colliders = Objects ().SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i].id < colliders[j].id ? colliders[i] : colliders[j];
					Collider b = a == colliders[i] ? colliders[j] : colliders[i];
					if (a.gameObject == b.gameObject)
						continue;
					Vector3 offset = a.transform.position - b.transform.position;
					float reach = a.size * a.transform.PlanarScale () + b.size * b.transform.PlanarScale ();
					if (offset.x * offset.x + offset.y * offset.y >= reach * reach)
						continue;
					nowTouching.Add ((a, b));
					if (!touching.Contains ((a, b)) && (a.isTrigger || b.isTrigger)) {
						Send (a.gameObject, "OnTriggerEnter", b);
						Send (b.gameObject, "OnTriggerEnter", a);
					}
				}
			touching = nowTouching;
		}
	}
}
