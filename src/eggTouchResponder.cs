/*
 * Turns a short drag on an idle egg into a launch velocity, and a click on a rolled egg into a
 * crack. Drags come in through Unity's event interfaces and also through the Back interfaces,
 * which panZoomHandler calls and which feed the same handlers. A private flick state tells a
 * single-drag flick apart from a pan begun by a second drag. Update keeps this body on the egg and
 * sizes the touch circle by egg state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Callbacks that panZoomHandler invokes on registered listeners; this class registers for begin,
/// drag and end only.
/// </summary>
public interface IBackBeginDragHandler{
	void OnBackBeginDrag (PointerEventData eventData);
}
public interface IBackDragHandler{
	void OnBackDrag (PointerEventData eventData);
}
public interface IBackEndDragHandler{
	void OnBackEndDrag (PointerEventData eventData);
}
public interface IBackClickHandler{
	void OnBackClick (PointerEventData eventData);
}
public interface IBackScrollHandler{
	void OnBackScroll (PointerEventData eventData);
}

public class eggTouchResponder : MonoBehaviour, IBackBeginDragHandler, IBackDragHandler, IBackEndDragHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private eggMovement egg;
	private CircleCollider2D cc2d;

	enum FlickState
	{
		Idle,
		Flicking,
		Panning
	};
	private FlickState flickState;
	private Vector2 maxDragForce;
	private float lastDragTime;
	private Vector2 flickStartPos;
	private float flickStartTime;

	//called when drag first begins
	public void OnBeginDrag(PointerEventData eventData) {
		// A second begin while Flicking means another touch joined, so the gesture becomes a pan
		// and no flick data is recorded.
		switch (flickState) {
		case FlickState.Idle:
			flickState = FlickState.Flicking;
			break; //continue without returning (it's a valid state)
		case FlickState.Flicking:
			flickState = FlickState.Panning;
			return; //return immediately (it's an invalid state)
		case FlickState.Panning:
			return; //return immediately (it's an invalid state)
		default:
			Debug.LogError("Unknown flick state: " + flickState);
			break; //continue without returning (it's a recoverable error)
		}

		// Flick start data is recorded only for an idle egg.
		EggState currentState = egg.getState();
		if (currentState == EggState.Idle) {
			lastDragTime = Time.time;
			maxDragForce = new Vector2(0, 0);
			flickStartPos = eventData.position;
			flickStartTime = Time.time;
		}
	}

	//called on drag
	public void OnDrag(PointerEventData eventData) {
		if (flickState != FlickState.Flicking) {
			return;
		}
	}

	//called after drag
	public void OnEndDrag(PointerEventData eventData) {
		switch (flickState) {
		case FlickState.Idle:
			Debug.LogError("Unexpectedly received EndDrag event when no touches should be registered");
			return;
		case FlickState.Flicking:
			break; //continue without returning (it's a valid state)
		case FlickState.Panning:
			//pan handler should use it's own OnEndDrag
			if (panZoomHandler.reference.numCurrentTouches() == 0) {
				flickState = FlickState.Idle;
			}
			return;
		default:
			Debug.LogError("Unknown flick state: " + flickState);
			return;
		}

		// Reset first, so the state returns to Idle even when no launch follows.
		flickState = FlickState.Idle;

		EggState currentState = egg.getState();
		if (currentState != EggState.Idle) {
			return;
		}

		// Only flicks lasting 0.05 to 3 seconds count; a near-zero dt would make the division
		// below enormous.
		float dt = Time.time - flickStartTime;
		const float upperThreshold = 3.0f;
		const double lowerThreshold = 0.05;
		if (dt > upperThreshold || dt < lowerThreshold) {
			return;
		}
		// Pixels per second, capped at 800 and raised to 500 when under 300: 100 px in 0.5 s gives
		// 200, which becomes 500, and 1000 px gives 2000, which becomes 800.
		Vector2 vel = (eventData.position - flickStartPos) / dt;
		vel = Vector2.ClampMagnitude(vel, 800);
		float len = vel.magnitude;
		if (len == 0) {
			return;
		} else if (len < 300) {
			vel *= (500 / len);
		}

		// Setting Rolled blocks further flicks until the egg is Idle again.
		egg.GetComponent<Rigidbody2D>().velocity = vel;
		egg.setState(EggState.Rolled);
	}

	//called when a touch is released
	public void OnPointerClick(PointerEventData eventData) {
		// Only a rolled egg cracks on click, and it passes its full health.
		EggState currentState = egg.getState();
		if (currentState != EggState.Rolled) {
			return;
		}

		egg.crack(egg.health);
	}

	private void setIdleTouchRadius() {
		cc2d.radius = 2;
	}

	/// <summary>
	/// World units per screen pixel, floored at 1, times 5: with orthographic size 5 on a 1000 px
	/// screen this is 0.01, floored to 1, so the radius is 5.
	/// </summary>
	private void setRolledTouchRadius() {
		float worldUnitHeight = 2 * Camera.main.orthographicSize;
		float worldUnitToPixel = worldUnitHeight / Screen.height;
		float unitSize = Mathf.Max(worldUnitToPixel, 1);
		cc2d.radius = unitSize * 5.0f;
	}

	// Use this for initialization
	void Start () {
		flickState = FlickState.Idle;
		egg = transform.parent.gameObject.GetComponent<eggMovement>();
		if (!egg) {
			Debug.LogError("Unable to find eggMovement component in parent object");
		}

		cc2d = GetComponent<CircleCollider2D>();
		if (!cc2d) {
			Debug.LogError("No CircleCollider2D attached to the eggTouchResponder");
		}

		if (panZoomHandler.reference != null) {
			panZoomHandler.reference.addBeginDragListener(this);
			panZoomHandler.reference.addDragListener(this);
			panZoomHandler.reference.addEndDragListener(this);
		} else {
			Debug.LogError("No panZoomHandler found, please attach one to the background image");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps this child's body on the egg's body each frame.
		Rigidbody2D rb = GetComponent<Rigidbody2D>();
		Rigidbody2D eggRB = transform.parent.GetComponent<Rigidbody2D>();
		rb.position = eggRB.position;

		if (egg.getState() == EggState.Idle) {
			setIdleTouchRadius();
		} else {
			setRolledTouchRadius();
		}
	}

	private void OnDestroy() {
		if (panZoomHandler.reference != null) {
			panZoomHandler.reference.removeBeginDragListener(this);
			panZoomHandler.reference.removeDragListener(this);
			panZoomHandler.reference.removeEndDragListener(this);
		}
	}

	//panZoomHandler event notification
	//called when drag first begins
	public void OnBackBeginDrag(PointerEventData eventData) {
		OnBeginDrag(eventData);
	}
	//called on drag
	public void OnBackDrag(PointerEventData eventData) {
		OnDrag(eventData);
	}
	//called after drag
	public void OnBackEndDrag(PointerEventData eventData) {
		OnEndDrag(eventData);
	}
}
