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
		// FindObjectsOfType passes over hidden panels (the shop once shown), so the Canvas is walked too.
		RefreshTexts(GameObject.Find("Canvas").transform);
		// The texts that their managers fill from the master: the day, the food, the BGM and the sound buttons.
		FindObjectOfType<GrowManager>().updateDayText();
		FoodManager.Instance.updateFoodText();
		var buttonManager = FindObjectOfType<ButtonManager>();
		buttonManager.UpdateBgmConfigButtonText();
		buttonManager.UpdateSoundConfigButtonText();
		UpdateLangButton(nextLangName);
	}

	private void RefreshTexts(Transform parent) {
		if (!parent.gameObject.activeInHierarchy) {
			foreach (TextStringReplacer replacer in parent.GetComponents<TextStringReplacer>()) {
				replacer.Refresh();
			}
		}
		for (int i = 0; i < parent.childCount; i++) {
			RefreshTexts(parent.GetChild(i));
		}
	}
}
