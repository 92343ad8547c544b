// Stand-in of the Unity engine's Debug log (to standard error) for running the game's scripts outside Unity.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
