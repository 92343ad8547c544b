// Stand-in of uTools' uTweenPosition (tweens transform.localPosition) for running the game's scripts outside Unity.
using UnityEngine;

namespace uTools {
	public class uTweenPosition : uTweener {
		public Vector3 from;
		public Vector3 to;

		// Starts (or restarts) the object's position tween from `from` to `to`.
		public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay) {
			uTweenPosition tween = go.GetComponent<uTweenPosition>();
			if (tween == null) {
				tween = go.AddComponent<uTweenPosition>();
			}
			tween.from = from;
			tween.to = to;
			tween.duration = duration;
			tween.delay = delay;
			tween.Play(PlayDirection.Forward);
			tween.Reset();
			return tween;
		}

		protected override void Sample(float t) {
			transform.localPosition = from + (to - from) * t;
		}
	}
}
