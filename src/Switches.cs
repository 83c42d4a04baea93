using UnityEngine;

/// <summary>
/// Each switch drives one linked object; the behaviour chosen decides which movement component that
/// object must carry, and a missing one throws in Start or on press.
/// </summary>
public class Switches : MonoBehaviour {
	public GameObject linkedObject;
	public enum behaviour {rotate, moveX, moveY, stopX, stopY, toggle, destroy}
	public behaviour onSwitch;
	public Sprite pressed;
	public AudioClip pressedSound;
	public AudioClip releasedSound;

	private Sprite unpressed;
	bool switchTriggered;
	SoundEffects se;
	// Use this for initialization
	void Start () {
		// Kept so a second press can restore the sprite the switch started with.
		unpressed = GetComponent<SpriteRenderer>().sprite;
		se = GameObject.Find ("GameMusic").GetComponent<SoundEffects> ();
		if (se == null) {
			Debug.LogError ("Couldn't find sound effects component for use by switch");
		}
		//setup the init state of the linked object
		switch (onSwitch) {
		//movement X
		case behaviour.moveX:
			//linked object will stop moving, stand still and velocity set to 0
			linkedObject.GetComponent<MoveBlockHorizontal> ().setMoving (false);
			// Only the axis this switch controls is zeroed, so gravity or other motion on the
			// other axis is kept.
			linkedObject.GetComponent<Rigidbody2D>().velocity=new Vector2(0f, linkedObject.GetComponent<Rigidbody2D>().velocity.y);
			break;
		//movement Y
		case behaviour.moveY:
			//linked object will stop moving, stand still and velocity set to 0
			linkedObject.GetComponent<MoveBlockVertical> ().setMoving (false);
			linkedObject.GetComponent<Rigidbody2D>().velocity=new Vector2(linkedObject.GetComponent<Rigidbody2D>().velocity.x, 0f);
			break;
		//stop X movement 
		case behaviour.stopX:
			break;
		//stop Y movement
		case behaviour.stopY:
			break;
		//rotation
		case behaviour.rotate:
			linkedObject.GetComponent<rotateBlock> ().setRotate (false);
			linkedObject.GetComponent<Rigidbody2D> ().angularVelocity = 0f;
			break;
		//destroy when player lands on it
		case behaviour.destroy:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D collision){
		// Only a rolled egg counts; the egg in any other state passes over without pressing.
		if (collision.gameObject.tag == "Player" && GameObject.Find("Egg").GetComponent<eggMovement>().getState()==EggState.Rolled) {
			// Every qualifying entry flips the state, so the switch behaves as a toggle rather
			// than a hold button.
			switchTriggered=!switchTriggered;
			if(switchTriggered){
				GetComponent<SpriteRenderer>().sprite=pressed;
				// Pressed switches are drawn at 0.95 alpha and released ones at 0.6.
				GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0.95f);
				se.playSound(pressedSound);
			}else{
				GetComponent<SpriteRenderer>().sprite=unpressed;
				GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0.6f);
				se.playSound(releasedSound);
			}
			//determine what should happen when the  switch is pressed.
			switch (onSwitch) {
			//movement X - turn movement on or off
			case behaviour.moveX:
				linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(!linkedObject.GetComponent<MoveBlockHorizontal>().getMoving());
				break;
			//movement Y - turn movement on or off
			case behaviour.moveY:
				linkedObject.GetComponent<MoveBlockVertical>().setMoving(!linkedObject.GetComponent<MoveBlockVertical>().getMoving());
				break;
			//rotation - turn rotation on or off
			case behaviour.rotate:
				linkedObject.GetComponent<rotateBlock>().setRotate(!linkedObject.GetComponent<rotateBlock>().getRotate());
				break;
			//destroy the object
			case behaviour.destroy:
				// After this the linked object is gone, so a later press reaching another case
				// that reads linkedObject would fail.
				Destroy(linkedObject);
				break;
			case behaviour.stopX:
				linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(!linkedObject.GetComponent<MoveBlockHorizontal>().getMoving());
				// Once the player stops the block by hand, its synchronizer is turned off so it no
				// longer follows the reference block.
				if(linkedObject.GetComponent<Synchronizer>()!=null){
					linkedObject.GetComponent<Synchronizer>().enabled=false;
				}
				break;
			case behaviour.stopY:
				linkedObject.GetComponent<MoveBlockVertical>().setMoving(!linkedObject.GetComponent<MoveBlockVertical>().getMoving());
				if(linkedObject.GetComponent<Synchronizer>()!=null){
					linkedObject.GetComponent<Synchronizer>().enabled=false;
				}
				break;
			case behaviour.toggle:
				// The new active state is read straight after, so reactivated blocks are set
				// moving again below.
				linkedObject.SetActive(!linkedObject.activeSelf);
				if(linkedObject.GetComponent<Synchronizer>()!=null){
					linkedObject.GetComponent<Synchronizer>().enabled=false;
				}
				if(linkedObject.GetComponent<MoveBlockHorizontal>()!=null && linkedObject.activeSelf){
					linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(true);
				}
				if(linkedObject.GetComponent<MoveBlockVertical>()!=null && linkedObject.activeSelf){
					linkedObject.GetComponent<MoveBlockVertical>().setMoving(true);
				}
				if(linkedObject.GetComponent<rotateBlock>()!=null && linkedObject.activeSelf){
					linkedObject.GetComponent<rotateBlock>().setRotate(true);
				}
				break;
			}
		}
	}
}
