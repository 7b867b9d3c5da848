using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Holds the splash for one second before the main menu.
		Invoke ("Next",1.0f);

	}
	void Next(){
		Application.LoadLevel ("MainMenu");

	}
	    

}
