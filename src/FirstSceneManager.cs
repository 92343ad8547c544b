/*
 * Picks the startup scene: the first launch of each bundle version loads push, every later one
 * loads default.
 */
using UnityEngine;

public class FirstSceneManager : MonoBehaviour {

	private const string INIT_BOOT_SAVE_KEY = "INIT_BOOT_SAVE_KEY";

	void Start () {
		// With version 1.0 the key is INIT_BOOT_SAVE_KEY1.0; the flag is written before the scene
		// loads.
		var saveKey = INIT_BOOT_SAVE_KEY + Define.BUNDLE_VERSION;
		if (SaveWrapper.GetInt(saveKey, 0) == 0) {
			SaveWrapper.SetInt(saveKey, 1, false);
			Application.LoadLevel("push");
		} else {
			Application.LoadLevel("default");
		}
	}
}
