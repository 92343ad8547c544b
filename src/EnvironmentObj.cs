/*
 * Base for wandering scenery creatures, run as a two-state loop: wait a random time, move at a
 * random speed toward a goal the subclass picks, then wait again. Subclasses supply the start
 * position and StartMove, which must set state, goalPos and currentSpeed and play the move
 * animation.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 環境オブジェクト親
/// </summary>
public class EnvironmentObj : MonoBehaviour {

	/// <summary>
	/// 状態
	/// </summary>
	protected enum STATE {
		WAIT,
		MOVE
	}

	public SkeletonAnimation skeletonAnimation;

	[SpineAnimation("","")]
	public string waitAnimationName;

	[SpineAnimation("","")]
	public string moveAnimationName;

	public float minSpeed;
	public float maxSpeed;

	public float minWait;
	public float maxWait;

	public bool isDefaultDirRight;
	public float initMovePer = 50f;

	protected Spine.AnimationState spineAnimationState;

	protected STATE state;

	protected Vector2 goalPos;

	protected float currentSpeed;

	protected float waitTimer;


	private void Start() {
		UpdateSpineAnimationState();
		SetInitPos();

		// Random.Range(0, 100) gives an integer from 0 to 99, so initMovePer 50 starts moving on
		// 50 of 100 rolls, 100 always and 0 never.
		if(initMovePer > Random.Range(0, 100)) {
			StartMove();
		} else {
			StopMove();
		}
	}

	void Update() {
		switch (state) {
		case STATE.WAIT:
			waitTimer -= Time.deltaTime;

			if(waitTimer <= 0f) {
				StartMove();
			}
			break;

		case STATE.MOVE:
			transform.position = Vector2.MoveTowards(transform.position, goalPos, currentSpeed * Time.deltaTime);

			// Arrival counts within 0.1 units of the goal.
			if(Vector2.Distance(transform.position, goalPos) <= 0.1f) {
				StopMove();
			}
			break;
		}
	}

	public virtual void SetInitPos() {}

	public virtual void StartMove() {}

	protected void StopMove() {
		state = STATE.WAIT;
		waitTimer = Random.Range(minWait, maxWait);
		UpdateSpineAnimationState();
		spineAnimationState.SetAnimation(0, waitAnimationName, true);
	}

	protected void SetFlipState() {
		// True when the goal lies to the right, reversed for art that faces right. Only the sign
		// of scale x changes: with left-facing art and the goal to the right, x 1 becomes -1, and
		// an already negative x is left as it is.
		bool flipX = goalPos.x > transform.position.x;
		
		if (isDefaultDirRight) {
			flipX = !flipX;
		}

		if (flipX) {
			if (transform.localScale.x > 0) {
				transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
			}
		} else {
			if (transform.localScale.x < 0) {
				transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
			}
		}
	}

	protected void UpdateSpineAnimationState(){
		// Cached on first call so any method that plays an animation can run before or after
		// Start.
		if (spineAnimationState == null) {
			spineAnimationState = skeletonAnimation.AnimationState;
		}
	}
}
