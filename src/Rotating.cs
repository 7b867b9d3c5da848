using UnityEngine;

public class Rotating : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Spins 8 degrees per second about local y, independent of frame rate.
		gameObject.transform.Rotate ( 0,8.0f*Time.deltaTime,0);

	}
}
