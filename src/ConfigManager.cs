/*
 * Stores on/off settings as saved integers (1 on, 0 or missing off) and applies each one to the
 * audio system at launch and after every toggle.
 */
using UnityEngine;
using System;

public class ConfigManager : MonoBehaviour {

	public enum TYPE {
		SOUND,
	}

	private const string CONFIG_SAVE_KEY = "CONFIG_SAVE_KEY";

	void Start() {
		foreach (var type in Enum.GetValues(typeof(TYPE))) {
			OnConfigFlagChange((TYPE)type);
		}
	}

	public bool GetConfigFlag(TYPE type) {
		return SaveWrapper.GetInt(GetConfigSaveKey(type), 0) == 1;
	}

	public void ToggleConfigFlag(TYPE type) {
		var flag = GetConfigFlag(type) ? 0 : 1;

		// The inverted value is written and saved at once, then applied, so the change survives a
		// restart.
		SaveWrapper.SetInt(GetConfigSaveKey(type), flag, false);
		SaveWrapper.Save();

		OnConfigFlagChange(type);
	}

	private string GetConfigSaveKey(TYPE type) {
		// Keys are the prefix plus the enum name, e.g. CONFIG_SAVE_KEYSOUND.
		return CONFIG_SAVE_KEY + type.ToString();
	}

	private void OnConfigFlagChange(TYPE type) {
		switch (type) {
		case TYPE.SOUND:
			if (GetConfigFlag(type)) {
				AudioManager.Instance.MuteMode = true;
				AudioManager.Instance.StopBgmImmediately();
			} else {
				// Unmuting only lifts mute mode; the music stopped on mute is not restarted here.
				AudioManager.Instance.MuteMode = false;
			}
			break;
		}
	}
}
