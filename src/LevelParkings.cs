/*
 * Resets the shared NextPoint counter and paints every parking point red when the level starts.
 */
using UnityEngine;

public class LevelParkings : MonoBehaviour {

	public GameObject[] Points;

	public static int NextPoint=0;
	// Use this for initialization
	void Start () {
		NextPoint = 0;
		for (int i = 0; i < Points.Length; i++) {
			Points [i].GetComponent<MeshRenderer>().material.color=Color.red;

		}
	}

}
