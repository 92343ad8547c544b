// Stand-in of the uTools tween library's base (uTweener and its enums) for running the game's scripts outside Unity.
using UnityEngine;

namespace uTools {
	public enum PlayDirection {
		Reverse = -1,
		Forward = 1
	}

	public enum LoopStyle {
		Once,
		PingPong
	}

	public enum EaseType {
		linear,
		easeInQuad,
		easeOutBounce
	}

	// Moves a factor from 0 to 1 (or back) over `duration` seconds of game time, after `delay`, and samples it.
	// It plays while enabled, from the frame it is added; a Once tween disables itself at its end.
	public abstract class uTweener : MonoBehaviour {
		public EaseType easeType = EaseType.linear;
		public LoopStyle loopStyle = LoopStyle.Once;
		public float delay = 0f;
		public float duration = 1f;

		float factor = 0f;
		float direction = 1f;
		float startTime = -1f;

		void Update() {
			if (startTime < 0f) {
				startTime = Time.time + delay;
			}
			if (Time.time < startTime) {
				return;
			}
			factor += duration > 0f ? direction * Time.deltaTime / duration : direction;
			if (loopStyle == LoopStyle.PingPong && (factor > 1f || factor < 0f)) {
				factor = factor > 1f ? 2f - factor : -factor;
				direction = -direction;
			} else if (loopStyle == LoopStyle.Once && (factor >= 1f || factor <= 0f)) {
				factor = factor > 0f ? 1f : 0f;
				enabled = false;
			}
			Sample(Ease(factor));
		}

		public void Play(PlayDirection playDirection = PlayDirection.Forward) {
			direction = (float)playDirection;
			enabled = true;
		}

		// Back to the start of the current direction, the delay waited again.
		public void Reset() {
			startTime = -1f;
			factor = direction < 0f ? 1f : 0f;
			Sample(Ease(factor));
		}

		float Ease(float t) {
			switch (easeType) {
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) {
					return 7.5625f * t * t;
				}
				if (t < 2f / 2.75f) {
					t -= 1.5f / 2.75f;
					return 7.5625f * t * t + 0.75f;
				}
				if (t < 2.5f / 2.75f) {
					t -= 2.25f / 2.75f;
					return 7.5625f * t * t + 0.9375f;
				}
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t;
			}
		}

		protected abstract void Sample(float t);
	}
}
