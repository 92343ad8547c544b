using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メニューの言語ボタン。押すとマスタにある次の言語に切り替える。
/// </summary>
public class LangManager : MonoBehaviour {

	public Text langButtonText;

	/// <summary>
	/// Shows the language's name (LANG_NAME_JA, LANG_NAME_EN ...) on the button.
	/// </summary>
	public void UpdateLangButton(string langName) {
		string key = "LANG_NAME_" + langName.ToUpperInvariant();
		langButtonText.text = StringMasterManager.Instance.Get(key);
	}

	public void OnLangButtonClick() {
		var langNameList = StringMasterManager.Instance.GetLangNameList();
		int index = langNameList.IndexOf(StringMasterManager.Instance.GetCurrentLangName());
		string nextLangName = langNameList[(index + 1) % langNameList.Count];
		StringMasterManager.Instance.SetCurrentLangName(nextLangName);

		foreach (TextStringReplacer replacer in FindObjectsOfType<TextStringReplacer>()) {
			replacer.Refresh();
		}
		UpdateLangButton(nextLangName);
	}
}
