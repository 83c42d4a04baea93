using UnityEngine;

/// <summary>
/// Travels back and forth along y at speed over a total distance centred on its midpoint, the
/// position it starts from, through its Rigidbody2D's velocity.
/// </summary>
public class MoveBlockVertical : MonoBehaviour {
	public float speed;
	public float distance;
	//true while the block travels up
	public bool up;
	private float midpoint;
	private bool moving=true;

	// Use this for initialization
	void Start () {
		midpoint = transform.position.y;
	}

	// Update is called once per frame
	void Update () {
		if (!moving) {
			return;
		}
		//turn round at either end
		if (transform.position.y <= midpoint - distance / 2f) {
			up = true;
		} else if (transform.position.y >= midpoint + distance / 2f) {
			up = false;
		}
		Rigidbody2D rb = GetComponent<Rigidbody2D> ();
		rb.velocity = new Vector2 (rb.velocity.x, up ? speed : -speed);
	}

	//start or stop the block; a stopped block stands still on y
	public void setMoving(bool move){
		moving = move;
		if (!moving) {
			Rigidbody2D rb = GetComponent<Rigidbody2D> ();
			rb.velocity = new Vector2 (rb.velocity.x, 0f);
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
