/*
 * At start, moves each object tagged Background, Button or Menu to sibling index 100, 2 or 1. That
 * sets the UI draw order, since later siblings draw over earlier ones; the passes run in that
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenderOrder : MonoBehaviour {
		GameObject[] background;
		GameObject[] button;
		GameObject[] menu;

		void Start(){
		background = GameObject.FindGameObjectsWithTag("Background");
		foreach(GameObject back in background){
			back.GetComponent<RectTransform>().SetSiblingIndex(100);
		}
		button = GameObject.FindGameObjectsWithTag("Button");
		foreach (GameObject butt in button) {
			butt.GetComponent<RectTransform>().SetSiblingIndex(2);
		}
		menu = GameObject.FindGameObjectsWithTag ("Menu");
		foreach (GameObject men in menu) {
			men.GetComponent<RectTransform>().SetSiblingIndex(1);
		}

		}

		void Update(){
		
		}
}
