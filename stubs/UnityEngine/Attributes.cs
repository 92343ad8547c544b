// Stand-in of the Unity engine's inspector and editor attributes for running the game's scripts outside Unity.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute {
	}

	// The inspector shows the field as a slider from min to max.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max) {
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
