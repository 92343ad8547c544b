/*
 * Plays the reveal of a video reward. The dialog scales in, and the reward text flips through
 * random rewards from the master list. It then lands on the given result with a bounce, a fade,
 * sounds and a background effect before the close button appears. OnButtonClick runs the callback,
 * reverses the opening tween and destroys the object once that tween ends.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VideoRewardResultDialog : MonoBehaviour {
	
	public Text titleText;
	public Text resultText;
	public GameObject bgEffect;
	public GameObject closeButton;
	
	public uTools.uTweenScale baseUtScale;
	
	public uTools.uTweenScale textUtScale;
	
	public uTools.uTweenAlpha textUtAlpha;
	
	public uTools.uTweenScale closeButtonUtScale;
	
	protected Action buttonClickCallback;
	
	public void Show (VideoRewardPointMaster resultMaster, Action callback) {
		this.closeButton.SetActive (false);
		this.bgEffect.SetActive (false);
		this.buttonClickCallback = callback;
		this.baseUtScale.Play (uTools.PlayDirection.Forward);
		
		StartCoroutine (this.PlayResultDispEffect(resultMaster));
	}
	
	private IEnumerator PlayResultDispEffect (VideoRewardPointMaster resultMaster) {
		
		List<VideoRewardPointMaster> masterList = VideoRewardPointMasterManager.Instance.GetAll ();
		
		int count = 0;
		int beforeIndex = 0;
		// Thirty counted changes at 0.1 s each give about three seconds of shuffling.
		while (count < 30) {
			AudioManager.Instance.PlaySe ("count");
			this.textUtScale.Reset ();
			this.textUtScale.from = new Vector3 (1f, 0f, 1f);
			this.textUtScale.to = new Vector3 (1f, 1f, 1f);
			this.textUtScale.duration = 0.1f;
			this.textUtScale.easeType = uTools.EaseType.linear;
			this.textUtScale.Play ();
			int randomIndex = UnityEngine.Random.Range (0, masterList.Count);
			// A repeat of the previous index is drawn again at once without being counted, but the
			// sound and text tween above still replay for that pass. beforeIndex starts at 0, so
			// the first value shown is never entry 0.
			if (randomIndex == beforeIndex) {
				continue;
			}
			this.resultText.text = masterList [randomIndex].reward.ToString ();
			beforeIndex = randomIndex;
			yield return new WaitForSeconds (0.1f);
			count++;
		}
		// 決定
		this.resultText.text = resultMaster.reward.ToString ();
		// 一瞬大きくして戻す。
		this.textUtScale.Reset ();
		this.textUtScale.from = new Vector3 (2f, 2f, 2f);
		this.textUtScale.to = new Vector3 (1f, 1f, 1f);
		this.textUtScale.easeType = uTools.EaseType.easeOutBounce;
		this.textUtScale.duration = 2;
		this.textUtScale.Play ();
		
		this.textUtAlpha.Play ();
		
		yield return new WaitForSeconds (0.5f);

		AudioManager.Instance.PlaySe ("finish", 0.5f, 0.5f);
		AudioManager.Instance.PlaySe ("point");
		
		this.bgEffect.SetActive (true);
		
		// Waits out the rest of the 2 s bounce: 0.5 s have already passed, so the close button
		// appears 1.5 s later.
		yield return new WaitForSeconds (this.textUtScale.duration - 0.5f);
		this.closeButton.SetActive (true);
		this.closeButtonUtScale.Play ();
	}
	
	public void OnButtonClick () {
		
		if (buttonClickCallback != null) {
			buttonClickCallback ();
		}
		this.baseUtScale.Play (uTools.PlayDirection.Reverse);
		// Destruction waits for the reverse tween's duration so the closing scale can finish.
		Destroy (this.gameObject, this.baseUtScale.duration);
	}
}
