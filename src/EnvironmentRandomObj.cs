/*
 * Wanders between random points inside a rectangle, flipping its scale to face each new goal.
 */
using UnityEngine;

public class EnvironmentRandomObj : EnvironmentObj {

	public float minX = 0f;
	public float maxX = 0f;
	public float minY = 0f;
	public float maxY = 0f;

	public override void SetInitPos() {
		transform.position = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
	}

	public override void StartMove() {
		state = STATE.MOVE;
		// Start and goals come from the same box, so the creature stays inside it.
		goalPos = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
		currentSpeed = Random.Range(minSpeed, maxSpeed);
	
		SetFlipState();
		UpdateSpineAnimationState();
		spineAnimationState.SetAnimation(0, moveAnimationName, true);
	}
}
