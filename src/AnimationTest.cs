/*
 * Lets a tester drive a Spine skeleton from on-screen buttons: one column swaps skins, and a
 * second, built from MotionMasterManager records, plays each record's motion on its layer. Start
 * caches the AnimationState and Skeleton that OnGUI and DoDemoRoutine use, so it must run before
 * either.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using System;


public class AnimationTest : MonoBehaviour {

	// Skeletonのcomponentへの参照
	private SkeletonAnimation skeletonAnimation;
	// Spine.AnimationState
	public Spine.AnimationState spineAnimationState;
	// Spine.Skeleton
	public Skeleton skeleton;

	// Rigidbody2D
	private Rigidbody2D rb;

	// アニメーション指定用の配列
	[SpineAnimation]
	public List<string> animationNameList = new List<string>();
	// 表情アニメーション指定用の配列
	[SpineAnimation]
	public List<string> faceAnimationNameList = new List<string>();
	// スキン配列
	private string[] skinNameList = {
		"anago_chin",
		"anago_blac",
		"anago_zebu",
		"anago_nish",
		"anago_whit"
	};


	// Use this for initialization
	void Start()
	{
		// Skeletonのcomponentへの参照
		skeletonAnimation = this.GetComponent<SkeletonAnimation>();
		// Spine.AnimationState
		spineAnimationState = skeletonAnimation.AnimationState;
		// Spine.Skeleton
		skeleton = skeletonAnimation.Skeleton;
	}

	// On GUI
	void OnGUI()
	{
		// カウント
		int cnt = 1;
		// X位置オフセット
		int offsetX = 20;
		// Y位置オフセット
		int offsetY = 20;
		// 幅
		int width = 300;
		// 高さ
		int height = 50;

		// ボタン生成
		foreach (string skinName in skinNameList)
		{
			// Rows sit at offsetY + cnt * height with cnt starting at 1, so the first skin button
			// is at y = 20 + 50 = 70.
			if (GUI.Button(new Rect(offsetX, offsetY + cnt++ * height, width, height), skinName))
			{
				skeleton.SetSkin(skinName);
			}
		}
		// This leaves one blank row before the motion buttons; with five skins the first lands at
		// y = 20 + 7 * 50 = 370.
		cnt++;

		{
			foreach (MotionMaster m in MotionMasterManager.Instance.GetAll())
			{
				if (GUI.Button(new Rect(offsetX, offsetY + cnt++ * height, width, height), m.motion))
				{
					// Integer Random.Range(0, 2) returns 0 or 1, so the speed is 1 or 0.2 with
					// equal odds.
					var rate = 1f;
					// 50% chanse to 0.2f
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						rate = 0.2f;
					}

					// The speed is set only on the TrackEntry that SetAnimation returns, so other
					// tracks keep theirs.
					spineAnimationState.SetAnimation(
					m.layer,
					m.motion,
					m.is_loop
				).timeScale = rate;
				}
			}
		}

	}

	void Update()
	{
	}

	private IEnumerator DoDemoRoutine()
	{
		while (true)
		{
			// The body plays on track 0 and the face on track 1, so three face picks 0.5 seconds
			// apart run under each 1.5-second body pick.
			var index = UnityEngine.Random.Range(0, animationNameList.Count);
			// Bodyアニメ
			spineAnimationState.SetAnimation(0, animationNameList[index], true);

			// 表情アニメ
			index = UnityEngine.Random.Range(0, faceAnimationNameList.Count);
			spineAnimationState.SetAnimation(1, faceAnimationNameList[index], true);

			yield return new WaitForSeconds(0.5f);

			// 表情アニメ
			index = UnityEngine.Random.Range(0, faceAnimationNameList.Count);
			spineAnimationState.SetAnimation(1, faceAnimationNameList[index], true);

			yield return new WaitForSeconds(0.5f);

			// 表情アニメ
			index = UnityEngine.Random.Range(0, faceAnimationNameList.Count);
			spineAnimationState.SetAnimation(1, faceAnimationNameList[index], true);

			yield return new WaitForSeconds(0.5f);


		}
	}

}
