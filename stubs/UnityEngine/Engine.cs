// Stand-in of the Unity engine's player loop (frames, scenes, prefabs, device output) for running the game's scripts outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<MonoBehaviour> pendingAwakes = new List<MonoBehaviour>();
		static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
		static int buildDepth, templateDepth;
		static bool inFrame, loading;
		static string pendingScene, tappedGui;

		// Objects in the scene (templates left out), in creation order.
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

		public static string CurrentScene { get; private set; }
		public static List<string> DeviceLines { get; } = new List<string>();
		public static List<string> GuiLines { get; } = new List<string>();
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterPrefab(string resourcesPath, Func<GameObject> build) {
			prefabBuilders[resourcesPath] = build;
			prefabs.Remove(resourcesPath);
		}

		// A template: out of the scene and never awoken; Object.Instantiate runs its builder again.
		public static GameObject Prefab(Func<GameObject> build) {
			templateDepth++;
			try {
				var template = build();
				template.builder = build;
				return template;
			} finally {
				templateDepth--;
			}
		}

		// Awake waits until the outermost build is over, then runs for every component added in it, in order,
		// whose object is active in the hierarchy.
		internal static GameObject Build(Func<GameObject> build, string name) {
			GameObject root;
			buildDepth++;
			try {
				root = build();
			} finally {
				buildDepth--;
			}
			if (root != null) {
				root.builder = build;
				root.name = name ?? root.name;
			}
			if (buildDepth == 0) {
				var awakes = pendingAwakes.ToArray();
				pendingAwakes.Clear();
				foreach (var behaviour in awakes) {
					if (behaviour.Live && !behaviour.awoken) {
						Awake(behaviour);
					}
				}
			}
			return root;
		}

		/// <summary>
		/// Only Start, Update and OnGUI are sent here, unlike Unity, which also calls FixedUpdate
		/// and LateUpdate in its loop.
		/// </summary>
		public static void Frame() {
			inFrame = true;
			Time.frames++;
			foreach (var behaviour in Behaviours()) {
				if (behaviour.awoken && !behaviour.started && behaviour.enabled && behaviour.Live) {
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			SendToStarted("Update");
			StepCoroutines(false);
			GuiLines.Clear();
			SendToStarted("OnGUI");
			StepCoroutines(true);
			foreach (var d in destroys.ToArray()) {
				if (Time.Reached(d.time)) {
					destroys.Remove(d);
					DestroyNow(d.target);
				}
			}
			inFrame = false;
			LoadPendingScene();
		}

		public static void Run(float seconds) {
			var end = Time.now + seconds;
			while (!Time.Reached(end)) {
				Frame();
			}
		}

		public static void RunFrames(int count) {
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		public static void Reset() {
			foreach (var gameObject in Objects.ToArray()) {
				DestroyNow(gameObject);
			}
			Coroutines.Clear();
			destroys.Clear();
			pendingAwakes.Clear();
			DeviceLines.Clear();
			GuiLines.Clear();
			tappedGui = pendingScene = CurrentScene = null;
			QuitRequested = inFrame = loading = false;
			buildDepth = templateDepth = Time.frames = 0;
		}

		public static void Device(string line) {
			Console.Out.WriteLine(line);
			DeviceLines.Add(line);
		}

		public static void TapGui(string label) { tappedGui = label; }

		// Sends OnApplicationPause(paused) to every active behaviour, as a phone does when the app goes to the background and back.
		public static void Pause(bool paused) {
			foreach (var behaviour in Behaviours()) {
				if (behaviour.Live) {
					behaviour.Send("OnApplicationPause", paused);
				}
			}
		}

		internal static bool GuiTapped(string label) {
			if (tappedGui != label) {
				return false;
			}
			tappedGui = null;
			return true;
		}

		internal static void Created(GameObject gameObject) {
			if (templateDepth > 0) {
				gameObject.template = true;
			} else {
				Objects.Add(gameObject);
			}
		}

		internal static void Added(MonoBehaviour behaviour) {
			if (behaviour.gameObject.template) {
				return;
			}
			if (buildDepth > 0) {
				pendingAwakes.Add(behaviour);
			} else if (behaviour.gameObject.activeInHierarchy) {
				Awake(behaviour);
			}
		}

		// Awakes what an activation (SetActive, SetParent) made active for the first time.
		internal static void Wake(GameObject gameObject) {
			if (gameObject.template || buildDepth > 0 || !gameObject.activeInHierarchy) {
				return;
			}
			foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>()) {
				if (behaviour && !behaviour.awoken) {
					Awake(behaviour);
				}
			}
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				Wake(gameObject.transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Only Awake is sent; Unity follows it with OnEnable on an enabled behaviour, which this
		/// stub never sends.
		/// </summary>
		static void Awake(MonoBehaviour behaviour) {
			behaviour.awoken = true;
			behaviour.Send("Awake");
		}

		static void SendToStarted(string message) {
			foreach (var behaviour in Behaviours()) {
				if (behaviour.started && behaviour.enabled && behaviour.Live) {
					behaviour.Send(message);
				}
			}
		}

		static MonoBehaviour[] Behaviours() {
			return Objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.Live) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(owner, routine);
			Coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) {
			foreach (var coroutine in Coroutines.Where(c => c.owner == owner && c.routine == routine).ToArray()) {
				coroutine.Finish();
			}
		}

		// Coroutines end with their object's destruction or deactivation.
		internal static void DropStoppedCoroutines() {
			foreach (var coroutine in Coroutines.Where(c => !c.Alive).ToArray()) {
				coroutine.Finish();
			}
		}

		// One pass over the coroutines: those that wait for the end of the frame, or all the others.
		static void StepCoroutines(bool endOfFrame) {
			DropStoppedCoroutines();
			foreach (var coroutine in Coroutines.ToArray()) {
				if (coroutine.Alive && (endOfFrame ? coroutine.endOfFrame : coroutine.Ready)) {
					coroutine.Step();
				}
			}
		}

		internal static void DestroyLater(Object target, float seconds) {
			if ((object)target != null) {
				destroys.Add((target, Time.now + seconds));
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy reaches the behaviours here, unlike Unity, which calls
		/// OnDestroy on the behaviours it destroys.
		/// </summary>
		internal static void DestroyNow(Object target) {
			if (!target) {
				return;
			}
			if (target is GameObject gameObject) {
				while (gameObject.transform.childCount > 0) {
					DestroyNow(gameObject.transform.GetChild(0).gameObject);
				}
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
				gameObject.transform.SetParent(null, false);
				Objects.Remove(gameObject);
			} else if (target is Transform) {
				Debug.LogError("Destroying the transform component of '" + target.name + "' is not permitted.");
			} else if (target is Component component) {
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			} else {
				target.destroyed = true;
			}
		}

		internal static GameObject LoadPrefab(string path) {
			if (!prefabs.TryGetValue(path, out var template) && prefabBuilders.TryGetValue(path, out var build)) {
				template = prefabs[path] = Prefab(build);
			}
			return template;
		}

		// Application.LoadLevel: at once between frames, else at the end of the current frame or load.
		internal static void LoadLevel(string name) {
			pendingScene = name;
			if (!inFrame && !loading) {
				LoadPendingScene();
			}
		}

		static void LoadPendingScene() {
			while (pendingScene != null) {
				var name = pendingScene;
				pendingScene = null;
				if (!scenes.TryGetValue(name, out var build)) {
					Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
					continue;
				}
				loading = true;
				try {
					foreach (var gameObject in Objects.ToArray()) {
						if (gameObject.transform.parent == null && !gameObject.kept) {
							DestroyNow(gameObject);
						}
					}
					CurrentScene = name;
					Build(() => { build(); return null; }, null);
				} finally {
					loading = false;
				}
			}
		}
	}
}
