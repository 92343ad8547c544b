// Stand-in of the Unity engine's Object (fake null, destroy, instantiate, find) for running the game's scripts outside Unity.
using System;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			var gameObject = target as GameObject ?? (target as Component)?.gameObject;
			if (gameObject != null) {
				gameObject.kept = true;
			}
		}

		// Only objects made by a builder (Engine.Prefab, Engine.Build, Resources.Load of a prefab) can be copied:
		// the builder runs again and its fresh copy is activated.
		public static T Instantiate<T>(T original) where T : Object {
			var gameObject = original as GameObject ?? (original as Component)?.gameObject;
			if (gameObject == null || gameObject.builder == null) {
				throw new NotSupportedException("Instantiate copies only objects made by Engine.Prefab or Engine.Build: " + original?.name);
			}
			var copy = Engine.Build(gameObject.builder, gameObject.name + "(Clone)");
			return original is Component component ? (T)(Object)copy.GetComponent(component.GetType()) : (T)(Object)copy;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type) {
			return Engine.Objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.Cast<Object>().Prepend(o))
				.Where(type.IsInstanceOfType).ToArray();
		}
	}
}
