/*
 * Keeps the tank's eels as a saved list of kinds (Spine skin names) and a matching in-scene list
 * of Player objects. Start spawns one Player for each saved kind, so list position and eel index
 * agree. The select panel (Prefab/PlayerSelectPanel, whose buttons call SelectPlayer) adds a kind.
 * MinusPlayer removes the last one. SetFirstPlayerType re-skins the first. The first eel also
 * resets growth, water and fullness. Names come from the string master as PLAYER_NAME_ plus the
 * upper-cased kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 水槽のチンアナゴたち。種類の一覧を保存し、起動時に並べる。
/// </summary>
public class PlayerManager : SingletonMonoBehaviour<PlayerManager>
{
	const string PLAYER_KIND_LIST_SAVE_KEY = "PLAYER_KIND_LIST_SAVE_KEY";
	const string PLAYER_SELECT_PANEL_PREFAB_PATH = "Prefab/PlayerSelectPanel";

	/// The eels stand at the bottom of the tank, side by side from the middle out.
	const float PLAYER_POS_Y = -2.5f;
	const float PLAYER_SPACE_X = 0.8f;

	/// Each eel draws at its own order, its foods with it.
	const int PLAYER_ORDER_IN_LAYER_BASE = 10;

	/// 選べる種類(Spineのスキン名)。
	public static readonly string[] PLAYER_KINDS = {
		"anago_chin",
		"anago_blac",
		"anago_zebu",
		"anago_nish",
		"anago_whit"
	};

	/// チンアナゴ(Player)。
	public GameObject playerPrefab;

	List<Player> playerList = new List<Player>();
	GameObject playerSelectPanelObj;
	Action playerSelectCallback;

	void Start()
	{
		foreach (string kind in SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY)) {
			SpawnPlayer(kind);
		}
	}

	public int GetPlayerCount()
	{
		return SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY).Count;
	}

	/// <summary>
	/// 種類を選ぶパネルを出す。選ぶとチンアナゴが増え、callback が呼ばれる。
	/// </summary>
	public void ShowPlayerSelectPanel(Action callback = null)
	{
		// Kept for SelectPlayer, which runs it after the new eel is spawned.
		playerSelectCallback = callback;
		// Kept so SelectPlayer can destroy the panel once a kind is picked.
		playerSelectPanelObj = Instantiate((GameObject)Resources.Load(PLAYER_SELECT_PANEL_PREFAB_PATH));
	}

	/// <summary>
	/// パネルで選ばれた種類を加える。1匹目なら育成をはじめからにする。
	/// </summary>
	public void SelectPlayer(string kind)
	{
		Destroy(playerSelectPanelObj);
		// Edits a new list copied from the saved one, then saves it back whole.
		List<string> kindList = new List<string>(SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY));
		// The list is read before the new kind is added, so an empty list means this is the first
		// eel and the care state starts over.
		if (kindList.Count == 0) {
			GrowManager growManager = FindObjectOfType<GrowManager>();
			growManager.reset();
			growManager.updateDayText();
			WaterManager.Instance.ChangeWater();
			FoodManager.Instance.SetInitFullness();
		}
		kindList.Add(kind);
		SaveWrapper.SetStringList(PLAYER_KIND_LIST_SAVE_KEY, kindList);
		SpawnPlayer(kind);
		if (playerSelectCallback != null) {
			playerSelectCallback();
		}
	}

	/// <summary>
	/// 最後のチンアナゴを減らす。
	/// </summary>
	public void MinusPlayer()
	{
		List<string> kindList = new List<string>(SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY));
		if (kindList.Count == 0) {
			return;
		}
		kindList.RemoveAt(kindList.Count - 1);
		SaveWrapper.SetStringList(PLAYER_KIND_LIST_SAVE_KEY, kindList);
		// Only destroys a scene eel when there are more of them than saved kinds, so the two lists
		// end the same length.
		if (playerList.Count > kindList.Count) {
			Destroy(playerList[playerList.Count - 1].gameObject);
			playerList.RemoveAt(playerList.Count - 1);
		}
	}

	/// <summary>
	/// チンアナゴたちの名前を出す。
	/// </summary>
	public void ShowNameCanvas()
	{
		List<string> nameList = new List<string>();
		foreach (string kind in SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY)) {
			// Numbers names from 1 in saved order, e.g. "1. name\n2. name" in the dialog body.
			nameList.Add((nameList.Count + 1) + ". " + GetPlayerName(kind));
		}
		Dialog.ShowNormalDialog(StringMasterManager.Instance.Get("UI_NAME_TITLE"), string.Join("\n", nameList));
	}

	/// <summary>
	/// 1匹目の種類(引き継ぎで送る)。いなければ空文字。
	/// </summary>
	public string GetFirstPlayerType()
	{
		List<string> kindList = SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY);
		return kindList.Count > 0 ? kindList[0] : string.Empty;
	}

	public string GetFirstPlayerName()
	{
		return GetPlayerName(GetFirstPlayerType());
	}

	/// <summary>
	/// 1匹目を引き継いだ種類にする。空文字か、まだいなければ何もしない。
	/// </summary>
	public void SetFirstPlayerType(string kind)
	{
		List<string> kindList = new List<string>(SaveWrapper.GetStringList(PLAYER_KIND_LIST_SAVE_KEY));
		if (kind == string.Empty || kindList.Count == 0) {
			return;
		}
		kindList[0] = kind;
		SaveWrapper.SetStringList(PLAYER_KIND_LIST_SAVE_KEY, kindList);
		// Also re-skins the live first eel, since Player.Start only applies its kind once.
		playerList[0].kind = kind;
		playerList[0].skeletonAnimation.Skeleton.SetSkin(kind);
	}

	/// The kind's name, or the default name when there is no eel.
	string GetPlayerName(string kind)
	{
		// GetFirstPlayerType returns an empty string when there is no eel, which lands here.
		if (kind == string.Empty) {
			return StringMasterManager.Instance.Get("DEFAULT_NAME");
		}
		return StringMasterManager.Instance.Get("PLAYER_NAME_" + kind.ToUpper());
	}

	void SpawnPlayer(string kind)
	{
		int index = playerList.Count;
		// 0, -1, +1, -2, +2 ... spaces from the middle, seven places across.
		int place = index % 7;
		// Place 0 is the middle; odd places go left and even places go right, one space further
		// each pair. Index 3 gives place 3, (3 + 1) / 2 = 2, and 2 × 0.8 × -1 = -1.6. Index 7
		// wraps to place 0 again.
		float x = ((place + 1) / 2) * PLAYER_SPACE_X * (place % 2 == 1 ? -1 : 1);
		Player player = Instantiate(playerPrefab).GetComponent<Player>();
		player.kind = kind;
		player.transform.position = new Vector3(x, PLAYER_POS_Y, 0f);
		// The order goes up by one per eel, 10, 11, 12 and so on, so an eel at a reused place
		// still has its own order.
		player.GetComponent<Renderer>().sortingOrder = PLAYER_ORDER_IN_LAYER_BASE + index;
		playerList.Add(player);
	}
}
