using UnityEngine;

/// <summary>
/// Spins by angular velocity of twice speed, negated, so a positive speed turns clockwise.
/// </summary>
public class rotateBlock : MonoBehaviour {
	public float speed;
	private bool rotating=true;

	//start or stop the block spinning
	public void setRotate(bool rot){
		if(rot){
			GetComponent<Rigidbody2D>().angularVelocity=-speed*2f;
		}else{
			GetComponent<Rigidbody2D>().angularVelocity=0f;
		}
		rotating=rot;
	}

	//returns whether the block is currently spinning
	public bool getRotate(){
		return rotating;
	}

	// Use this for initialization
	void Start () {
		// Blocks start spinning unless something calls setRotate(false) first.
		if(rotating){
			GetComponent<Rigidbody2D>().angularVelocity=-speed*2f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
