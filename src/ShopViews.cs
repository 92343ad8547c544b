using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// The shop's and the rewards' views, built in code where Unity would load their prefabs:
/// Prefab/RewardDialog, the tank creatures, the shop's item and video buttons, the roulette canvas
/// and the shop panel.
/// </summary>
public static partial class Views {
	private static GameObject shopItemPrefab;
	private static GameObject shopVideoButtonPrefab;
	private static GameObject videoRewardRouletteCanvasPrefab;

	public static void RegisterShopViews () {
		Engine.RegisterPrefab ("Prefab/RewardDialog", RewardDialogView);
		Engine.RegisterPrefab ("Prefab/Environment/Fish", FishView);
		Engine.RegisterPrefab ("Prefab/Environment/Crab", CrabView);
		Engine.RegisterPrefab ("Prefab/Environment/JellyFish", JellyFishView);
	}

	/// <summary>
	/// The shop's panel (ShopManager.shopMenuPanel), built active under the parent: MenuPanel.Awake
	/// hides it until the shop button shows it.
	/// </summary>
	public static ScrollMenuPanel ShopMenuPanel (GameObject parent) {
		var root = new GameObject ("ShopMenuPanel");
		root.transform.SetParent (parent.transform, false);
		root.AddComponent<Image> ();
		var panel = root.AddComponent<ScrollMenuPanel> ();
		panel.scrollItemContainerPrefab = ShopItemPrefab ();

		var scrollView = SceneObject (root, "ScrollView");
		panel.scrollRect = scrollView.AddComponent<ScrollRect> ();
		panel.contentNodeObj = SceneObject (scrollView, "Content");
		panel.gridLayoutGroup = panel.contentNodeObj.AddComponent<GridLayoutGroup> ();

		SceneButton (root, "shop_close", null, "BUTTON_CLOSE").onClick.AddListener (() => panel.Hide ());
		return panel;
	}

	/// <summary>
	/// ScrollMenuPanel.scrollItemContainerPrefab: one shop item.
	/// </summary>
	public static GameObject ShopItemPrefab () {
		if (shopItemPrefab == null) {
			shopItemPrefab = Engine.Prefab (() => ShopItemView ("ShopItem"));
		}
		return shopItemPrefab;
	}

	/// <summary>
	/// ShopManager.videoButtonPrefab: the item that plays the video, first in the list.
	/// </summary>
	public static GameObject ShopVideoButtonPrefab () {
		if (shopVideoButtonPrefab == null) {
			shopVideoButtonPrefab = Engine.Prefab (() => ShopItemView ("ShopVideoButton"));
		}
		return shopVideoButtonPrefab;
	}

	/// <summary>
	/// VideoRouletteManager.videoRewardRouletteCanvasPrefab.
	/// </summary>
	public static GameObject VideoRewardRouletteCanvasPrefab () {
		if (videoRewardRouletteCanvasPrefab == null) {
			videoRewardRouletteCanvasPrefab = Engine.Prefab (VideoRewardRouletteCanvasView);
		}
		return videoRewardRouletteCanvasPrefab;
	}

	/// <summary>
	/// The whole item is the button, its first Text the item's name; the grid takes its size.
	/// </summary>
	private static GameObject ShopItemView (string name) {
		var root = new GameObject (name);
		root.AddComponent<RectTransform> ().sizeDelta = new Vector2 (600f, 160f);
		root.AddComponent<Image> ();
		var container = root.AddComponent<ScrollItemContainer> ();
		container.button = root.AddComponent<Button> ();
		container.button.onClick.AddListener (() => container.OnMainButtonClick ());
		container.mainImage = ShopImage (root, "MainImage");
		container.mainText = SceneText (root, "MainText", null, null);
		container.subText = SceneText (root, "SubText", null, null);
		container.priceImage = ShopImage (root, "PriceImage");
		container.priceText = SceneText (root, "PriceText", null, null);
		container.attentionImage = ShopImage (root, "AttentionImage");
		// Hidden until ShopManager shows it on an affordable item; the video button keeps it hidden.
		container.attentionImage.gameObject.SetActive (false);
		return root;
	}

	/// <summary>
	/// One slot for each VideoRewardPointMaster row.
	/// </summary>
	private static GameObject VideoRewardRouletteCanvasView () {
		var root = new GameObject ("VideoRewardRouletteCanvas");
		root.AddComponent<Canvas> ();
		var canvas = root.AddComponent<VideoRewardRouletteCanvas> ();
		var table = new VideoRewardPointMasterTable ();
		table.Load ();
		for (int i = 0; i < table.All.Count; i++) {
			var slot = SceneObject (root, "Slot" + (i + 1));
			canvas.selectImageObjList.Add (ShopImage (slot, "SelectImage").gameObject);
			canvas.coinNumTextList.Add (SceneText (slot, "CoinNumText", null, null));
			canvas.perTextList.Add (SceneText (slot, "PerText", null, null));
		}
		var closeButton = SceneButton (root, "roulette_close", null, "BUTTON_OK");
		// The roulette pops it in through its RectTransform when it stops.
		closeButton.gameObject.AddComponent<RectTransform> ();
		closeButton.onClick.AddListener (() => canvas.OnCloseButtonClick ());
		canvas.closeButton = closeButton.gameObject;
		return root;
	}

	private static GameObject RewardDialogView () {
		var root = new GameObject ("RewardDialog");
		root.AddComponent<Canvas> ();
		var dialog = root.AddComponent<RewardDialog> ();
		dialog.titleText = SceneText (root, "TitleText", null, null);
		dialog.resultText = SceneText (root, "ResultText", null, null);
		var okButton = SceneButton (root, "reward_ok", null, "BUTTON_OK");
		okButton.onClick.AddListener (() => dialog.OnButtonClick ());
		dialog.closeButton = okButton.gameObject;
		dialog.baseUtScale = PopTween (root);
		return root;
	}

	private static GameObject FishView () {
		var fish = EnvironmentView<EnvironmentRandomObj> ("Fish", 0.5f, 1.5f);
		fish.minX = -2f;
		fish.maxX = 2f;
		fish.minY = -1f;
		fish.maxY = 3f;
		return fish.gameObject;
	}

	private static GameObject CrabView () {
		var crab = EnvironmentView<EnvironmentPingPongObj> ("Crab", 0.3f, 0.6f);
		crab.posA = new Vector2 (-2f, -3.5f);
		crab.posB = new Vector2 (2f, -3.5f);
		return crab.gameObject;
	}

	private static GameObject JellyFishView () {
		var jellyFish = EnvironmentView<EnvironmentJellyFishObj> ("JellyFish", 0.2f, 0.4f);
		jellyFish.minX = -2f;
		jellyFish.maxX = 2f;
		jellyFish.minY = -2f;
		jellyFish.maxY = 3f;
		return jellyFish.gameObject;
	}

	/// <summary>
	/// A Spine creature with its mover; the caller sets the mover's bounds.
	/// </summary>
	private static T EnvironmentView<T> (string name, float minSpeed, float maxSpeed) where T : EnvironmentObj {
		var root = new GameObject (name);
		var mover = root.AddComponent<T> ();
		mover.skeletonAnimation = root.AddComponent<SkeletonAnimation> ();
		mover.waitAnimationName = "wait";
		mover.moveAnimationName = "move";
		mover.minSpeed = minSpeed;
		mover.maxSpeed = maxSpeed;
		mover.minWait = 1f;
		mover.maxWait = 4f;
		return mover;
	}

	private static Image ShopImage (GameObject parent, string name) {
		return SceneObject (parent, name).AddComponent<Image> ();
	}
}
