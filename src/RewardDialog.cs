using System;
using UnityEngine;

/// <summary>
/// 報酬を表示するダイアログ。演出なしで結果だけを出す。
/// </summary>
public class RewardDialog : VideoRewardResultDialog {

	public static RewardDialog CreateInstance () {
		GameObject prefab = (GameObject)Resources.Load ("Prefab/RewardDialog");
		return Instantiate (prefab).GetComponent<RewardDialog> ();
	}

	/// <summary>
	/// OnButtonClick (the close button) calls the callback, then closes.
	/// </summary>
	public void Show (int reward, string title, Action callback) {
		this.titleText.text = title;
		this.resultText.text = reward.ToString ();
		this.buttonClickCallback = callback;
		this.closeButton.SetActive (true);
		this.baseUtScale.Play (uTools.PlayDirection.Forward);
	}
}
