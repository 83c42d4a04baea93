using UnityEngine;

/// <summary>
/// Holds a sprite for the map screen but draws nothing.
/// </summary>
public class MapScreenManager : MonoBehaviour {
	public Sprite buttonImage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
	}
}
