/*
 * Runs the player's egg as a four-state machine. The egg is Idle while aimed with the arrow keys
 * and Rolled after Up launches it under 2D physics. It becomes Splat when its health reaches zero
 * and Nested when it hits the Finish trigger. setState accepts only Idle to Rolled, Rolled to
 * Nested or Splat, and Splat to Idle, logging anything else and leaving the state unchanged. While
 * rolling, the egg is a 3D mesh whose crack texture depends on lives and health; after splatting
 * it becomes an animated sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class eggMovement : MonoBehaviour
{
    public float rollForce = 1000.0f;
    public float turnSpeed = 50.0f;
    public uint maxHealth = 5;
    /// <summary>
    /// Assigned in each instance's Start, so it points at the most recently started egg.
    /// </summary>
    public static eggMovement reference;

    private EggState state;
    private AudioClip deathSound;
    private bool isFirstFrameOfSplat;
    private Vector3 startPos;
    private float startRot;
    private float eggFadeTimer;

    private GameObject eggMesh;
	private MeshRenderer meshRenderer;
	private SpriteRenderer sprRenderer;
	private Animator anim;
	private Rigidbody2D rBody;

    public uint health { get; private set; }

	void Start ()
	{
        reference = this;
		
        eggMesh = GameObject.Find("eggMesh");
        if(!eggMesh)
            Debug.LogError("No 3D mesh attached to the egg");

		meshRenderer = eggMesh.GetComponent<MeshRenderer>();
        if(!meshRenderer)
            Debug.LogError("No Mesh Renderer attached to the egg mesh");
		
		sprRenderer = GetComponent<SpriteRenderer>();
		if(!sprRenderer)
			Debug.LogError ("No Sprite Renderer attached to the egg");
		
        anim = GetComponent<Animator>();
		if(!anim)
			Debug.LogError("No Animator attached to the egg");

		rBody = GetComponent<Rigidbody2D>();
		if(!rBody)
			Debug.LogError("No RigidBody2D attached to the egg");
		
		deathSound = Resources.Load ("Music/SFX/Dead", typeof(AudioClip)) as AudioClip;

        // The spawn position and z-rotation are captured once here, and reset returns the egg to
        // them.
        health = maxHealth;
        startPos = GetComponent<RectTransform>().position;
        startRot = GetComponent<RectTransform>().rotation.eulerAngles.z;

        sprRenderer.enabled = false;

        // updateTexture reads gameManager.reference.lives, so the game manager must already be set
        // up when the egg starts.
        updateTexture();
	}

    public EggState getState()
    {
        return state;
    }

    public void setState(EggState newState)
    {
        switch (state)
        {
            case EggState.Idle:
                transitionFromIdle(newState);
                break;
            case EggState.Rolled:
                transitionFromRolled(newState);
                break;
            case EggState.Splat:
                transitionFromSplat(newState);
                break;
            case EggState.Nested:
                transitionFromNested(newState);
                break;
            default:
                Debug.LogError("Egg has managed to get into some freaky new state somehow...");
                break;
        }
    }

    private void transitionFromIdle(EggState newState)
    {
        switch (newState)
        {
            case EggState.Rolled:
                // Launching hands the camera to the egg, swaps the sprite for the 3D mesh and lets
                // physics move the body.
                Camera.main.GetComponent<CameraScaling>().cameraTarget = gameObject;
                sprRenderer.enabled = false;
				meshRenderer.enabled = true;
				rBody.isKinematic = false;

                state = EggState.Rolled;
                break;
            default:
                Debug.LogError("Attempting to move egg from 'Idle' to a state other than 'Rolled'. Requested state was " + newState);
                break;
        }
    }

    private void transitionFromRolled(EggState newState)
    {
        switch (newState)
        {
			case EggState.Nested:
				// Nesting stops the body and straightens the mesh; Update then holds the egg above
				// the nest every frame.
				rBody.velocity = Vector2.zero;
				eggMesh.transform.rotation = Quaternion.identity;
				rBody.angularVelocity = 0.0f;
				rBody.isKinematic = false;

				state = EggState.Nested;

				break;
            case EggState.Splat:
				SoundEffects soundEffects = GameObject.Find("GameMusic").GetComponent<SoundEffects>();
				soundEffects.playSound(deathSound);
	
                // Splat shows the sprite, replays BigSplat from its start at normal speed, and
                // freezes the body as kinematic so it stays where it broke.
                sprRenderer.enabled = true;
                meshRenderer.enabled = false;

				anim.speed = 1.0f;
				anim.Play("BigSplat", anim.GetLayerIndex("Base Layer"), 0.0f);
				rBody.velocity = Vector2.zero;
				rBody.angularVelocity = 0.0f;
				rBody.isKinematic = true;

				transform.rotation = Quaternion.identity;

                sprRenderer.color = Color.white;
                isFirstFrameOfSplat = true;

                state = EggState.Splat;
                break;
            default:
                Debug.LogError("Attempting to move egg from 'Rolled' to a state other than 'Nested' or 'Splat'");
                break;
        }
    }

    private void transitionFromSplat(EggState newState)
    {
        switch (newState)
        {
            case EggState.Idle:
                reset();

                state = EggState.Idle;
                break;
            default:
                Debug.LogError("Attempting to move egg from 'Splat' to a state other than 'Idle'");
                break;
        }
    }

    private void transitionFromNested(EggState newState)
    {
        Debug.LogError("Attempting to move egg from 'Nested' to any other state; 'Nested' is final. Requested state: "+newState);
    }

	void Update ()
	{
        switch (getState())
        {
            case EggState.Idle:
                // While Idle, the sprite fades in and the body is held still, so only the arrow
                // keys turn the egg; turnSpeed is in degrees per second.
                restartFade();

                rBody.velocity = Vector3.zero;

                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    transform.Rotate(Vector3.back, -turnSpeed * Time.deltaTime);
                }

                if (Input.GetKey(KeyCode.RightArrow))
                {
                    transform.Rotate(Vector3.back, turnSpeed * Time.deltaTime);
                }

                // Launching is a one-shot impulse along the egg's facing, applied on the frame the
                // key is pressed, once Rolled has made the body non-kinematic.
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    setState(EggState.Rolled);
                    rBody.AddForce(transform.up * rollForce);
                }

                break;
            case EggState.Rolled:
                if (!sprRenderer.enabled)
                {
                    // The facing follows the velocity: moving straight up, (0, 1), gives 90 - 90 =
                    // 0 degrees, so no rotation; moving right, (1, 0), gives -90.
                    Vector2 velocity = rBody.velocity;

                    // Manual translation and rotation (Manual here simply denotes that it is not controlled by the Unity engine) of the parent (2D) object and child 3D object respectively

                    // Parent
                    float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg - 90.0f; // The subtraction of 90 here is required because we have a PERPENDICULAR forward vector
                                                                                                        // relative to how the 2D object is modeled in Unity (up as forward).

                    transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                    // Child
                    float circumference = 2.0f * transform.localScale.x * Mathf.PI;
                    // The rolling radius is taken as 1.5 times the x scale. With scale 1 the
                    // circumference is 3π, so a speed of 3π units per second turns the mesh 360
                    // degrees per second.
                    circumference *= 1.5f;

                    float rotationsPerSecond = velocity.magnitude / circumference;
                    eggMesh.transform.Rotate(360.0f * rotationsPerSecond * Time.deltaTime, 0.0f, 0.0f);

                    updateTexture();
                }

             
                if (Input.GetKey(KeyCode.Space))
                {
                    crack(health);
                }

                break;
            case EggState.Splat:
			
                // Death is reported once BigSplat is no longer the current animator state, except
                // on the first Splat frame, before the animator may show it. notifyOfEggDeath is
                // called on each such frame while the state stays Splat.
                AnimatorStateInfo animInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Base Layer"));
				if(animInfo.IsName("BigSplat"))
				{
					isFirstFrameOfSplat = false;
				}
				else if(isFirstFrameOfSplat)
				{
					isFirstFrameOfSplat = false;
				}
				else
				{
					gameManager.reference.notifyOfEggDeath();
				}

                break;
            case EggState.Nested:
                // Snaps the egg 12 units above the object named Nest every frame, keeping it in
                // place after the finish.
                Vector3 targetPos = GameObject.Find("Nest").GetComponent<RectTransform>().position;
                gameObject.GetComponent<RectTransform>().position = new Vector3(targetPos.x, targetPos.y + 12.0f, targetPos.z);
                break;
            default:
                Debug.LogError("Egg has managed to get into some freaky new state somehow...");
                break;
        }
	}

    public void reset()
    {
        this.health = this.maxHealth;
        eggMesh.transform.rotation = Quaternion.identity;

        transform.position = startPos;
        transform.rotation=Quaternion.Euler(0f,0f,startRot);
        rBody.velocity = Vector2.zero;
        rBody.angularVelocity = 0.0f;

        sprRenderer.enabled = false;
        meshRenderer.enabled = true;
        updateTexture();
    }

    public void crack(uint damage)
    {
        // Damage counts only while rolling; hits while idle, splatted or nested are ignored.
        if (getState () != EggState.Rolled)
            return;

        // Clamping avoids unsigned underflow: damage 3 against health 2 gives 0 rather than
        // wrapping to a huge value.
        if (damage >= health)
            this.health = 0;
        else
            this.health -= damage;

        if (this.health == 0)
            setState(EggState.Splat);

    }

    private void updateTexture()
    {
        string prefix;
        string shortPrefix;

        // Lives pick the texture set: 3 uses Med, 2 Small and 1 Big; any other count logs and
        // leaves the current texture.
        switch( gameManager.reference.lives )
        {
            case 3:
                prefix = "Med";
                shortPrefix = "med";
                break;
            case 2:
                prefix = "Small";
                shortPrefix = "small";
                break;
            case 1:
                prefix = "Big";
                shortPrefix = "big";
				break;
            default:
                Debug.LogError( "Attempting to retrieve texture while lives value is invalid" );
                return;
        }

        // Maps health to crack stages 0 to 3. With maxHealth 5, health 5 gives 3 - 15/5 = 0,
        // health 3 gives 3 - 9/5 = 2, and health 1 or 0 gives 3.
        uint stage = 3 - (health * 3) / maxHealth;

        string textureName = "Textures/" + prefix + "/crack_" + stage + "_egg_" + shortPrefix + "_1024";
        Texture myTexture = Resources.Load(textureName, typeof(Texture)) as Texture;
        meshRenderer.material.mainTexture = myTexture;
    }

    private void restartFade()
    {
        float totalFadeTime = 1.0f;
        // Alpha rises with elapsed time, e.g. 0.5 after half a second. Once the timer passes one
        // second, it stays fully opaque and stops counting.
        if (eggFadeTimer > totalFadeTime) {
						sprRenderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);	// alpha is reset to 100% once fade is complete
		} else {
						eggFadeTimer += Time.deltaTime;
						sprRenderer.color = new Color(1.0f, 1.0f, 1.0f, eggFadeTimer / totalFadeTime);
				}

    }

    void OnCollisionEnter2D (Collision2D coll)
	{
        // Only wall hits crack the egg, one point each, and crack ignores them unless the egg is
        // rolling.
        if (coll.transform.tag == "InteriorWall" || coll.transform.tag == "ExteriorWall")
        {
            crack(1);
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (getState() != EggState.Rolled)
        {
            return;
        }

        // Nested is set before endLevel, so the egg has left Rolled and later wall hits or
        // triggers are ignored.
        if (collision.gameObject.tag == "Finish")
        {
			setState(EggState.Nested);
            gameManager.reference.endLevel(true);
        }
    }
}
