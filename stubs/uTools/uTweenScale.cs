// Stand-in of uTools' uTweenScale (tweens transform.localScale) for running the game's scripts outside Unity.
using UnityEngine;

namespace uTools {
	public class uTweenScale : uTweener {
		public Vector3 from = new Vector3(1f, 1f, 1f);
		public Vector3 to = new Vector3(1f, 1f, 1f);

		protected override void Sample(float t) {
			transform.localScale = from + (to - from) * t;
		}
	}
}
