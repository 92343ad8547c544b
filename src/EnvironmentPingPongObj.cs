/*
 * Moves back and forth between two fixed points, starting at one of them at random.
 */
using UnityEngine;

public class EnvironmentPingPongObj : EnvironmentObj {

	public Vector2 posA;
	public Vector2 posB;

	public override void SetInitPos() {
		if(Random.Range(0, 2) == 0) {
			transform.position = posA;
		} else {
			transform.position = posB;
		}
	}

	public override void StartMove() {
		state = STATE.MOVE;

		// goalPos starts as the zero vector, so the first move heads to posA unless posA is zero.
		if(goalPos == posA) {
			goalPos = posB;
		} else {
			goalPos = posA;
		}
		currentSpeed = Random.Range(minSpeed, maxSpeed);

		SetFlipState();
		UpdateSpineAnimationState();
		spineAnimationState.SetAnimation(0, moveAnimationName, true);
	}
}
