// Stand-in of uTools' uTweenAlpha (tweens the alpha of the object's UI Graphic) for running the game's scripts outside Unity.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class uTweenAlpha : uTweener {
		public float from = 0f;
		public float to = 1f;
		// The current alpha, kept also when the object has no Graphic to tint.
		public float value = 1f;

		protected override void Sample(float t) {
			value = from + (to - from) * t;
			Graphic graphic = GetComponent<Graphic>();
			if (graphic != null) {
				Color color = graphic.color;
				color.a = value;
				graphic.color = color;
			}
		}
	}
}
