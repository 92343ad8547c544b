/*
 * Fills a Text component with a localized string looked up by key, with optional arguments, and
 * swaps its font for one loaded by language and font id.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextStringReplacer : MonoBehaviour {
	
	public string stringKey;
	
	public string[] replaceArgs;
	
	private Text txt;
	
	public int fontId = 1;
	
	void Start () {
		this.UpdateData ();
	}
	
	public void Refresh () {
		this.UpdateData ();
	}
	
	private void UpdateData () {
		if (txt == null) {
			txt = this.GetComponent<Text> ();
		}
		if (txt != null) {
			// An empty or null key leaves the text unchanged, but the font is still updated.
			if (stringKey != string.Empty && stringKey != null) {
				txt.text = StringMasterManager.Instance.Get (stringKey, replaceArgs);
			}
			string currentLangName = StringMasterManager.Instance.GetCurrentLangName ();
			// English uses the Japanese font folder.
			if (currentLangName == "en") {
				currentLangName = "ja";
			}
			Font font = Resources.Load <Font>("Font/" + currentLangName + "/" + fontId);
			if (font != null) {
				txt.font = font;
			}
		}
	}
}
