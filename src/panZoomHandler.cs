/*
 * Receives pointer events from the UI event system on this object and forwards each one to the
 * listener list registered for it. This lets other objects react to touches on the background.
 * Pointer down goes to begin-drag listeners and pointer up to end-drag listeners, while drag,
 * click and scroll go to their own lists. OnBeginDrag and OnEndDrag forward nothing. It also
 * counts the pointers currently held down.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

//PanZoomHandler is really a misnomer
public class panZoomHandler : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IPointerDownHandler, IPointerUpHandler 
{
	/// <summary>
	/// This is a single scene-wide instance. Awake keeps the first instance and logs any duplicate,
	/// and OnDestroy of the kept instance clears the reference.
	/// </summary>
	public static panZoomHandler reference
	{
		get;
		private set;
	}

	/// <summary>
	/// Incremented on each pointer down and decremented on each pointer up, so two fingers on the
	/// background read 2.
	/// </summary>
	private int registeredTouches;
	private List<IBackClickHandler> pointerClickListeners;
	private List<IBackBeginDragHandler> beginDragListeners;
	private List<IBackDragHandler> dragListeners;
	private List<IBackEndDragHandler> endDragListeners;
	private List<IBackScrollHandler> scrollListeners;

	/// <summary>
	/// The lists are created in Awake, so registering only works after it; Start in other scripts
	/// qualifies. The same listener added twice is called twice, and each remove drops one entry.
	/// </summary>
	public void addClickListener(IBackClickHandler listener)
	{
		pointerClickListeners.Add(listener);
	}
	
	public void addBeginDragListener(IBackBeginDragHandler listener)
	{
		beginDragListeners.Add(listener);
	}
	
	public void addDragListener(IBackDragHandler listener)
	{
		dragListeners.Add(listener);
	}
	
	public void addEndDragListener(IBackEndDragHandler listener)
	{
		endDragListeners.Add(listener);
	}
	
	public void addBackScrollListener(IBackScrollHandler listener)
	{
		scrollListeners.Add(listener);
	}
	
	public void removeClickListener(IBackClickHandler listener)
	{
		pointerClickListeners.Remove(listener);
	}
	
	public void removeBeginDragListener(IBackBeginDragHandler listener)
	{
		beginDragListeners.Remove(listener);
	}
	
	public void removeDragListener(IBackDragHandler listener)
	{
		dragListeners.Remove(listener);
	}
	
	public void removeEndDragListener(IBackEndDragHandler listener)
	{
		endDragListeners.Remove(listener);
	}
	
	public void removeScrollListener(IBackScrollHandler listener)
	{
		scrollListeners.Remove(listener);
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		// Listeners must not add or remove click listeners inside OnBackClick, since changing a
		// List during foreach throws InvalidOperationException.
		foreach(IBackClickHandler listener in pointerClickListeners)
			listener.OnBackClick(eventData);
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{

	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		registeredTouches++;
		
		foreach(IBackBeginDragHandler listener in beginDragListeners)
			listener.OnBackBeginDrag(eventData);
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		foreach(IBackDragHandler listener in dragListeners)
			listener.OnBackDrag(eventData);
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{

	}
	
	public void OnPointerUp(PointerEventData eventData)
	{	
		registeredTouches--;
		
		foreach(IBackEndDragHandler listener in endDragListeners)
			listener.OnBackEndDrag(eventData);
	}
	
	public void OnScroll(PointerEventData eventData)
	{
		foreach(IBackScrollHandler listener in scrollListeners)
			listener.OnBackScroll(eventData);
	}
	
	public int numCurrentTouches()
	{
		return registeredTouches;
	}
	
	void Start ()
	{
		
	}
	
	/// <summary>
	/// A duplicate instance still builds its own empty lists. Because reference keeps pointing at
	/// the first instance, listeners registered through reference never reach the duplicate.
	/// </summary>
	public void Awake()
	{
		if(panZoomHandler.reference == null)
		{
			panZoomHandler.reference = this;
		}
		else
		{
			Debug.LogError("An instance of panZoomHandler already exists");
		}
		
		registeredTouches = 0;
		pointerClickListeners = new List<IBackClickHandler>();
		beginDragListeners = new List<IBackBeginDragHandler>();
		dragListeners = new List<IBackDragHandler>();
		endDragListeners = new List<IBackEndDragHandler>();
		scrollListeners = new List<IBackScrollHandler>();
	}
	
	public void OnDestroy()
	{
		if(panZoomHandler.reference == this)
			panZoomHandler.reference = null;
	}
}
