using UnityEngine;

/// <summary>
/// Loops a hand sprite diagonally up from the start point, hides it briefly past finishY, then
/// resets.
/// </summary>
public class MoveHand : MonoBehaviour {
	//stuff for start position and end position of the hand
	public float startX;
	public float startY;
	public float finishX;
	public float finishY;
	//moving speed
	public float speed=60;
	
	//stuff for waiting cycle
	private float currentWait;
	private float waitTime=0.2f;
	private bool waiting;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//only continue updating cycle is it's not waiting
		if(!waiting){
			Vector3 pos = GetComponent<RectTransform>().localPosition;
			//if the hand has gone past the finish then wait
			if(pos.y>finishY){
				GetComponent<SpriteRenderer>().enabled=false;
				waiting=true;
			}else{
				//else keep moving the hand
				gameObject.transform.position = new Vector3(gameObject.transform.position.x+(speed*Time.deltaTime*0.9f),gameObject.transform.position.y+(speed*Time.deltaTime), gameObject.transform.position.z);
			}
		}else{
			//if wait has commenced, check if the wait time is over, then go back to the start position and look visible
			currentWait+=Time.deltaTime;
			if(currentWait>waitTime){
				GetComponent<SpriteRenderer>().enabled=true;
				gameObject.transform.position = new Vector3 (startX, startY, gameObject.transform.position.z);
				waiting=false;
				currentWait=0;
			}
		}
	}
		
}
