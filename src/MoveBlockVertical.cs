using UnityEngine;

/// <summary>
/// A block that travels back and forth along y.
/// </summary>
public class MoveBlockVertical : MoveBlock {
	//true while the block travels up
	public bool up;

	protected override float along { get { return transform.position.y; } }
	protected override bool rising { get { return up; } set { up = value; } }

	protected override Vector2 withVelocity(Vector2 velocity, float axisVelocity){
		return new Vector2 (velocity.x, axisVelocity);
	}
}
