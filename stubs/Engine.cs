// Stand-in for the Unity engine's player loop: runs a frame in Unity's order, the coroutines and the
// level loads, and calls the scripts' messages (private methods) by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		static List<(Component owner, IEnumerator routine, float wake, int frame)> routines = new List<(Component, IEnumerator, float, int)> ();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static int frame;

		internal static List<Component> Active ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Component> ()).ToList ();
		}

		// A message that returns IEnumerator starts as a coroutine.
		internal static void Call (Component c, string message, object value = null)
		{
			MethodInfo m = c.GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null)
				return;
			object result = m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
			if (result is IEnumerator routine)
				StartCoroutine (c, routine);
		}

		// Runs to the first yield; null waits a frame, WaitForSeconds waits in scaled time.
		internal static void StartCoroutine (Component owner, IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frame));
		}

		static void Each (string message)
		{
			foreach (Component c in Active ())
				if (c.gameObject.activeInHierarchy && !c.destroyed)
					Call (c, message);
		}

		// For every new component, as a scene load does.
		static void Awake ()
		{
			foreach (Component c in Active ().Where (c => !c.awoken)) {
				c.awoken = true;
				Call (c, "Awake");
			}
		}

		public static void Frame ()
		{
			frame++;
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			Triggers ();
			Each ("FixedUpdate");
			Awake ();
			foreach (Component c in Active ().Where (c => !c.started)) {
				c.started = true;
				Call (c, "Start");
			}
			Each ("Update");
			var due = routines;
			routines = new List<(Component, IEnumerator, float, int)> ();
			foreach (var r in due)
				if (r.owner.gameObject.activeInHierarchy && !r.owner.destroyed) {
					if (r.frame == frame || Time.time < r.wake)
						routines.Add (r);
					else
						StartCoroutine (r.owner, r.routine);
				}
			GUI.drawn.Clear ();
			Each ("OnGUI");
			if (Application.levelToLoad >= 0)
				Load (Application.levelToLoad);
			Input.pressed.Clear ();
			Input.click = null;
		}

		// Boxes that overlap send OnTriggerEnter, then OnTriggerStay each frame, then OnTriggerExit, to both.
		static void Triggers ()
		{
			List<Collider> colliders = Active ().OfType<Collider> ().ToList ();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders) {
					if (ReferenceEquals (a, b))
						continue;
					Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
					bool now = System.Math.Abs (d.x) < s.x && System.Math.Abs (d.y) < s.y && System.Math.Abs (d.z) < s.z;
					bool was = !touching.Add ((a, b));
					if (!now)
						touching.Remove ((a, b));
					if (now || was)
						a.gameObject.SendMessage (now ? was ? "OnTriggerStay" : "OnTriggerEnter" : "OnTriggerExit", b);
				}
		}

		// Destroys all but the DontDestroyOnLoad objects, builds the new scene and wakes it, then sends
		// OnLevelWasLoaded.
		public static void Load (int level, System.Action build = null)
		{
			Application.levelToLoad = -1;
			Application.loadedLevel = level;
			foreach (GameObject o in objects.Where (o => o.transform.parent == null && !o.keep).ToList ())
				Object.Destroy (o);
			build?.Invoke ();
			Awake ();
			foreach (Component c in Active ())
				Call (c, "OnLevelWasLoaded", level);
		}
	}
}
