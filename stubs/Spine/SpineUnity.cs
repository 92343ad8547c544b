// Stand-in of the Spine Unity components (Spine.Unity: SkeletonAnimation, SkeletonGraphic, [SpineAnimation]):
// plain renderer stand-ins that draw nothing and keep the skeleton's skin and its animation tracks.
using System;
using UnityEngine;

namespace Spine.Unity {
	// What SkeletonAnimation and SkeletonGraphic share here: the skeleton and its animation state.
	public abstract class SkeletonComponent : MonoBehaviour {
		public Skeleton Skeleton { get; } = new Skeleton();
		public AnimationState AnimationState { get; } = new AnimationState();
	}

	public class SkeletonAnimation : SkeletonComponent {
	}

	public class SkeletonGraphic : SkeletonComponent {
	}

	// Marks a field as naming an animation (an inspector picker in Unity).
	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAnimation : Attribute {
		public string startsWith;
		public string dataField;

		public SpineAnimation(string startsWith = "", string dataField = "") {
			this.startsWith = startsWith;
			this.dataField = dataField;
		}
	}
}
