/*
 * Builds the server notice dialog and the data transfer code input panel from code. The notice
 * dialog is registered by its Resources path, so loading that path builds it. The input panel is
 * instead built once through Engine.Prefab and cached in a static field. Each button is named by
 * what it sends to OnButtonClick. That name is also what the host's tap command matches.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The views of the server notice and the data transfer, built in code where Unity would load prefabs.
/// </summary>
public static partial class Views {
	private static GameObject dataTransferCodeInputPanelPrefab;

	public static void RegisterServerViews () {
		Engine.RegisterPrefab ("Prefab/ServerNoticeDialog", ServerNoticeDialogView);
	}

	private static GameObject ServerNoticeDialogView () {
		var root = new GameObject ("ServerNoticeDialog");
		root.AddComponent<Canvas> ();
		var dialog = root.AddComponent<ServerNoticeDialog> ();
		// The notice has two body texts, one for use beside the raw image and one without it.
		dialog.rawImage = SceneObject (root, "RawImage").AddComponent<RawImage> ();
		dialog.bodyTextWithImage = SceneText (root, "BodyTextWithImage", null, null);
		dialog.bodyTextOnly = SceneText (root, "BodyTextOnly", null, null);
		// Both buttons report to the same OnButtonClick, told apart by the string passed.
		SceneButton (root, "ok", null, "BUTTON_OK").onClick.AddListener (() => dialog.OnButtonClick ("ok"));
		SceneButton (root, "close", "×", null).onClick.AddListener (() => dialog.OnButtonClick ("close"));
		// The same 0.8-to-1 scale pop over 0.2 seconds as the default dialog.
		dialog.utScale = PopTween (root);
		return root;
	}

	public static GameObject DataTransferCodeInputPanelPrefab () {
		// Built on the first call only; later calls return the cached prefab.
		if (dataTransferCodeInputPanelPrefab == null) {
			dataTransferCodeInputPanelPrefab = Engine.Prefab (() => {
				var root = new GameObject ("DataTransferCodeInputPanel");
				root.AddComponent<Image> ();
				var panel = root.AddComponent<DataTransferCodeInputPanel> ();
				SceneText (root, "TitleText", null, "UI_DATA_INPUT_TITLE");
				panel.inputField = SceneObject (root, "InputField").AddComponent<InputField> ();
				// Each change to the field's text, including one set by the host's type command on
				// the last InputField, calls OnTextChange.
				panel.inputField.onValueChanged.AddListener (value => panel.OnTextChange ());
				SceneButton (root, "ok", null, "BUTTON_OK").onClick.AddListener (() => panel.OnButtonClick ("ok"));
				SceneButton (root, "cancel", null, "BUTTON_CANCEL").onClick.AddListener (() => panel.OnButtonClick ("cancel"));
				return root;
			});
		}
		return dataTransferCodeInputPanelPrefab;
	}
}
