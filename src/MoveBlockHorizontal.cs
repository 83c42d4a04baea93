using UnityEngine;

/// <summary>
/// Travels back and forth along x at speed over a total distance centred on its midpoint, the
/// position it starts from, through its Rigidbody2D's velocity.
/// </summary>
public class MoveBlockHorizontal : MonoBehaviour {
	public float speed;
	public float distance;
	//true while the block travels left
	public bool left;
	private float midpoint;
	private bool moving=true;

	// Use this for initialization
	void Start () {
		midpoint = transform.position.x;
	}

	// Update is called once per frame
	void Update () {
		if (!moving) {
			return;
		}
		//turn round at either end
		if (transform.position.x <= midpoint - distance / 2f) {
			left = false;
		} else if (transform.position.x >= midpoint + distance / 2f) {
			left = true;
		}
		Rigidbody2D rb = GetComponent<Rigidbody2D> ();
		rb.velocity = new Vector2 (left ? -speed : speed, rb.velocity.y);
	}

	//start or stop the block; a stopped block stands still on x
	public void setMoving(bool move){
		moving = move;
		if (!moving) {
			Rigidbody2D rb = GetComponent<Rigidbody2D> ();
			rb.velocity = new Vector2 (0f, rb.velocity.y);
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
