/*
 * Collects a data transfer code on a one-line input, hands it to DataTransferManager on OK and
 * destroys the panel on either button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DataTransferCodeInputPanel : MonoBehaviour {

	public InputField inputField;

	public void OnTextChange() {
		// Any CR or LF is removed, then the field is switched off and on again one frame apart,
		// which drops its focus.
		if(inputField.text.Contains("\r") || inputField.text.Contains("\n")) {
			inputField.text = inputField.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
			StartCoroutine(DeselectInputField());
		}
	}
	private IEnumerator DeselectInputField() {
		yield return null;
		inputField.gameObject.SetActive(false);
		yield return null;
		inputField.gameObject.SetActive(true);
	}

	public void OnButtonClick(string buttonName) {
		switch(buttonName) {
			case "ok":
			FindObjectOfType<DataTransferManager>().GetData(inputField.text);
			Destroy(gameObject);
			break;

			case "cancel":
			Destroy(gameObject);
			break;
		}
	}
}
