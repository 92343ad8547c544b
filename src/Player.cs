using System.Collections;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 水槽のチンアナゴ。待機中は SpineRandomAnimator が動かす。
/// </summary>
public class Player : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	/// 種類(スキン名)。PlayerManager が設定する。
	public string kind;

	IEnumerator nextMotionRoutine;

	void Start()
	{
		skeletonAnimation.Skeleton.SetSkin(kind);
	}

	/// <summary>
	/// エサを食べるモーション。
	/// </summary>
	public void ExecFoodEat()
	{
		PlayMotion("eat");
	}

	public int GetOrderInLayer()
	{
		return GetComponent<Renderer>().sortingOrder;
	}

	/// Plays the MotionMaster row of the trigger, then after its duration the row of its next_trigger.
	void PlayMotion(string trigger)
	{
		MotionMaster motion = MotionMasterManager.Instance.Get(trigger);
		skeletonAnimation.AnimationState.SetAnimation(motion.layer, motion.motion, motion.is_loop);
		if (nextMotionRoutine != null) {
			StopCoroutine(nextMotionRoutine);
			nextMotionRoutine = null;
		}
		if (!string.IsNullOrEmpty(motion.next_trigger)) {
			nextMotionRoutine = PlayNextMotion(motion);
			StartCoroutine(nextMotionRoutine);
		}
	}

	IEnumerator PlayNextMotion(MotionMaster motion)
	{
		yield return new WaitForSeconds(motion.duration);
		nextMotionRoutine = null;
		PlayMotion(motion.next_trigger);
	}
}
