using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu starts hidden, and every showMenu call flips its visibility.
/// </summary>
public class displayOptionsMenu : MonoBehaviour {
		bool optionMenu = false;
		public GameObject menu;
		// Use this for initialization
		void Start () {
				menu.SetActive(optionMenu);
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public void showMenu(){
				optionMenu = !optionMenu;
				menu.SetActive(optionMenu);
		}
}
