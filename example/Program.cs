using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: registers the scenes, loads Splash, runs frames and turns typed lines into a
/// player's taps, waits and the car's contacts.
/// </summary>
public static class Host {

	public static void start (string nextScene) {
		Application.identifier = "com.example.game";
		Engine.scenes ["Splash"] = () => Scenes.splash (nextScene);
		Engine.scenes ["MainMenu"] = Scenes.mainMenu;
		Engine.scenes ["Demo"] = Scenes.demo;
		SceneManager.LoadScene ("Splash");
	}

	/// <summary>
	/// `wait seconds`, `touch object` or `object method [number]`.
	/// </summary>
	public static void run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out float seconds)) {
			Engine.RunFrames (seconds);
			return;
		}
		GameObject target = words.Length > 1 ? GameObject.Find (words [words [0] == "touch" ? 1 : 0]) : null;
		if (target == null) {
			Console.WriteLine ("nothing visible to do that with: " + line);
			return;
		}
		if (words [0] == "touch") {
			touch (target);
		} else {
			target.SendMessage (words [1], words.Length > 2 ? double.Parse (words [2]) : null);
		}
		// A tap or a contact takes its frame, as on the device.
		Engine.Frame ();
	}

	/// <summary>
	/// The run's car meets the object: a trigger enters, anything else collides.
	/// </summary>
	static void touch (GameObject other) {
		if (!RCC.playerVehicle) {
			Console.WriteLine ("no car in play");
			return;
		}
		Collider collider = other.GetComponent<Collider> ();
		if (collider != null && collider.isTrigger) {
			RCC.playerVehicle.gameObject.SendMessage ("OnTriggerEnter", collider);
		} else {
			RCC.playerVehicle.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
		}
	}

	public static void printScreen () {
		Console.WriteLine ("-- screen --");
		foreach (GameObject root in Engine.roots) {
			print (root.transform, 0);
		}
	}

	static void print (Transform t, int depth) {
		GameObject go = t.gameObject;
		if (!go.activeSelf) {
			return;
		}
		string line = new string (' ', 2 * depth) + go.name;
		Text text = go.GetComponent<Text> ();
		Image image = go.GetComponent<Image> ();
		Scrollbar bar = go.GetComponent<Scrollbar> ();
		Button button = go.GetComponent<Button> ();
		if (text != null && text.enabled) {
			line += ": " + text.text;
		}
		if (image != null && image.enabled) {
			line += " [" + (image.overrideSprite ?? image.sprite) + "]";
		}
		if (bar != null) {
			line += " " + bar.value.ToString ("0.00");
		}
		if (((RectTransform)t).sizeDelta.x != 0) {
			line += " width " + ((RectTransform)t).sizeDelta.x;
		}
		if (button != null && !button.interactable) {
			line += " (off)";
		}
		Console.WriteLine (line);
		for (int i = 0; i < t.childCount; i++) {
			print (t.GetChild (i), depth + 1);
		}
	}
}

public static class Program {

	public static void Main (string[] args) {
		Application.quitting += () => Environment.Exit (0);
		Host.start (args.Length > 0 ? args [0] : "MainMenu");
		Host.printScreen ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			Console.WriteLine ("> " + line);
			Host.run (line);
			Host.printScreen ();
		}
	}
}
