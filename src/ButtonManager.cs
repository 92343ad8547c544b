/*
 * Routes the named buttons of the main screen to the managers that act on them, and keeps the
 * menu's sound, music and language labels in step with their settings. OnButtonInput is the single
 * entry point: it drops every press unless the app state is NORMAL, sends the press to
 * GoogleAnalytics as /Button/ plus the name, then dispatches on the name. The labels are filled
 * once in Start and refreshed right after each sound or music change.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System.Linq;
using System.Collections.Generic;

public class ButtonManager : MonoBehaviour {

	public List<GameObject> dataTransferButtons = new List<GameObject>();
	public GameObject menuPanel;
	public uTools.uTweenAlpha menuPanelBgUT;
	public uTools.uTweenAlpha menuPanelButtonUT;
	public Text bgmConfigButtonText;
	public Text soundConfigButtonText;
	public GameObject quitButton;
	public GameObject menuLoadingTextObj;

	private Player player;
	private AppManager appManager;

	void Start() {
		appManager = FindObjectOfType<AppManager>();
		// Labels are filled from saved settings before the menu is first shown, and the panel
		// starts hidden so the first "menu" press opens it.
		UpdateBgmConfigButtonText();
		UpdateSoundConfigButtonText();
		UpdateLangConfigButtonText();

		menuPanel.SetActive(false);
	}

	public void OnButtonInput(string buttonName) {

		if (appManager.state != AppManager.STATE.NORMAL) {
			return;
		}

		// Food presses are the only ones left out of analytics.
		if(buttonName != "food") {
			GoogleAnalytics.Send("/Button/" + buttonName);
		}

		switch (buttonName) {
		case "water":
			WaterManager.Instance.ChangeWater();
			break;
		case "picture":
			// Leaving NORMAL here makes OnButtonInput ignore every later press until other code
			// sets the state back.
			appManager.state = AppManager.STATE.PICTURE;
			break;
		case "food":
			FindObjectOfType<FoodManager>().PostFood();
			break;
		case "shop":
			FindObjectOfType<ShopManager>().ShowMenuPanel();
			break;
		case "option":
			break;
		case "name":
			PlayerManager.Instance.ShowNameCanvas();
			break;

		case "menu":
			menuPanel.SetActive(true);
			menuLoadingTextObj.SetActive(false);
			break;

		case "menu_close":
			menuPanel.SetActive(false);
			break;
		
		case "data_transfer_add":
			FindObjectOfType<DataTransferManager>().AddData();
			break;

		case "data_transfer_get":
			// Unlike menu_close, this fades the menu out before hiding it, while the code input
			// panel opens at once.
			CloseMenuPanel();
			FindObjectOfType<DataTransferManager>().StartGetData();
			break;

		case "other_apps":
			Application.OpenURL(Define.OTHER_APPS_URL);
			break;
		
		case "sound":
			FindObjectOfType<ConfigManager>().ToggleConfigFlag(ConfigManager.TYPE.SOUND);
			// The label is refreshed after the toggle so it reads the new flag.
			UpdateSoundConfigButtonText();
			break;
		
		case "bgm":
			// The next track is chosen and played before the label reads its name.
			FindObjectOfType<BgmManager>().ProgressCurrentBgmId();
			FindObjectOfType<BgmManager>().PlayCurrentBgm();
			UpdateBgmConfigButtonText();
			break;


		case "review":
			Application.OpenURL(Define.AN_STORE_URL);
			break;

		case "quit":
			// The app quits only if the player confirms; a declined dialog does nothing.
			Dialog.ShowSelectDialog(StringMasterManager.Instance.Get("DIALOG_QUT_APP"), (result) => {
				if(result) {
					appManager.QuitApp();
				}
			});
			break;
		}
	}

	/// <summary>
	/// Not gated on the app state, unlike OnButtonInput.
	/// </summary>
	public void OnUserScreenTap() {
		AppManager.Instance.ToggleWatchMode();
	}

	private void CloseMenuPanel() {
		menuPanelButtonUT.Play(uTools.PlayDirection.Reverse);
		menuPanelBgUT.Play(uTools.PlayDirection.Reverse);

		// The panel is switched off only after the background fade's duration, so both reverse
		// tweens can play out on screen.
		InstantTimer.Instance.Wait(menuPanelBgUT.duration, () => {
			menuPanel.SetActive(false);
		});
	}

	public void UpdateBgmConfigButtonText() {
		var text = StringMasterManager.Instance.Get("BUTTON_BGM", FindObjectOfType<BgmManager>().GetCurrentBgmName());
		bgmConfigButtonText.text = text;
	}

	public void UpdateSoundConfigButtonText() {
		// A set sound flag means muted.
		var key = FindObjectOfType<ConfigManager>().GetConfigFlag(ConfigManager.TYPE.SOUND) ? "BUTTON_SOUND_OFF" : "BUTTON_SOUND_ON";
		soundConfigButtonText.text = StringMasterManager.Instance.Get(key);
	}

	private void UpdateLangConfigButtonText() {
		FindObjectOfType<LangManager>().UpdateLangButton(StringMasterManager.Instance.GetCurrentLangName());
	}

}
