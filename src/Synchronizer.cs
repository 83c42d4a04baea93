using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Drives this block's position from how far a reference block sits from its midpoint, scaled by
/// the ratio of the two travel distances.
/// </summary>
public class Synchronizer : MonoBehaviour {
	//the object that this object will be synced to
	public GameObject referenceObject;
	//a flag that tells this to perform it's movement in the opposite direction
	public bool flipMotionAroundMidpoint;
	//an offset that this object can tag onto its position
	public int positionOffset;
	//should this moveblock operate on it's horizontal movement
	public bool affectHorizontal;
	//should this block's movement match up with the reference block's horizontal movement (or vertical)
	public bool basedOnHorizontal;
	//should this block's movement direction be opposite to the reference object.
	public bool flipDirection;
	//components used when checking horizontal or vertical movement
	private MoveBlockHorizontal mbh;
	private MoveBlockVertical mbv;
	private MoveBlockHorizontal refmbh;
	private MoveBlockVertical refmbv;
	//used to disable movement on this gameobject and purely act based on the movement of the other object
	void Start () {
		// Only logged; Update will still throw on the missing reference.
		if (referenceObject == null) {
			//if the referenceblock is not filled, theres nothing to reference and this component cant work
			Debug.LogError ("no reference object was provided to synchroniser");
				}
		//if this block is meant to affect horizontal movement, get its horizontal movement component to update its position later
		if (affectHorizontal) {
			mbh=GetComponent<MoveBlockHorizontal>();
			if(mbh==null){
				//there needs to be a horizontal movement component on the object if it affect horizontal movement
				Debug.LogError ("synchronizer attempting to synchronize horizontal movement when block cant move horizontally");
			}
		} else {
			//if it affects vertical, get its vertical movement component to update its position later
			mbv=GetComponent<MoveBlockVertical>();
			if(mbv==null){
				//there needs to be a vertical movement component on the object if it affect vertical movement
				Debug.LogError ("synchronizer attempting to synchronize vertical movement when block cant move vertically");
			}
		}
		//if this block is meant to be based on the reference's horizontal movement, get its horizontal movement component
		if (basedOnHorizontal) {
			refmbh=referenceObject.GetComponent<MoveBlockHorizontal>();
			if(refmbh==null){
				//there needs to be a horizontal movement component on the object if is based on its horizontal movement
				Debug.LogError ("synchronizer attempting to reference horizontal movement when reference block cant move horizontally");
			}
		} else {
			//if this block is meant to be based on the reference's vertical movement, get its vertical movement component
			refmbv=referenceObject.GetComponent<MoveBlockVertical>();
			if(refmbv==null){
				//there needs to be a vertical movement component on the object if is based on its vertical movement
				Debug.LogError ("synchronizer attempting to reference vertical movement when reference block cant move vertically");
			}
		}
	}

	void Update(){
		//calculation for setting the position of this object
		float posFromMidpoint;
		float posWithSpeedAdjustment;
		float posWithDirection;
		//if there is a horizontal movement involved
		if(basedOnHorizontal){
			//standard formula for movement of block, distance of reference object from it's midpoint
			posFromMidpoint=refmbh.transform.position.x-refmbh.getMidpoint();
			//if this block should move in opposite direction it's reference...
			if(flipMotionAroundMidpoint){
				posFromMidpoint*=-1f;
			}
			//if reference object leaning left, make this lean right.
			if(refmbh.left){
				// The offset is added on one travel direction and subtracted on the other.
				posWithDirection=positionOffset;
			}else{
				posWithDirection=-positionOffset;
			}
			//if this block is affecting horizontal movement as well, divide offset by reference object's total movement distance then times it by this object's total movement distance
			if(affectHorizontal){
				// Example: offset 2, this distance 6, reference distance 3 gives 4 from this
				// block's midpoint. A reference distance of zero divides by zero.
				posWithSpeedAdjustment= posFromMidpoint * mbh.getDistance() / refmbh.getDistance();
				//depending on whether or not it's based on horizontal position of vertical position of referenec object
				//check if the blocks are performing their movement in the same direction, otherwise do not update the position
				if(mbh.left==refmbh.left!=flipDirection){
					transform.position=new Vector2(mbh.getMidpoint()+posWithSpeedAdjustment+posWithDirection,transform.position.y);
				}
			}else{
				//calculate position off midpoint with reference object's midpoint.
				posWithSpeedAdjustment= posFromMidpoint * mbv.getDistance() / refmbh.getDistance();
				if(mbv.up==refmbh.left!=flipDirection){
					transform.position=new Vector2(transform.position.x,mbv.getMidpoint()+posWithSpeedAdjustment+posWithDirection);
				}
			}
		}else{
			// Same scheme as above, using the reference block's vertical offset.
			posFromMidpoint=refmbv.transform.position.y-refmbv.getMidpoint();
			if(flipMotionAroundMidpoint){
				posFromMidpoint*=-1f;
			}
			//if reference object is moving up, make this lean right.
			if(refmbv.up){
				posWithDirection=positionOffset;
			}else{
				posWithDirection=-positionOffset;
			}			
			if(affectHorizontal){
				posWithSpeedAdjustment= posFromMidpoint * mbh.getDistance() / refmbv.getDistance();
				if(mbh.left==refmbv.up!=flipDirection){
					transform.position=new Vector2(mbh.getMidpoint()+posWithSpeedAdjustment+posWithDirection,transform.position.y);
				}
			}else{
				posWithSpeedAdjustment= posFromMidpoint * mbv.getDistance() / refmbv.getDistance();
				if(mbv.up==refmbv.up!=flipDirection){
					transform.position=new Vector2(transform.position.x,mbv.getMidpoint()+posWithSpeedAdjustment+posWithDirection);
				}
			}
		}
	}
}
