// Stand-in of the Unity engine's Renderer, SpriteRenderer, MeshRenderer, ParticleSystem, Rigidbody2D, Camera and Canvas
// for running the game's scripts outside Unity.
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
	}

	public class MeshRenderer : Renderer {
	}

	// Plays from the moment it is made for `duration` seconds of game time, then is no longer alive.
	public class ParticleSystem : Component {
		public float duration = 5f;
		readonly float startTime = Time.time;

		public bool IsAlive() {
			return Time.time - startTime < duration;
		}
	}

	public class Rigidbody2D : Component {
	}

	public class Camera : Behaviour {
		// The first enabled camera on an active object.
		public static Camera main {
			get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(camera => ((Camera)camera).enabled); }
		}
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
		public int sortingOrder;
	}
}
