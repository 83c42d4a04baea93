/*
 * Toggles a highlight on ButtonCanvas. The first swapSprite call makes the highlight opaque and
 * turns the TransperancyIMAGE fader off; the next makes it transparent with the fader on, and so
 * on alternately. loadBeginnerLevel loads level_1 when at least one level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SwitchBackground : MonoBehaviour, IPointerClickHandler
{
		Image buttonHighlight;
		TransperancyIMAGE fader;
		bool isPressed = false;

		void Start(){
			buttonHighlight = GameObject.Find("ButtonCanvas").GetComponent<UnityEngine.UI.Image>();
			fader = GameObject.Find("ButtonCanvas").GetComponent<TransperancyIMAGE>();
		}

		void Update(){
		
		}

		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
		}

		public void swapSprite(){
				Color buttonColor = buttonHighlight.color;
			
				if(isPressed){
				buttonColor.a = 0f;
				fader.enabled = true;
				}else{
				buttonColor.a = 1f;
				fader.enabled = false;
				}
				
				buttonHighlight.color = buttonColor;
				isPressed = !isPressed;


		}

	/// <summary>
	/// Loads level 1, which is always unlocked.
	/// </summary>
	public void loadBeginnerLevel(){
		if (PlayerData.reference.unlockedLevels >= 1) {
						Application.LoadLevel ("level_1");
				}
	}


}
