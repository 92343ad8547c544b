// Small working replacement of Easy Save 2 (ES2): one plain-text file a key under Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class ES2 {
	public static bool Exists(string path) {
		return File.Exists(FullPath(path));
	}

	// A list is written one value a line; any other value as its invariant text (dates round-trip with "o").
	public static void Save<T>(T value, string path) {
		string fullPath = FullPath(path);
		Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
		string text;
		if (value is IEnumerable && !(value is string)) {
			var lines = new List<string>();
			foreach (object item in (IEnumerable)value) {
				lines.Add(Escape(Format(item)));
			}
			text = string.Join("\n", lines);
		} else {
			text = Format(value);
		}
		File.WriteAllText(fullPath, text);
	}

	// Throws when the file is missing or does not parse as T.
	public static T Load<T>(string path) {
		return (T)Parse(File.ReadAllText(FullPath(path)), typeof(T));
	}

	public static List<T> LoadList<T>(string path) {
		var list = new List<T>();
		string text = File.ReadAllText(FullPath(path));
		if (text.Length == 0) {
			return list;
		}
		foreach (string line in text.Split('\n')) {
			list.Add((T)Parse(Unescape(line), typeof(T)));
		}
		return list;
	}

	public static void Delete(string path) {
		string fullPath = FullPath(path);
		if (File.Exists(fullPath)) {
			File.Delete(fullPath);
		}
	}

	// The names of the files in the folder, relative to it.
	public static string[] GetFiles(string folder) {
		string fullPath = FullPath(folder);
		if (!Directory.Exists(fullPath)) {
			return new string[0];
		}
		return Array.ConvertAll(Directory.GetFiles(fullPath), Path.GetFileName);
	}

	static string FullPath(string path) {
		return Path.Combine(Application.persistentDataPath, path);
	}

	static string Format(object value) {
		if (value is DateTime) {
			return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static object Parse(string text, Type type) {
		if (type == typeof(string)) {
			return text;
		}
		if (type == typeof(DateTime)) {
			return DateTime.ParseExact(text, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// A list value keeps its line breaks and backslashes as \n and \\.
	static string Escape(string text) {
		return text.Replace("\\", "\\\\").Replace("\n", "\\n");
	}

	static string Unescape(string text) {
		var builder = new StringBuilder();
		for (int i = 0; i < text.Length; i++) {
			if (text[i] == '\\' && i + 1 < text.Length) {
				i++;
				builder.Append(text[i] == 'n' ? '\n' : text[i]);
			} else {
				builder.Append(text[i]);
			}
		}
		return builder.ToString();
	}
}
