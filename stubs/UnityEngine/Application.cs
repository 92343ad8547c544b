// Stand-in of the Unity engine's Application (an Android phone) for running the game's scripts outside Unity.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage {
		English = 10,
		Japanese = 22
	}

	public static class Application {
		public static string identifier { get { return "jp.co.garverel.chinanago"; } }
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier);
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;

		public static SystemLanguage systemLanguage {
			// Any language but Japanese gives English here, unlike Unity, which reports the device
			// language.
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static void OpenURL(string url) { Engine.Device("device: open url " + url); }

		public static void Quit() {
			Engine.QuitRequested = true;
			Engine.Device("device: quit");
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void CaptureScreenshot(string filename) {
			var path = Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(persistentDataPath);
			// A 1 x 1 black PNG: what a screenshot is without a screen.
			File.WriteAllBytes(path, new Texture2D(1, 1).EncodeToPNG());
			Engine.Device("device: screenshot " + path);
		}
	}
}
