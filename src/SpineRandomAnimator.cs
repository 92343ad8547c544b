/*
 * Cycles a Spine skeleton through its animation list in list order, switching every interval
 * seconds and looping forever. It works with either a SkeletonAnimation or a SkeletonGraphic on
 * the same object and prefers the SkeletonAnimation when both exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

public class SpineRandomAnimator : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;
    private SkeletonGraphic skeletonGraphic;
    private Spine.AnimationState spineAnimationState;

    [SpineAnimation]
    public List<string> animationNameList = new List<string>();
    public float animaitonInterval = 2.0f;

    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeletonGraphic = GetComponent<SkeletonGraphic>();

        if (skeletonAnimation != null)
        {
            spineAnimationState = skeletonAnimation.AnimationState;
        }
        else if (skeletonGraphic != null)
        {
            spineAnimationState = skeletonGraphic.AnimationState;
        }
        else
        {
            Debug.LogError("Spine component not found.");
            // Without either component no coroutine starts, so the skeleton is left as it is.
            return;
        }

        StartCoroutine(DoRoutine());
    }

    private IEnumerator DoRoutine()
    {
        if (animationNameList.Count == 0)
        {
            // An empty list ends the routine at once. Without this check the while loop would spin
            // forever without yielding.
            yield break;
        }
        while (true)
        {
            foreach (string animationName in animationNameList)
            {
                // Each animation loops on track 0 until the next SetAnimation replaces it.
                spineAnimationState.SetAnimation(0, animationName, true);
                yield return new WaitForSeconds(animaitonInterval);
            }
        }
    }
}
