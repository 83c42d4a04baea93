/*
 * Shows and hides the menu on this object. It registers with panZoomHandler, so a click on the
 * background closes it when canLoseFocus is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToggleMenu : MonoBehaviour, IBackClickHandler
{

		public bool canLoseFocus = true;

		void Start ()
		{
				if (panZoomHandler.reference != null)
						panZoomHandler.reference.addClickListener (this);
				else
						Debug.LogError (gameObject.name + " could not find panZoomHandler; unable to listen for background touches");

		}

		void Update ()
		{

		}

		public void closeIfOpen ()
		{
				if (gameObject.activeSelf) {
						gameObject.SetActive (!gameObject.activeSelf);
				} 
		}

		/// <summary>
		/// When this object also carries a LevelLoader, its page is rebuilt after every toggle,
		/// with initialisePage before refreshLevelSelect.
		/// </summary>
		public void toggle ()
		{
				gameObject.SetActive (!gameObject.activeSelf);
				LevelLoader ll = gameObject.GetComponent<LevelLoader> ();
				if (ll != null) {
						print ("Toggling levelLoader");
						ll.initialisePage ();
						ll.refreshLevelSelect ();
				}
		}

		public void OnBackClick (PointerEventData eventData)
		{
				if (canLoseFocus && gameObject.activeSelf)
						gameObject.SetActive (false);
		}
}
