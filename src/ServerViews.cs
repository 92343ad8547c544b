using System;
using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// The views of the server notice and the data transfer, built in code where Unity would load prefabs.
/// </summary>
public static partial class Views {
	private static GameObject dataTransferCodeInputPanelPrefab;

	public static void RegisterServerViews() {
		Engine.RegisterPrefab("Prefab/ServerNoticeDialog", ServerNoticeDialogView);
	}

	private static GameObject ServerNoticeDialogView() {
		var root = new GameObject("ServerNoticeDialog");
		root.AddComponent<Canvas>();
		var dialog = root.AddComponent<ServerNoticeDialog>();
		var rawImageObj = new GameObject("RawImage");
		rawImageObj.transform.SetParent(root.transform, false);
		dialog.rawImage = rawImageObj.AddComponent<RawImage>();
		dialog.bodyTextWithImage = ServerText(root, "BodyTextWithImage");
		dialog.bodyTextOnly = ServerText(root, "BodyTextOnly");
		ServerButton(root, "ok", "BUTTON_OK", () => dialog.OnButtonClick("ok"));
		ServerButton(root, "close", null, () => dialog.OnButtonClick("close")).text = "×";
		dialog.utScale = PopTween(root);
		return root;
	}

	public static GameObject DataTransferCodeInputPanelPrefab() {
		if (dataTransferCodeInputPanelPrefab == null) {
			dataTransferCodeInputPanelPrefab = Engine.Prefab(() => {
				var root = new GameObject("DataTransferCodeInputPanel");
				root.AddComponent<Image>();
				var panel = root.AddComponent<DataTransferCodeInputPanel>();
				ServerText(root, "TitleText").gameObject.AddComponent<TextStringReplacer>().stringKey = "UI_DATA_INPUT_TITLE";
				var inputObj = new GameObject("InputField");
				inputObj.transform.SetParent(root.transform, false);
				panel.inputField = inputObj.AddComponent<InputField>();
				panel.inputField.onValueChanged.AddListener(value => panel.OnTextChange());
				ServerButton(root, "ok", "BUTTON_OK", () => panel.OnButtonClick("ok"));
				ServerButton(root, "cancel", "BUTTON_CANCEL", () => panel.OnButtonClick("cancel"));
				return root;
			});
		}
		return dataTransferCodeInputPanelPrefab;
	}

	private static Text ServerText(GameObject parent, string name) {
		var textObj = new GameObject(name);
		textObj.transform.SetParent(parent.transform, false);
		return textObj.AddComponent<Text>();
	}

	/// <summary>
	/// A button named as the code expects, with a child Text as its label (from the string master when a key is given).
	/// </summary>
	private static Text ServerButton(GameObject parent, string name, string labelKey, Action onClick) {
		var buttonObj = new GameObject(name);
		buttonObj.transform.SetParent(parent.transform, false);
		buttonObj.AddComponent<Image>();
		buttonObj.AddComponent<Button>().onClick.AddListener(() => onClick());
		var label = ServerText(buttonObj, "Text");
		if (labelKey != null) {
			label.gameObject.AddComponent<TextStringReplacer>().stringKey = labelKey;
		}
		return label;
	}
}
