// Stand-in of DOTween (DG.Tweening: Transform.DOScale and SetEase) for running the game's scripts outside Unity.
using UnityEngine;

namespace DG.Tweening {
	public enum Ease {
		OutBack
	}

	// One running tween; a hidden TweenRunner on the target moves it each frame.
	public class Tweener {
		internal Transform target;
		internal Vector3 from;
		internal Vector3 to;
		internal float duration;
		internal float elapsed;

		// OutBack, the only ease the game sets, is the one that Step applies.
		public Tweener SetEase(Ease ease) {
			return this;
		}

		// Returns true when the tween has reached its end.
		internal bool Step(float deltaTime) {
			elapsed += deltaTime;
			float t = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
			const float overshoot = 1.70158f;
			float u = t - 1f;
			float eased = u * u * ((overshoot + 1f) * u + overshoot) + 1f;
			target.localScale = from + (to - from) * eased;
			return t >= 1f;
		}
	}

	public class TweenRunner : MonoBehaviour {
		internal Tweener tweener;

		void Update() {
			if (tweener.Step(Time.deltaTime)) {
				Destroy(this);
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			var tweener = new Tweener();
			tweener.target = target;
			tweener.from = target.localScale;
			tweener.to = new Vector3(endValue, endValue, endValue);
			tweener.duration = duration;
			target.gameObject.AddComponent<TweenRunner>().tweener = tweener;
			return tweener;
		}
	}
}
