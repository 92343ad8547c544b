// Stand-in of the Unity engine's Transform and RectTransform for running the game's scripts outside Unity.
using System.Collections.Generic;

namespace UnityEngine {
	// Plain positions: the world position is the parent's plus the local one (no rotation or scale of children).
	public class Transform : Component {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent, bool worldPositionStays) {
			var world = position;
			parentTransform?.children.Remove(this);
			parentTransform = parent;
			parentTransform?.children.Add(this);
			if (worldPositionStays) {
				position = world;
			}
			Engine.Wake(gameObject);
		}

		internal void TakePlaceOf(Transform old) {
			localPosition = old.localPosition;
			localScale = old.localScale;
			rotation = old.rotation;
			parentTransform = old.parentTransform;
			if (parentTransform != null) {
				parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			}
			children.AddRange(old.children);
			children.ForEach(child => child.parentTransform = this);
			old.destroyed = true;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }
	}
}
