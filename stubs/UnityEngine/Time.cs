// Stand-in of the Unity engine's Time (a fixed step of 1/60 s a frame) for running the game's scripts outside Unity.
namespace UnityEngine {
	public static class Time {
		internal static int frames;
		internal static double now { get { return frames / 60.0; } }

		// Whether game time has come to the given time, within a float's rounding (0.1f is a little over 0.1).
		internal static bool Reached(double time) { return now + 1e-6 >= time; }

		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return (float)now; } }
	}
}
