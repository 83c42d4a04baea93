using UnityEngine;

/// <summary>
/// A block that travels back and forth along x.
/// </summary>
public class MoveBlockHorizontal : MoveBlock {
	//true while the block travels left
	public bool left;

	protected override float along { get { return transform.position.x; } }
	protected override bool rising { get { return !left; } set { left = !value; } }

	protected override Vector2 withVelocity(Vector2 velocity, float axisVelocity){
		return new Vector2 (axisVelocity, velocity.y);
	}
}
