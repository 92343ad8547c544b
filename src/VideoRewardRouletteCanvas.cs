/*
 * Runs the roulette shown before a video reward. SetData writes each reward and weight into slot
 * texts in reverse master order and records which master id sits in each slot. StartAnimation then
 * moves a highlight around the slots and stops it on a slot holding the chosen master id. The
 * highlight sweeps fast and then slower over four rounds, keeps slowing until it lands on the
 * result, blinks there, and finally pops in the close button. The close click runs the callback
 * and destroys the canvas.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VideoRewardRouletteCanvas : MonoBehaviour {

	public GameObject closeButton;
	
	private Action closeCallback;
	
	// コイン数テキストのリスト。
	public List<Text> coinNumTextList = new List<Text> ();
	
	// ％テキストのリスト
	public List<Text> perTextList = new List<Text> ();
	
	// 選択グラフィック
	public List<GameObject> selectImageObjList = new List<GameObject> ();

	private List<int> masterIdList = new List<int> ();

	public void SetData (List<VideoRewardPointMaster> masterList) {
		this.HideAllSelectImageObj ();
		this.closeButton.SetActive (false);
		
		for (int i = 0; i < masterList.Count; i++) {
			// Slots are filled from the last master backward. With three masters, slot 0 shows
			// master 2 and slot 2 shows master 0.
			int index = masterList.Count - i - 1;
			// If a text list is shorter than the master list, the extra masters get no text, but
			// their ids are still recorded.
			if (coinNumTextList.Count > i) {
				this.coinNumTextList [i].text = masterList [index].reward.ToString ();
			}
			if (perTextList.Count > i) {
				this.perTextList [i].text = StringMasterManager.Instance.Get ("UI_PER_DISP_TEXT", masterList [index].weight.ToString ());
			}
			// Position i in masterIdList is slot i, which the stop check in ExecAnimation relies
			// on.
			this.masterIdList.Add (masterList [index].id);
		}
	}
	
	public void StartAnimation (int resultMasterId, Action callback) {
		this.closeCallback = callback;
		StartCoroutine (this.ExecAnimation (resultMasterId));
	}
	
	private IEnumerator ExecAnimation (int resultMasterId) {
		// The sweeps run 3, 2, 1 and 1 full rounds, with the step delay doubling each time from
		// 0.025 s to 0.2 s.
		yield return StartCoroutine (this.ExecScrollAnimation (3, 0.025f));
		yield return StartCoroutine (this.ExecScrollAnimation (2, 0.05f));
		yield return StartCoroutine (this.ExecScrollAnimation (1, 0.1f));
		yield return StartCoroutine (this.ExecScrollAnimation (1, 0.2f));

		int count = 0;
		// minCount makes larger ids take more steps before the highlight can stop. For id 2, at
		// least 3 steps pass.
		int minCount = 1 + resultMasterId;
		float interval = 0.25f;
		GameObject resultSelectImage = null;
		while (true) {
			AudioManager.Instance.PlaySe ("count");
			this.HideAllSelectImageObj ();
			int index = count % this.selectImageObjList.Count;
			this.selectImageObjList [index].SetActive (true);
			yield return new WaitForSeconds (interval);
			// Each time the highlight is on the result slot after enough steps, it stops with a 3
			// in 4 chance, since Range(0, 4) returns 0 to 3. Otherwise it goes round again.
			if (resultMasterId == this.masterIdList [index] && count >= minCount && UnityEngine.Random.Range (0, 4) > 0) {
				resultSelectImage = this.selectImageObjList[index];
				break;
			}
			count++;
			// Each step is 0.01 s slower than the last, so the spin keeps slowing until it stops.
			interval += 0.01f;
		}
		count = 0;
		// Ids above 3 play the bigger sound.
		if (resultMasterId > 3) {
			AudioManager.Instance.PlaySe ("se_great");
		} else {
			AudioManager.Instance.PlaySe ("se_good");
		}
		while (true) {
			resultSelectImage.SetActive (false);
			yield return new WaitForSeconds (0.07f);
			resultSelectImage.SetActive (true);
			yield return new WaitForSeconds (0.07f);
			count++;
			// The highlight blinks six times at 0.14 s each, because the check comes after the
			// increment.
			if (count > 5) {
				break;
			}
		}

		// 終了ボタンの表示
		this.closeButton.SetActive (true);
		RectTransform rTransform = this.closeButton.GetComponent<RectTransform> ();
		// The button starts flat on X and springs out to full size over 0.4 s.
		rTransform.localScale = new Vector3(0, 1f, 1f);
		rTransform.DOScale (1.0f, 0.4f).SetEase (Ease.OutBack);
	}

	/// <summary>
	/// スクロールアニメーションを実行する。
	/// </summary>
	private IEnumerator ExecScrollAnimation (int loopCount, float interval) {
		int count = 0;
		while (true) {
			AudioManager.Instance.PlaySe ("count");
			this.HideAllSelectImageObj ();
			int index = count % this.selectImageObjList.Count;
			this.selectImageObjList [index].SetActive (true);
			yield return new WaitForSeconds (interval);
			count++;
			if (count >= (this.selectImageObjList.Count * loopCount)) {
				break;
			}
		}
	}
	
	private void HideAllSelectImageObj () {
		foreach (GameObject obj in this.selectImageObjList) {
			obj.SetActive (false);
		}
	}

	/// <summary>
	/// 終了ボタンをタップした時の処理
	/// </summary>
	public void OnCloseButtonClick () {
		if (this.closeCallback != null) {
			this.closeCallback ();
		}
		Destroy (this.gameObject);
	}
}
