/*
 * Keeps which BGM plays, out of the master's default-open tracks plus the bought ones, in two save
 * keys. GetOpenedBgmIdList builds the opened list in master order. GetCurrentBgmId reads the saved
 * id and falls back to that list's first entry. PlayCurrentBgm and GetCurrentBgmName look the
 * current id up in the master. ProgressCurrentBgmId only saves the next id, so a PlayCurrentBgm
 * call is needed to hear it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BGMの選択状態を管理する。
/// </summary>
public class BgmManager : MonoBehaviour {

	private const string CURRENT_BGM_ID_SAVE_KEY = "CURRENT_BGM_ID_SAVE_KEY";

	/// <summary>
	/// ショップで購入したBGMのIDリスト保存キー
	/// </summary>
	private const string OPENED_BGM_ID_LIST_SAVE_KEY = "OPENED_BGM_ID_LIST_SAVE_KEY";

	public void PlayCurrentBgm () {
		AudioManager.Instance.PlayBgm (BgmMasterManager.Instance.Get (this.GetCurrentBgmId ()).file);
	}

	/// <summary>
	/// 次の解放済みBGMに進める。最後の次は最初に戻る。
	/// </summary>
	public void ProgressCurrentBgmId () {
		List<int> openedBgmIdList = this.GetOpenedBgmIdList ();
		int index = openedBgmIdList.IndexOf (this.GetCurrentBgmId ());
		// With opened ids [1, 3, 4] and current 4, index 2 gives (2 + 1) % 3 = 0, so id 1 comes
		// next. A current id missing from the list gives index -1, which also lands on the first.
		SaveWrapper.SetInt (CURRENT_BGM_ID_SAVE_KEY, openedBgmIdList [(index + 1) % openedBgmIdList.Count]);
	}

	public string GetCurrentBgmName () {
		return StringMasterManager.Instance.Get (BgmMasterManager.Instance.Get (this.GetCurrentBgmId ()).name_key);
	}

	/// <summary>
	/// 購入したBGMを解放する。
	/// </summary>
	public void SetBgmIdAvailable (int bgmId) {
		List<int> boughtBgmIdList = SaveWrapper.GetIntList (OPENED_BGM_ID_LIST_SAVE_KEY);
		// Buying an id twice saves it once.
		if (!boughtBgmIdList.Contains (bgmId)) {
			boughtBgmIdList.Add (bgmId);
			SaveWrapper.SetIntList (OPENED_BGM_ID_LIST_SAVE_KEY, boughtBgmIdList);
		}
	}

	private int GetCurrentBgmId () {
		int bgmId = SaveWrapper.GetInt (CURRENT_BGM_ID_SAVE_KEY, 0);
		// Nothing saved yet, or a saved id that the master no longer has: the first opened one.
		if (!BgmMasterManager.Instance.IsExist (bgmId)) {
			bgmId = this.GetOpenedBgmIdList () [0];
		}
		return bgmId;
	}

	/// <summary>
	/// 初期解放と購入済みのBGMのID。マスタの順。
	/// </summary>
	private List<int> GetOpenedBgmIdList () {
		List<int> boughtBgmIdList = SaveWrapper.GetIntList (OPENED_BGM_ID_LIST_SAVE_KEY);
		List<int> openedBgmIdList = new List<int> ();
		foreach (BgmMaster master in BgmMasterManager.Instance.GetAll ()) {
			// An id is opened by either the master's default flag or a purchase.
			if (master.is_default_open || boughtBgmIdList.Contains (master.bgm_id)) {
				openedBgmIdList.Add (master.bgm_id);
			}
		}
		return openedBgmIdList;
	}
}
