// Stand-in of the Unity engine's GameObject for running the game's scripts outside Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool template, kept;
		internal Func<GameObject> builder;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Created(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sends no OnEnable or OnDisable, unlike Unity, which calls them on the behaviours as the
		/// object turns active or inactive.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			Engine.Wake(this);
			Engine.DropStoppedCoroutines();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// RequireComponent attributes are ignored here, unlike Unity, which also adds the
		/// components they name.
		/// </summary>
		public Component AddComponent(Type componentType) {
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObject = this;
			if (component is RectTransform rectTransform && !(transform is RectTransform)) {
				// A UI object's RectTransform takes the place of its Transform.
				rectTransform.TakePlaceOf(transform);
				components[0] = transform = rectTransform;
				return rectTransform;
			}
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				Engine.Added(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// Depth first over this object and its children, active objects only.
		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) {
				return default(T);
			}
			var found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++) {
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public static GameObject Find(string name) {
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}
}
