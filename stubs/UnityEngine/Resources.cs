// Stand-in of the Unity engine's Resources and its assets (prefabs from Engine.RegisterPrefab, files from the output's Resources folder) for running the game's scripts outside Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Resources {
		static readonly string[] textExtensions = { ".csv", ".txt", ".json" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// A prefab registered under the path, else an asset of the asked type from the file Resources/<path>.*
		// (a TextAsset from .csv, .txt or .json); null when there is none. Found assets are loaded once.
		public static Object Load(string path, Type systemTypeInstance) {
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) {
				var prefab = Engine.LoadPrefab(path);
				if (prefab != null || systemTypeInstance == typeof(GameObject)) {
					return prefab;
				}
			}
			var key = systemTypeInstance.Name + ":" + path;
			if (loaded.TryGetValue(key, out var asset)) {
				return asset;
			}
			var name = Path.GetFileName(path);
			var directory = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var isText = systemTypeInstance == typeof(TextAsset);
			var file = !Directory.Exists(directory) ? null : Directory.GetFiles(directory).OrderBy(f => f)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && (!isText || textExtensions.Contains(Path.GetExtension(f))));
			if (file == null) {
				return null;
			}
			asset = isText ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = name;
			return loaded[key] = asset;
		}
	}

	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Font : Object { }
}
