using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for the game's scripts. It lays out the race scene and the
/// showroom as the editor would, with blank placeholders for art, runs frames at a fixed frame
/// time and turns the player's actions, typed one a line, into input.
/// </summary>
public static class Program {

	public static LapManager Lap;
	public static VehicleSelectionScript Showroom;
	public static GameObject Line, Sub1, Sub2, Car;

	/// <summary>
	/// The race scene for a level, chosen as the level-select scene does.
	/// </summary>
	public static void LoadRace (int level) {
		Load ();
		PlayerPrefs.SetInt ("SelectedLevel", level);
		Line = new GameObject ("FinishLine");
		Lap = Wire (Line.AddComponent<LapManager> ());
		Lap.RivalImages = new Sprite[6];
		for (int i = 0; i < Lap.RivalImages.Length; i++) {
			Lap.RivalImages [i] = new Sprite ();
		}
		Sub1 = SubPoint ("SubPoint");
		Sub2 = SubPoint ("SubPoint2");
		Car = new GameObject ("Car");
		Car.AddComponent<Collider> ();
		Car.AddComponent<CollisionDetection> ();
	}

	public static void LoadShowroom () {
		Load ();
		Showroom = Wire (new GameObject ("VehicleSelection").AddComponent<VehicleSelectionScript> ());
		Showroom.ButtonClickSound = new AudioClip ();
		Showroom.Vehicle = new GameObject[9];
		for (int i = 0; i < Showroom.Vehicle.Length; i++) {
			Showroom.Vehicle [i] = new GameObject ("Car" + (i + 1));
			Showroom.Vehicle [i].SetActive (i == 0);
		}
	}

	static void Load () {
		Engine.LoadScene ();
		Lap = null;
		Showroom = null;
	}

	static GameObject SubPoint (string tag) {
		GameObject subPoint = new GameObject (tag);
		subPoint.tag = tag;
		subPoint.AddComponent<SubPointsScript> ();
		return subPoint;
	}

	/// <summary>
	/// Gives each public text, bar, image, sound source and panel of a behaviour a placeholder
	/// object; panels start hidden, except the race camera.
	/// </summary>
	static T Wire<T> (T behaviour) where T : MonoBehaviour {
		foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (field.FieldType == typeof (GameObject)) {
				GameObject panel = new GameObject (field.Name);
				panel.SetActive (field.Name == "RccCamera");
				field.SetValue (behaviour, panel);
			} else if (field.FieldType.IsSubclassOf (typeof (Component))) {
				field.SetValue (behaviour, new GameObject (field.Name).AddComponent (field.FieldType));
			}
		}
		return behaviour;
	}

	public static void Main () {
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			string[] words = line.Trim ().Split (' ', 2);
			bool known;
			try {
				known = Act (words [0], words.Length > 1 ? words [1] : string.Empty);
			} catch (FormatException) {
				known = false;
			}
			if (known) {
				Show ();
			} else {
				Console.WriteLine ("  no such action here: " + line);
			}
		}
	}

	/// <summary>
	/// Carries out one player action, then runs a frame.
	/// </summary>
	public static bool Act (string action, string argument) {
		switch (action) {
		case "race":
			int level = int.Parse (argument);
			if (level < 0 || level > 5) {
				return false;
			}
			LoadRace (level);
			break;
		case "showroom":
			LoadShowroom ();
			break;
		case "wait":
			Engine.Wait (float.Parse (argument, CultureInfo.InvariantCulture));
			return true;
		case "drift" when argument == "on" || argument == "off":
			RCC_CarControllerV3.NowShowDriftingText = argument == "on";
			break;
		case "crash" when Lap != null:
			Car.SendMessage ("OnCollisionEnter", new Collision ());
			break;
		case "pass" when Lap != null:
			GameObject trigger = argument == "sub1" ? Sub1 : argument == "sub2" ? Sub2 : argument == "line" ? Line : null;
			if (trigger == null) {
				return false;
			}
			trigger.SendMessage ("OnTriggerEnter", Car.GetComponent<Collider> ());
			break;
		case "escape" when Lap != null:
			Input.heldKeys.Add (KeyCode.Escape);
			Engine.Frame ();
			Input.heldKeys.Remove (KeyCode.Escape);
			return true;
		case "next" when Showroom != null:
			Showroom.NextVehicle ();
			break;
		case "previous" when Showroom != null:
			Showroom.PreviousVehicle ();
			break;
		case "buy" when Showroom != null && Showroom.BuyButton.activeSelf:
			Showroom.BuyVehicle ();
			break;
		case "select" when Showroom != null && Showroom.SelectBtnPanel.activeSelf:
			Showroom.SelectVehicle ();
			break;
		case "rate" when Showroom != null:
			Showroom.RateUs (argument);
			break;
		default:
			return false;
		}
		Engine.Frame ();
		return true;
	}

	/// <summary>
	/// Prints the scene's texts and which of its panels and cars are active.
	/// </summary>
	static void Show () {
		MonoBehaviour scene = (MonoBehaviour)Lap ?? Showroom;
		if (scene == null) {
			return;
		}
		string active = string.Empty;
		foreach (FieldInfo field in scene.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue (scene);
			foreach (object item in value as object[] ?? new[] { value }) {
				Text text = item as Text;
				if (text != null && text.text != string.Empty) {
					Console.WriteLine ("  " + field.Name + ": " + text.text + (text.color.Equals (Color.red) ? " (red)" : text.color.Equals (Color.green) ? " (green)" : string.Empty));
				}
				GameObject panel = item as GameObject;
				if (panel != null && panel.activeSelf) {
					active += " " + panel.name;
				}
			}
		}
		Console.WriteLine ("  active:" + active);
	}
}
