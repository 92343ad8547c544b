// Stand-in of the Unity engine's Mathf, Random, Screen and QualitySettings for running the game's scripts outside Unity.
using System;

namespace UnityEngine {
	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		// a + (b - a) * t with t clamped to 0..1.
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		// min inclusive, max exclusive; min when the range is empty.
		public static int Range(int min, int max) {
			return max > min ? generator.Next(min, max) : min;
		}

		// min and max both inclusive.
		public static float Range(float min, float max) {
			float t = (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1));
			return min + (max - min) * t;
		}
	}

	// The screen of a 1080 x 1920 portrait phone.
	public static class Screen {
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class QualitySettings {
		public static int vSyncCount { get; set; } = 1;
	}
}
