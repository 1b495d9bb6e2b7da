// The start: does Unity's part for the game's scripts. It builds each scene in code, as a scene file
// would, runs frames of 1/60 s and takes the player's input as commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// A failing command, such as a missing argument or a bad number, prints "error: " and its
	/// message, and reading goes on.
	/// </summary>
	static void Main ()
	{
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	static float F (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	public static void Run (string line)
	{
		// Extra spaces give no empty entries; a blank line gives no words, so FirstOrDefault is
		// null and nothing happens.
		string[] a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.FirstOrDefault ()) {
		case "pref":
			PlayerPrefs.SetInt (a[1], int.Parse (a[2]));
			break;
		case "load":
			// Every scene loads as level 0: Load destroys the old root objects not kept by
			// DontDestroyOnLoad, runs this builder, wakes the new components and sends
			// OnLevelWasLoaded.
			Engine.Load (0, () => {
				if (a[1] == "menu")
					Menu ();
				else if (a[1] == "desert" || a[1] == "city" || a[1] == "jungle")
					Train (a[1]);
				else if (a[1] == "demo")
					Demo ();
				else
					throw new ArgumentException ("no scene " + a[1]);
			});
			break;
		case "wait":
			// Runs round(seconds × 60) frames, each advancing game time by timeScale/60: "wait
			// 0.5" runs 30 frames.
			for (int i = 0; i < Math.Round (F (a[1]) * 60); i++)
				Engine.Frame ();
			break;
		case "hold":
			// GetKey sees the key until release; GetKeyDown sees it only in the next frame, which
			// clears the pressed set at its end.
			Input.held.Add (a[1]);
			Input.pressed.Add (a[1]);
			break;
		case "release":
			Input.held.Remove (a[1]);
			break;
		case "click":
			// In the next frame, the first GUI.Button drawn whose rectangle holds this screen
			// point returns true and takes the click; an unused click is dropped at the frame's
			// end.
			Input.click = new Vector3 (F (a[1]), F (a[2]), 0);
			break;
		case "slider":
			// Setting Slider.value raises nothing here, so the speed handler is called by hand;
			// with no train scene loaded, train is null and this throws.
			TrainMechinaics train = Object.FindObjectOfType<TrainMechinaics> ();
			train.slider.GetComponent<Slider> ().value = F (a[1]);
			train.changeMyTrainSpeed ();
			break;
		case "button":
			// Find sees only active objects, so a hidden button counts as not on screen.
			GameObject button = GameObject.Find (a[1] == "start" ? "Start Button" : "Policy Button");
			if (button == null)
				Console.WriteLine ("no such button on screen");
			else if (a[1] == "start")
				Object.FindObjectOfType<TrainMechinaics> ().StartEngine (button);
			else
				button.GetComponent<PolicyBtnScript> ().BtnClicked ();
			break;
		case "show":
			Show ();
			break;
		case null:
			break;
		default:
			Console.WriteLine ("commands: pref KEY N, load SCENE, wait SECONDS, hold KEY, release KEY, click X Y, slider V, button NAME, show");
			break;
		}
	}

	static void Show ()
	{
		// "active" is the object's own flag; a child under an inactive parent still shows active.
		foreach (GameObject o in Engine.objects)
			Console.WriteLine ("{0}: {1} at {2} turned {3}{4}", o.name, o.activeSelf ? "active" : "inactive", o.transform.position, o.transform.eulerAngles,
				string.Concat (o.GetComponents<Component> ().Select (State)));
		Console.WriteLine ("timeScale {0}, game over {1}", Time.timeScale, FailCamera.isGameOver);
		foreach (string g in GUI.drawn)
			Console.WriteLine ("GUI " + g);
		Console.WriteLine ("URL opened: " + Application.openedURL);
	}

	static string State (Component c)
	{
		switch (c) {
		case Mover m:
			return string.Format (", {0} speed {1:F2}{2}", m.GetType ().Name, m.speed, m.tween == null ? " off path" : m.tween.isPaused ? " paused" : "");
		case Text t:
			return ", text " + t.text;
		case Slider s:
			return ", slider " + s.value;
		case Animator an:
			return ", animator " + (an.enabled ? "enabled" : "disabled") + string.Concat (an.values.Select (v => " " + v.Key + "=" + v.Value));
		case AudioSource au:
			return ", audio " + (au.isPlaying ? "playing" : "not playing") + (au.enabled ? "" : " disabled");
		case Rigidbody r:
			return ", rigidbody" + (r.isKinematic ? " kinematic" : "");
		default:
			return "";
		}
	}

	/// <summary>
	/// The parent is set first, so x and z are relative to it. An inactive object gets no Awake or
	/// Start until it and all its parents are active.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float z = 0, bool active = true)
	{
		GameObject o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3 (x, 0, z);
		o.SetActive (active);
		return o;
	}

	static void Menu ()
	{
		UnlockLevels unlock = Make ("Level Select").AddComponent<UnlockLevels> ();
		unlock.LevelsLock = Enumerable.Range (1, 4).Select (i => Make ("Lock " + i, unlock.gameObject)).ToArray ();
		GameObject music = Make ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<Sounds> ();
		Make ("Policy Button").AddComponent<PolicyBtnScript> ();
	}

	/// <summary>
	/// Line(0, 0, 20, 30, 3000) gives (0,0,0), (0,0,20), (0,0,30) and (0,0,3000).
	/// </summary>
	static Vector3[] Line (float x, params float[] z)
	{
		return z.Select (v => new Vector3 (x, 0, v)).ToArray ();
	}

	/// <summary>
	/// With onStart false the tween stays null and the object stays put until a script calls
	/// StartMove.
	/// </summary>
	static T Path<T> (GameObject o, Vector3[] waypoints, bool onStart = true) where T : Mover, new ()
	{
		T move = o.AddComponent<T> ();
		move.waypoints = waypoints;
		move.onStart = onStart;
		return move;
	}

	// The desert has its station at z 90, the city and the jungle theirs at z 500, 1417 and 1916.
	static void Train (string scene)
	{
		bool desert = scene == "desert";
		// City and jungle trains start at z 460, 40 short of the first station.
		float start = desert ? 0 : 460;
		GameObject ui = Make ("InGameUI", null, 0, 0, false), hint = Make ("Slider Hint"), buttons = Make ("OnScreenButtons");
		GameObject bar = Make ("ProgressBar", null, 0, 0, false), congrats = Make ("CongratesDialog", null, 0, 0, false);
		Make ("Start Button");
		Make ("GamePlay").AddComponent<GamePlayScript> ().InGameUI = ui;
		Make ("Train Movement").AddComponent<AudioSource> ().Play ();

		GameObject full = Make ("Train Full"), engine = Make ("Train Engine", full, 0, start);
		engine.tag = "Train Engine";
		// Messages go by waypoint index: MoveCart on reaching z 20, Wait on reaching z 30, each
		// sent with a null value.
		Path<splineMove> (engine, desert ? Line (0, 0, 20, 30, 3000) : Line (0, start, 3000)).messages = desert ? new[] { null, "MoveCart", "Wait" } : null;
		TrainMechinaics train = engine.AddComponent<TrainMechinaics> ();
		train.sceneName = desert ? "desert" : "city";
		train.slider = Make ("Slider");
		train.slider.AddComponent<Slider> ();
		train.speedTextTrain = Make ("Speed Text", ui).AddComponent<Text> ();
		train.SliderHint = hint;
		train.EndPoint = Make ("EndPoint", null, 0, 0, false);
		engine.AddComponent<Rigidbody> ().isKinematic = true;
		engine.AddComponent<Collider> ().size = new Vector3 (2, 2, 8);
		Make ("Train Camera", engine).AddComponent<Camera> ();
		// Turning this child on later runs FailCamera.Start, which sets isGameOver.
		GameObject fail = Make ("FailCamera", engine, 0, 0, false);
		fail.AddComponent<Camera> ();
		fail.AddComponent<FailCamera> ();
		for (int i = 1; i <= 2; i++) {
			// Cars trail 10 apart, at z 450 and 440 from a start of 460; only the desert tanks
			// follow a path of their own.
			GameObject car = Make ((desert ? "Oil Tank " : "Car ") + i, full, 0, start - 10 * i);
			car.AddComponent<Rigidbody> ().isKinematic = true;
			if (desert) {
				car.tag = "Oil Tank";
				Path<splineMove> (car, Line (0, -10 * i, 3000));
			}
		}

		float[] stops = desert ? new float[] { 90 } : new float[] { 500, 1417, 1916 };
		GameObject[] passengerCameras = new GameObject[stops.Length];
		for (int i = 0; i < stops.Length; i++) {
			GameObject station = Make ("Station " + (i + 1), null, 0, stops[i]);
			// Boxes overlap when their centres are closer than half their summed sizes: (8 + 40) /
			// 2 = 24 along z, so the engine touches the station at 500 between z 476 and 524.
			station.AddComponent<Collider> ().size = new Vector3 (10, 10, 40);
			Stations s = station.AddComponent<Stations> ();
			s.SceneName = train.sceneName;
			s.Jungle = scene == "jungle";
			s.ProgressBar = bar;
			s.OnScreenButtons = buttons;
			s.CongratesDialog = congrats;
			s.SliderHint = hint;
			if (desert)
				continue;
			// One array is shared by all stations and filled as the loop runs.
			s.PassengerCameras = passengerCameras;
			passengerCameras[i] = Make ("Passenger Camera " + (i + 1), null, 10, stops[i], false);
			passengerCameras[i].AddComponent<Camera> ();
			GameObject passenger = Make ("Passenger " + (i + 1), passengerCameras[i], 0, 5);
			passenger.AddComponent<Animator> ();
			passenger.AddComponent<charactersAnimation> ();
			s.barriors = new[] { Make ("Barrier " + (i + 1), null, 5, stops[i]) };
			s.barriors[0].AddComponent<Animator> ().enabled = false;
		}
		if (!desert)
			GameObject.Find ("Station 3").tag = "GameEnd";
		else {
			train.karts = new[] { Make ("Kart 1"), Make ("Kart 2") };
			foreach (GameObject kart in train.karts)
				Path<splineMove> (kart, Line (20, 0, 500));
			foreach (GameObject zone in new[] { Make ("Climb"), Make ("Descent", null, 0, 30) }) {
				// Here the half sum is (8 + 20) / 2 = 14: the engine starts inside Climb (z -14 to
				// 14) and is in Descent from z 16 to 44.
				zone.AddComponent<Collider> ().size = new Vector3 (10, 10, 20);
				zone.AddComponent<SpeedFactors> ().Climb = zone.name == "Climb";
			}
		}
	}

	static void Demo ()
	{
		GameObject walker = Make ("Camera Walker", null, -5);
		// StartMove reaches waypoint 0 at once, so ShowInformation is sent as the walk begins.
		splineMove walk = Path<splineMove> (walker, Line (-5, 0, 10), false);
		walk.speed = 2;
		walk.messages = new[] { "ShowInformation" };
		walk.values = new object[] { "Press the up arrow to walk on" };
		walker.AddComponent<CameraInputDemo> ();

		GameObject pathWalker = Make ("Path Walker", null, 5);
		minimalMove move = Path<minimalMove> (pathWalker, new[] { new Vector3 (5, 0, 0), new Vector3 (5, 0, 10), new Vector3 (10, 0, 10) }, false);
		move.speed = 5;
		move.orientToPath = minimalMove.OrientToPathType.to3D;
		pathWalker.AddComponent<Animator> ();
		pathWalker.AddComponent<PathInputDemo> ();

		GameObject navWalker = Make ("Nav Walker"), sign = Make ("Sign", null, 2, 10, false);
		navWalker.AddComponent<NavMeshAgent> ().speed = 2;
		navMove nav = Path<navMove> (navWalker, new[] { new Vector3 (0, 0, 0), new Vector3 (0, 0, 4), new Vector3 (4, 0, 4), new Vector3 (4, 0, 8), new Vector3 (0, 0, 8) });
		nav.speed = 2;
		// Waypoints 0 to 3 carry one message each, paired with the value of the same index;
		// waypoint 4 has none.
		nav.messages = new[] { "PrintText", "RotateSprite", "SetDestination", "ActivateForTime" };
		nav.values = new object[] { "Hello from the first waypoint", 90f, Make ("Target", null, 10, 4), sign };
		navWalker.AddComponent<MessageReceiver> ();

		RotationHelper cube = Make ("Cube", null, 0, -5).AddComponent<RotationHelper> ();
		cube.duration = 10;
		cube.rotation = 45;
		GameObject floor = Make ("Floor_Tile");
		// Three inactive tiles at x 1, 2 and 3 under Floor_Tile.
		for (int i = 1; i <= 3; i++)
			Make ("Tile " + i, floor, i, 0, false);
		Make ("ShowcaseGUI").AddComponent<ShowcaseGUI> ();
	}
}
