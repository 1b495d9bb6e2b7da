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
		string[] a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.FirstOrDefault ()) {
		case "pref":
			PlayerPrefs.SetInt (a[1], int.Parse (a[2]));
			break;
		case "load":
			Engine.Load (0);
			if (a[1] == "menu")
				Menu ();
			else
				throw new ArgumentException ("no scene " + a[1]);
			break;
		case "wait":
			for (int i = 0; i < Math.Round (F (a[1]) * 60); i++)
				Engine.Frame ();
			break;
		case "hold":
			Input.held.Add (a[1]);
			Input.pressed.Add (a[1]);
			break;
		case "release":
			Input.held.Remove (a[1]);
			break;
		case "click":
			Input.click = new Vector3 (F (a[1]), F (a[2]), 0);
			break;
		case "slider":
			TrainMechinaics train = Object.FindObjectOfType<TrainMechinaics> ();
			train.slider.GetComponent<Slider> ().value = F (a[1]);
			train.changeMyTrainSpeed ();
			break;
		case "button":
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
			return string.Format (", {0} speed {1:F2}{2}", m.GetType ().Name, m.speed, m.tween == null ? " stopped" : m.tween.isPaused ? " paused" : "");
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
}
