using UnityEngine;

/// <summary>
/// Travels back and forth along one axis at speed over a total distance centred on its midpoint,
/// the position it starts from, through its Rigidbody2D's velocity. It starts moving unless
/// setMoving(false) comes first.
/// </summary>
public abstract class MoveBlock : MonoBehaviour {
	public float speed;
	public float distance;
	private float midpoint;
	private bool moving=true;

	//the position along the block's axis
	protected abstract float along { get; }
	//true while the block travels towards the higher end of its axis
	protected abstract bool rising { get; set; }
	//the body's velocity with its axis part replaced
	protected abstract Vector2 withVelocity(Vector2 velocity, float axisVelocity);

	// Use this for initialization
	void Start () {
		midpoint = along;
	}

	// Update is called once per frame
	void Update () {
		if (!moving) {
			return;
		}
		//turn round at either end
		if (along <= midpoint - distance / 2f) {
			rising = true;
		} else if (along >= midpoint + distance / 2f) {
			rising = false;
		}
		Rigidbody2D rb = GetComponent<Rigidbody2D> ();
		rb.velocity = withVelocity (rb.velocity, rising ? speed : -speed);
	}

	//start or stop the block; a stopped block stands still on its axis
	public void setMoving(bool move){
		moving = move;
		if (!moving) {
			Rigidbody2D rb = GetComponent<Rigidbody2D> ();
			rb.velocity = withVelocity (rb.velocity, 0f);
		}
	}

	public bool getMoving(){
		return moving;
	}

	public float getMidpoint(){
		return midpoint;
	}

	public float getDistance(){
		return distance;
	}
}
