using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using uTools;

/// <summary>
/// The scenes, built in code where Unity would load its scene files: first, push, default and AnimationTest.
/// </summary>
public static partial class Views {

	public static void FirstScene () {
		new GameObject ("FirstSceneManager").AddComponent<FirstSceneManager> ();
	}

	public static void PushScene () {
		new GameObject ("PushSceneManager").AddComponent<PushSceneManager> ();
	}

	/// <summary>
	/// The push scene has nothing in these sources: it leads on to the default scene.
	/// </summary>
	private class PushSceneManager : MonoBehaviour {
		void Start () {
			Application.LoadLevel ("default");
		}
	}

	public static void AnimationTestScene () {
		var obj = new GameObject ("AnimationTest");
		obj.AddComponent<SkeletonAnimation> ();
		obj.AddComponent<AnimationTest> ();
	}

	/// <summary>
	/// The tank: its water, the managers, and the Canvas with the texts, the buttons, the menu and the shop.
	/// </summary>
	public static void DefaultScene () {
		var canvas = new GameObject ("Canvas");
		canvas.AddComponent<Canvas> ();
		// The tank's water, tinted by its dirt, behind the screen.
		var waterImage = SceneObject (canvas, "Water").AddComponent<Image> ();

		var appManager = Manager<AppManager> ();
		Manager<TimeManager> ();
		var growManager = Manager<GrowManager> ();
		Manager<WaterManager> ().waterImage = waterImage;
		var foodManager = Manager<FoodManager> ();
		foodManager.foodPrefab = FoodPrefab ();
		Manager<PlayerManager> ().playerPrefab = PlayerPrefab ();
		Manager<LoginBonusManager> ();
		var buttonManager = Manager<ButtonManager> ();
		var shopManager = Manager<ShopManager> ();
		Manager<BgmManager> ();
		Manager<ConfigManager> ();
		var langManager = Manager<LangManager> ();
		Manager<DataTransferManager> ().codeInputPanelPrefab = DataTransferCodeInputPanelPrefab ();
		Manager<VideoRouletteManager> ().videoRewardRouletteCanvasPrefab = VideoRewardRouletteCanvasPrefab ();
		Manager<AdManager> ();
		Manager<EnvironmentManager> ();
		var googleAnalytics = Manager<GoogleAnalytics> ();
		googleAnalytics.profileId = "YOUR_GA_PROFILE_ID";
		googleAnalytics.appname = Define.APP_ID;
		googleAnalytics.appversion = Define.BUNDLE_VERSION;
		Manager<StageDebugManager> ();

		// Behind everything: once watch mode is bought in the shop, a tap on the tank hides or shows the texts and buttons.
		var screenTap = SceneObject (canvas, "screen_tap");
		screenTap.AddComponent<Image> ();
		screenTap.AddComponent<Button> ().onClick.AddListener (() => {
			var watchMode = ShopMasterManager.Instance.GetAll ().Find (master => master.type == "menu_watch");
			if (shopManager.GetShopPurchaseState (watchMode.shop_id)) {
				buttonManager.OnUserScreenTap ();
			}
		});

		appManager.texts = SceneObject (canvas, "texts");
		SceneText (appManager.texts, "TitleText", null, "APP_TITLE_SHORT");
		growManager.dayText = SceneText (appManager.texts, "DayText", null, null);
		foodManager.foodText = SceneText (appManager.texts, "FoodText", null, null);
		SceneText (appManager.texts, "MoneyText", null, null).gameObject.AddComponent<GameMoneyText> ();

		appManager.buttons = SceneObject (canvas, "buttons");
		GameButton (appManager.buttons, buttonManager, "water", "TUTO_CLEAN_TITLE");
		GameButton (appManager.buttons, buttonManager, "food", "TUTO_FEED_TITLE");
		GameButton (appManager.buttons, buttonManager, "picture", null);
		var shopButton = GameButton (appManager.buttons, buttonManager, "shop", "TUTO_SHOP_TITLE");
		shopManager.attentionImageObj = SceneObject (shopButton, "AttentionImage");
		shopManager.attentionImageObj.AddComponent<Image> ();
		GameButton (appManager.buttons, buttonManager, "name", "UI_NAME_TITLE");
		GameButton (appManager.buttons, buttonManager, "menu", null);

		appManager.nativeAd = SceneObject (canvas, "nativeAd");
		appManager.nativeAd.AddComponent<Image> ();

		// ButtonManager.Start hides the menu; "menu" shows it.
		buttonManager.menuPanel = SceneObject (canvas, "MenuPanel");
		buttonManager.menuPanelBgUT = MenuTween (SceneObject (buttonManager.menuPanel, "Bg"));
		buttonManager.menuPanelBgUT.gameObject.AddComponent<Image> ();
		var menuButtons = SceneObject (buttonManager.menuPanel, "MenuButtons");
		buttonManager.menuPanelButtonUT = MenuTween (menuButtons);
		GameButton (menuButtons, buttonManager, "menu_close", "BUTTON_CLOSE");
		buttonManager.dataTransferButtons.Add (GameButton (menuButtons, buttonManager, "data_transfer_add", null));
		buttonManager.dataTransferButtons.Add (GameButton (menuButtons, buttonManager, "data_transfer_get", null));
		GameButton (menuButtons, buttonManager, "other_apps", null);
		buttonManager.soundConfigButtonText = GameButton (menuButtons, buttonManager, "sound", null).GetComponentInChildren<Text> ();
		buttonManager.bgmConfigButtonText = GameButton (menuButtons, buttonManager, "bgm", null).GetComponentInChildren<Text> ();
		GameButton (menuButtons, buttonManager, "review", null);
		var langButton = SceneButton (menuButtons, "lang", null, null);
		langButton.onClick.AddListener (() => langManager.OnLangButtonClick ());
		langManager.langButtonText = langButton.GetComponentInChildren<Text> ();
		buttonManager.quitButton = GameButton (menuButtons, buttonManager, "quit", null);
		buttonManager.menuLoadingTextObj = SceneText (buttonManager.menuPanel, "LoadingText", "Loading...", null).gameObject;

		shopManager.shopMenuPanel = ShopMenuPanel (canvas);
		shopManager.videoButtonPrefab = ShopVideoButtonPrefab ();
	}

	static T Manager<T> () where T : Component {
		return new GameObject (typeof(T).Name).AddComponent<T> ();
	}

	static GameObject SceneObject (GameObject parent, string name) {
		var obj = new GameObject (name);
		obj.transform.SetParent (parent.transform, false);
		return obj;
	}

	/// <summary>
	/// A Text with the given words, or the string master's words for the key.
	/// </summary>
	static Text SceneText (GameObject parent, string name, string text, string stringKey) {
		var label = SceneObject (parent, name).AddComponent<Text> ();
		label.text = text ?? string.Empty;
		if (stringKey != null) {
			label.gameObject.AddComponent<TextStringReplacer> ().stringKey = stringKey;
		}
		return label;
	}

	/// <summary>
	/// A button labelled by a child Text: its key's words, else the button's name.
	/// </summary>
	static Button SceneButton (GameObject parent, string name, string label, string stringKey) {
		var obj = SceneObject (parent, name);
		obj.AddComponent<Image> ();
		SceneText (obj, "Text", label, stringKey);
		return obj.AddComponent<Button> ();
	}

	/// <summary>
	/// A button named as ButtonManager.OnButtonInput takes it, and wired to it.
	/// </summary>
	static GameObject GameButton (GameObject parent, ButtonManager buttonManager, string name, string stringKey) {
		var button = SceneButton (parent, name, name, stringKey);
		button.onClick.AddListener (() => buttonManager.OnButtonInput (name));
		return button.gameObject;
	}

	static uTweenAlpha MenuTween (GameObject obj) {
		var tween = obj.AddComponent<uTweenAlpha> ();
		tween.duration = 0.3f;
		return tween;
	}
}
