using UnityEngine;

/// <summary>
/// Keeps the main camera over its target, at the camera's own depth, while a target is set.
/// </summary>
public class CameraScaling : MonoBehaviour {
	public GameObject cameraTarget;

	// Update is called once per frame
	void Update () {
		if (cameraTarget != null) {
			repositionCamera ();
		}
	}

	//put the camera over the target
	public void repositionCamera(){
		Vector3 target = cameraTarget.transform.position;
		transform.position = new Vector3 (target.x, target.y, transform.position.z);
	}
}
