using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// The dialog's view, built in code where Unity would load Prefab/DefaultDialog.
/// </summary>
public static partial class Views {
	private static GameObject dialogButtonPrefab;

	public static void RegisterDialogViews () {
		Engine.RegisterPrefab ("Prefab/DefaultDialog", DefaultDialogView);
	}

	private static GameObject DefaultDialogView () {
		var root = new GameObject ("DefaultDialog");
		root.AddComponent<Canvas> ();
		var dialog = root.AddComponent<DefaultDialog> ();

		dialog.titleBaseImageObj = SceneObject (root, "TitleBase");
		dialog.titleBaseImageObj.AddComponent<Image> ();
		dialog.titleText = SceneText (root, "TitleText", null, null);
		dialog.bodyText = SceneText (root, "BodyText", null, null);

		dialog.buttonParentObj = SceneObject (root, "Buttons");
		dialog.buttonPrefab = DialogButtonPrefab ();

		dialog.utScale = PopTween (root);
		return root;
	}

	/// <summary>
	/// The scale tween a dialog opens with (and closes with, played in reverse).
	/// </summary>
	private static uTweenScale PopTween (GameObject root) {
		var tween = root.AddComponent<uTweenScale> ();
		tween.from = new Vector3 (0.8f, 0.8f, 1f);
		tween.to = Vector3.one;
		tween.duration = 0.2f;
		return tween;
	}

	/// <summary>
	/// A button with a child Text; DefaultDialog sets the label and the name.
	/// </summary>
	private static GameObject DialogButtonPrefab () {
		if (dialogButtonPrefab == null) {
			dialogButtonPrefab = Engine.Prefab (() => {
				var button = new GameObject ("Button");
				button.AddComponent<Image> ();
				button.AddComponent<Button> ();
				SceneText (button, "Text", null, null);
				return button;
			});
		}
		return dialogButtonPrefab;
	}
}
