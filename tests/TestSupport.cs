using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with a fresh save folder, against the game server stand-in
/// (started once, reached through the proxy as the README says), and taps buttons as the host does.
/// </summary>
public static class TestGame
{
	public static readonly string NoticesPath = Path.Combine(Path.GetTempPath(), "game-tests-notices-" + Environment.ProcessId + ".json");

	static TestGame()
	{
		// The game picks its first language from the system's: these tests read the English texts.
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		File.WriteAllText(NoticesPath, "[]");
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		new Thread(() => Program.Main(new[] { NoticesPath, port.ToString() })) { IsBackground = true }.Start();
		Thread.Sleep(200);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	/// <summary>A fresh engine, a fresh save folder and no notices.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		SaveWrapper.DeleteAll();
		File.WriteAllText(NoticesPath, "[]");
		Define.DEBUG_MODE = false;
	}

	/// <summary>Loads the scene through the game's start and lets it settle.</summary>
	public static void Start(string sceneName = "first", bool fresh = true)
	{
		if (fresh) {
			Fresh();
		} else {
			Engine.Reset();
		}
		GameStart.Run(sceneName);
		Engine.Run(2f);
	}

	/// <summary>First boot: starts, chooses the first eel and closes both tutorial dialogs.</summary>
	public static void StartWithEel()
	{
		Start();
		Tap("anago_chin");
		Tap("OK");
		Tap("OK");
	}

	/// <summary>The topmost active, interactable button named or labelled so, else an OnGUI button; then 1 s of game time.</summary>
	public static void Tap(string name)
	{
		var button = UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().LastOrDefault(b =>
			b.interactable && (b.name == name || b.GetComponentInChildren<Text>()?.text == name));
		if (button != null) {
			button.onClick.Invoke();
		} else {
			Assert.Contains("Button: " + name, Engine.GuiLines);
			Engine.TapGui(name);
		}
		Engine.Run(1f);
	}

	/// <summary>Every active text on the screen.</summary>
	public static string[] Texts()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Select(t => t.text).ToArray();
	}

	public static bool Shows(string text)
	{
		return Texts().Contains(text);
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
