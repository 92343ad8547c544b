// Stand-in of DOTween (DG.Tweening: Transform.DOScale and SetEase) for running the game's scripts outside Unity.
using UnityEngine;

namespace DG.Tweening {
	public enum Ease {
		OutQuad,
		OutBack
	}

	// One running tween; a hidden TweenRunner on the target moves it each frame.
	public class Tweener {
		internal Transform target;
		internal Vector3 from;
		internal Vector3 to;
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.OutQuad;

		public Tweener SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		// Returns true when the tween has reached its end.
		internal bool Step(float deltaTime) {
			elapsed += deltaTime;
			float t = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
			float eased;
			if (ease == Ease.OutBack) {
				const float overshoot = 1.70158f;
				float u = t - 1f;
				eased = u * u * ((overshoot + 1f) * u + overshoot) + 1f;
			} else {
				eased = t * (2f - t);
			}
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
