using UnityEngine;

//used for temporarily restarting the level after the player clicks the restart level option
public class RestartLevel {
	
	//restart level
	public void restart(){
		// Reloads by name, so it needs a scene of that name in the build.
		Application.LoadLevel(Application.loadedLevelName);
	}
}
