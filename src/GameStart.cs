using UnityEngine;

/// <summary>
/// The game's start, where Unity would read its build settings: registers the scenes and the views and loads the first scene.
/// </summary>
public static class GameStart {

	/// <summary>
	/// Loads "first" as the app does, or the scene named (the host's --scene, e.g. AnimationTest).
	/// </summary>
	public static void Run (string sceneName = "first") {
		Engine.RegisterScene ("first", Views.FirstScene);
		Engine.RegisterScene ("push", Views.PushScene);
		Engine.RegisterScene ("default", Views.DefaultScene);
		Engine.RegisterScene ("AnimationTest", Views.AnimationTestScene);
		Views.RegisterDialogViews ();
		Views.RegisterCareViews ();
		Views.RegisterShopViews ();
		Views.RegisterServerViews ();
		// The inspector's switch for AudioManager's debug panel.
		AudioManager.Instance.DebugMode = Define.DEBUG_MODE;
		Application.LoadLevel (sceneName);
	}
}
