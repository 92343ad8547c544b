// Stand-in of uTools' uTweenAlpha (tweens the alpha of the object's UI Graphic) for running the game's scripts outside Unity.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class uTweenAlpha : uTweener {
		public float from = 0f;
		public float to = 1f;

		protected override void Sample(float t) {
			Graphic graphic = GetComponent<Graphic>();
			if (graphic != null) {
				Color color = graphic.color;
				color.a = from + (to - from) * t;
				graphic.color = color;
			}
		}
	}
}
