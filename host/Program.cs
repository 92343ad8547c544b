using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example that does the engine's part: starts the game, runs its frames, does what is typed and prints the screen.
/// dotnet run --project host -- [--save DIR] [--debug] [--scene NAME], then one command a line:
/// tap NAME | type TEXT | wait SECONDS | pause | resume | quit.
/// Device lines (URLs, shares, sounds, notifications) are written by the engine as they happen.
/// </summary>
static class Program {
	/// Game time run after each command, for what it started.
	const float SETTLE_SECONDS = 2f;

	static string shownScene;

	static void Main (string[] args) {
		string saveDir = Path.Combine (Directory.GetCurrentDirectory (), "save");
		string sceneName = "first";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--save" && i + 1 < args.Length) {
				saveDir = args[++i];
			} else if (args[i] == "--scene" && i + 1 < args.Length) {
				sceneName = args[++i];
			} else if (args[i] == "--debug") {
				Define.DEBUG_MODE = true;
			} else {
				Console.Error.WriteLine ("usage: host [--save DIR] [--debug] [--scene NAME]");
				return;
			}
		}
		Directory.CreateDirectory (saveDir);
		Application.persistentDataPath = Path.GetFullPath (saveDir);

		Console.WriteLine ("> start");
		GameStart.Run (sceneName);
		Run (SETTLE_SECONDS);
		PrintScreen ();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line == string.Empty) {
				continue;
			}
			Console.WriteLine ("> " + line);
			if (line == "quit") {
				break;
			}
			Do (line);
			PrintScreen ();
		}
	}

	/// <summary>
	/// Does one command and runs the frames after it.
	/// </summary>
	static void Do (string line) {
		int space = line.IndexOf (' ');
		string command = space < 0 ? line : line.Substring (0, space);
		string argument = space < 0 ? string.Empty : line.Substring (space + 1);
		float seconds = SETTLE_SECONDS;
		switch (command) {
		case "tap":
			Tap (argument);
			break;
		case "type":
			var inputField = (InputField)UnityEngine.Object.FindObjectsOfType (typeof(InputField)).LastOrDefault ();
			if (inputField == null) {
				Console.WriteLine ("no input field");
			} else {
				inputField.text = argument;
			}
			break;
		case "wait":
			if (!float.TryParse (argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
				Console.WriteLine ("wait SECONDS");
				seconds = 0f;
			}
			break;
		case "pause":
		case "resume":
			Engine.Pause (command == "pause");
			break;
		default:
			Console.WriteLine ("commands: tap NAME, type TEXT, wait SECONDS, pause, resume, quit");
			return;
		}
		Run (seconds);
	}

	/// <summary>
	/// The topmost (last made) active, interactable button named so or labelled so; else an OnGUI button.
	/// </summary>
	static void Tap (string name) {
		var button = UnityEngine.Object.FindObjectsOfType (typeof(Button)).Cast<Button> ().LastOrDefault (b =>
			b.interactable && (b.name == name || b.GetComponentInChildren<Text> ()?.text == name));
		if (button != null) {
			button.onClick.Invoke ();
		} else if (Engine.GuiLines.Contains ("Button: " + name)) {
			Engine.TapGui (name);
		} else {
			Console.WriteLine ("no button: " + name);
		}
	}

	/// <summary>
	/// Frames for that much game time, or until the game quits; says when the scene changes.
	/// </summary>
	static void Run (float seconds) {
		int frames = (int)Math.Round (seconds / Time.deltaTime);
		for (int i = 0; i <= frames && !Engine.QuitRequested; i++) {
			if (Engine.CurrentScene != shownScene) {
				shownScene = Engine.CurrentScene;
				Console.WriteLine ("scene: " + shownScene);
			}
			if (i < frames) {
				Engine.Frame ();
			}
		}
	}

	/// <summary>
	/// The texts, the OnGUI lines, what each Spine skeleton plays and the music, indented.
	/// </summary>
	static void PrintScreen () {
		foreach (Text text in UnityEngine.Object.FindObjectsOfType (typeof(Text))) {
			if (text.text != string.Empty) {
				Console.WriteLine ("  " + PathOf (text.transform) + ": " + text.text.Replace ("\n", "\\n"));
			}
		}
		foreach (string guiLine in Engine.GuiLines) {
			Console.WriteLine ("  " + guiLine);
		}
		foreach (SkeletonAnimation skeleton in UnityEngine.Object.FindObjectsOfType (typeof(SkeletonAnimation))) {
			var tracks = skeleton.AnimationState.Tracks.Where (t => t != null)
				.Select (t => "track " + t.TrackIndex + " " + t.Animation.Name + (t.Loop ? " (loop)" : string.Empty)
					+ (t.timeScale != 1f ? " x" + t.timeScale.ToString (System.Globalization.CultureInfo.InvariantCulture) : string.Empty));
			string skin = skeleton.Skeleton.Skin == null ? "default" : skeleton.Skeleton.Skin.Name;
			Console.WriteLine ("  " + PathOf (skeleton.transform) + ": skin " + skin + (tracks.Any () ? ", " : string.Empty) + string.Join (", ", tracks));
		}
		var music = AudioManager.Instance.CurrentAudioSource;
		if (music != null && music.isPlaying) {
			Console.WriteLine ("  music: " + music.clip.name);
		}
	}

	static string PathOf (Transform transform) {
		return transform.parent == null ? transform.name : PathOf (transform.parent) + "/" + transform.name;
	}
}
