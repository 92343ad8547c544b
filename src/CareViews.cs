using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// The care loop's views, built in code where Unity would use prefabs: the food, the eel and the eel select panel.
/// </summary>
public static partial class Views {
	private static GameObject foodPrefab;
	private static GameObject playerPrefab;

	public static void RegisterCareViews () {
		Engine.RegisterPrefab ("Prefab/PlayerSelectPanel", PlayerSelectPanelView);
	}

	/// <summary>
	/// FoodManager.foodPrefab: a falling food; Food draws its SpriteRenderer at the target eel's order.
	/// </summary>
	public static GameObject FoodPrefab () {
		if (foodPrefab == null) {
			foodPrefab = Engine.Prefab (() => {
				var food = new GameObject ("Food");
				food.AddComponent<SpriteRenderer> ();
				food.AddComponent<Food> ();
				return food;
			});
		}
		return foodPrefab;
	}

	/// <summary>
	/// PlayerManager.playerPrefab: the Spine eel, idling through the MotionMaster's idle motions; its MeshRenderer
	/// (the one Spine draws with) holds its sorting order.
	/// </summary>
	public static GameObject PlayerPrefab () {
		if (playerPrefab == null) {
			playerPrefab = Engine.Prefab (() => {
				var eel = new GameObject ("Player");
				var skeletonAnimation = eel.AddComponent<SkeletonAnimation> ();
				eel.AddComponent<MeshRenderer> ();
				eel.AddComponent<SpineRandomAnimator> ().animationNameList = new List<string> { "idle", "sway", "look_around" };
				eel.AddComponent<Player> ().skeletonAnimation = skeletonAnimation;
				return eel;
			});
		}
		return playerPrefab;
	}

	/// <summary>
	/// Prefab/PlayerSelectPanel: a button a kind, named as the kind and labelled with its name.
	/// </summary>
	private static GameObject PlayerSelectPanelView () {
		var root = new GameObject ("PlayerSelectPanel");
		root.AddComponent<Canvas> ();
		root.AddComponent<Image> ();
		SceneText (root, "TitleText", null, "UI_PLAYER_SELECT");
		foreach (string kind in PlayerManager.PLAYER_KINDS) {
			SceneButton (root, kind, null, "PLAYER_NAME_" + kind.ToUpper ()).onClick.AddListener (() => PlayerManager.Instance.SelectPlayer (kind));
		}
		return root;
	}
}
