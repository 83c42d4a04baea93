/*
 * Pulses a sprite's alpha up and down between minAlpha and maxAlpha.
 */
using UnityEngine;

public class starGlow : MonoBehaviour {
	private SpriteRenderer sprRenderer;
	public float minAlpha = 0.0f;
	private float fadeChangeSpeed = 0.01f;
	public float rate = 0.005f;
	public float maxAlpha = 1.0f;
	
	// Use this for initialization
	void Start () {
		sprRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		Color fadeSprite = sprRenderer.color;
		fadeSprite.a += fadeChangeSpeed;
		sprRenderer.color = fadeSprite;
		if (fadeSprite.a <= minAlpha) {
			// The step is recomputed only at a bound, so until then it stays 0.01; at 60 fps, rate
			// 0.005 gives about 0.017 per frame.
			fadeChangeSpeed = rate * Time.deltaTime * 200;
		}
		if (fadeSprite.a >= maxAlpha) {
			fadeChangeSpeed = -rate * Time.deltaTime * 200;
		}
	}
}
