/*
 * A swimming creature that starts at a random point inside its rectangle and always heads for a
 * point just outside one of its edges, turned to face the way it moves.
 */
using UnityEngine;

public class EnvironmentJellyFishObj : EnvironmentObj {

	public float minX = 0f;
	public float maxX = 0f;
	public float minY = 0f;
	public float maxY = 0f;

	public override void SetInitPos() {
		transform.position = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));
	}


	public override void StartMove() {
		state = STATE.MOVE;
		goalPos = GetGoalPos();
		currentSpeed = Random.Range(minSpeed, maxSpeed);
		SetRotationToGoalPos();
		UpdateSpineAnimationState();
		spineAnimationState.SetAnimation(0, moveAnimationName, true);
	}

	private Vector2 GetGoalPos() {
		float x = 0f;
		float y = 0f;

		// Half the time the goal lies left or right of the box at a random height, otherwise above
		// or below it at a random x; with minX -2 the left goal is x -2.5.
		if(Random.Range(0, 2) == 0) {
			if(Random.Range(0, 2) == 0) {
				x = minX - 0.5f;
			} else {
				x = maxX + 0.5f;
			}
			y = Random.Range(minY, maxY);
		} else {
			x = Random.Range(minX, maxX);
			if(Random.Range(0, 2) == 0) {
				y = minY - 0.5f;
			} else {
				y = maxY + 0.5f;
			}
		}

		return new Vector2(x, y);
	}

	private void SetRotationToGoalPos() {
		var direction = (new Vector3(goalPos.x, goalPos.y, 0) - transform.position).normalized;
		// The object's up axis is turned toward the goal, where the other subclasses flip their
		// scale instead.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
	}
}
