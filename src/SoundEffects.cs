using UnityEngine;

/// <summary>
/// Plays short sounds through the music object's AudioSource without stopping the music.
/// </summary>
public class SoundEffects : MonoBehaviour {
	public void playSound(AudioClip sound){
		GetComponent<AudioSource> ().PlayOneShot (sound);
	}
}
