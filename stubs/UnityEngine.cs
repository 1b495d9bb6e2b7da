// Stand-in for the Unity engine (UnityEngine): the objects, components and values that the game's
// scripts and the example use, plain. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static T FindObjectOfType<T> ()
		{
			return Engine.Active ().OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Takes effect at once, children included; Unity delays a destroy until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy (GameObject obj)
		{
			obj.destroyed = true;
			Engine.objects.Remove (obj);
			foreach (Component c in obj.GetComponents<Component> ())
				c.destroyed = true;
			foreach (Transform child in obj.transform)
				Destroy (child.gameObject);
		}

		public static void DontDestroyOnLoad (GameObject target)
		{
			target.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();
		internal bool keep;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only sets the flag; Unity also calls OnEnable or OnDisable during the call, while
			// here newly active scripts get Awake and Start on a later frame.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			// Awake waits for the next frame or load here; Unity calls it during AddComponent when
			// the object is active.
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		// The object itself first, then its children; inactive ones are skipped.
		IEnumerable<Component> Tree ()
		{
			return activeInHierarchy ? components.Concat (transform.children.SelectMany (c => c.gameObject.Tree ())) : Enumerable.Empty<Component> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return Tree ().OfType<T> ().ToArray ();
		}

		// To the object's scripts.
		public void SendMessage (string methodName, object value)
		{
			// A method that no script has is skipped silently; Unity's default for this call logs
			// an error when nothing receives the message.
			foreach (MonoBehaviour c in GetComponents<MonoBehaviour> ())
				Engine.Call (c, methodName, value);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Debug.Log (message);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		Quaternion turn = Quaternion.identity;
		public Vector3 localPosition;

		// Set as a scene file sets it: the local position stays.
		public Transform parent {
			get { return parentTransform; }
			// Setting null throws here, where Unity unparents, and a former parent keeps the child
			// in its list.
			set { parentTransform = value; value.children.Add (this); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		// The scenes' parents do not turn, so an object's rotation is its own.
		public Quaternion rotation {
			get { return turn; }
			set { turn = value.normalized; }
		}

		public Quaternion localRotation {
			get { return turn; }
		}

		public Vector3 eulerAngles {
			get { return turn.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public void Rotate (Vector3 eulers, Space relativeTo)
		{
			rotation = relativeTo == Space.World ? Quaternion.Euler (eulers) * turn : turn * Quaternion.Euler (eulers);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			Rotate (new Vector3 (xAngle, yAngle, zAngle), Space.Self);
		}

		// Turns the forward axis towards the point, with no roll; no turn when the point is here.
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0)
				eulerAngles = new Vector3 (-MathF.Asin (d.y / d.magnitude) * Mathf.Rad2Deg, MathF.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.gameObject.name == name);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// Unity's quaternion math, done by System.Numerics; Euler angles turn about z, then x, then y.
	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion (N.Quaternion.Identity);

		Quaternion (N.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		N.Quaternion n {
			get { return new N.Quaternion (x, y, z, w); }
		}

		internal Quaternion normalized {
			get { return new Quaternion (N.Quaternion.Normalize (n)); }
		}

		public Vector3 eulerAngles {
			get {
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
					Degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (float radians)
		{
			return (radians * Mathf.Rad2Deg + 360) % 360;
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.n * b.n);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), q.n);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity, Epsilon = float.Epsilon;
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

		public static int RoundToInt (float f)
		{
			return (int)MathF.Round (f);
		}

		public static float Clamp01 (float value)
		{
			return Math.Clamp (value, 0, 1);
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	// Held in memory, as a saved game would hold them.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}
	}

	public static class Application
	{
		public static string openedURL;
		internal static int levelToLoad = -1;

		public static int loadedLevel { get; internal set; }

		// Loaded at the end of the frame.
		public static void LoadLevel (int index)
		{
			levelToLoad = index;
		}

		// No browser here: the address is printed.
		public static void OpenURL (string url)
		{
			openedURL = url;
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here; Unity reports the size of the actual window.
		/// </summary>
		public const int width = 1280, height = 720;
	}

	public enum KeyCode { UpArrow }

	// Keys go by their names: right, left, up, down. A key press and a click last one frame.
	public static class Input
	{
		public static readonly HashSet<string> held = new HashSet<string> (), pressed = new HashSet<string> ();
		public static Vector3? click;

		public static bool GetKey (string name)
		{
			return held.Contains (name);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed.Contains (key.ToString ().Replace ("Arrow", "").ToLower ());
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// Draws nothing: what a frame's OnGUI draws is listed in drawn. A button takes the frame's click.
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string> ();

		static void Draw (string kind, Rect r, string text)
		{
			drawn.Add (string.Format ("{0} \"{1}\" at {2} {3}", kind, text.Replace ("\n", " "), r.x, r.y));
		}

		public static void Box (Rect position, string text)
		{
			Draw ("Box", position, text);
		}

		public static void Label (Rect position, string text)
		{
			Draw ("Label", position, text);
		}

		public static bool Button (Rect position, string text)
		{
			Draw ("Button", position, text);
			Vector3 c = Input.click ?? new Vector3 (-1, -1, 0);
			if (c.x < position.x || c.y < position.y || c.x > position.x + position.width || c.y > position.y + position.height)
				return false;
			Input.click = null;
			return true;
		}
	}

	// A box centred on its object, as the frame's triggers use it.
	public class Collider : Component
	{
		public Vector3 size;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		Vector3 velocity;

		// A force acts on a body of mass 1 for one frame.
		public void AddRelativeForce (Vector3 force)
		{
			velocity = velocity + transform.rotation * force * Time.deltaTime;
		}

		void FixedUpdate ()
		{
			// No gravity acts here, while a Unity body falls under gravity unless useGravity is
			// off.
			if (!isKinematic)
				transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public void SetBool (string name, bool value)
		{
			values[name] = value;
		}

		public void SetFloat (string name, float value)
		{
			values[name] = value;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public enum NavMeshPathStatus { PathComplete }

	// No obstacles here: the agent walks straight to its destination, and every path is complete.
	public class NavMeshAgent : Behaviour
	{
		/// <summary>
		/// stoppingDistance is never read: the agent always walks all the way to its destination.
		/// </summary>
		public float speed, stoppingDistance;
		public NavMeshPathStatus pathStatus;

		public bool pathPending { get; private set; }

		public Vector3 destination { get; private set; }

		public float remainingDistance {
			get { return (destination - transform.position).magnitude; }
		}

		public void SetDestination (Vector3 target)
		{
			destination = target;
			pathPending = true;
		}

		void Awake ()
		{
			destination = transform.position;
		}

		void Update ()
		{
			if (pathPending)
				pathPending = false;
			else
				transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
		}
	}
}
