/*
 * Tracks the player vehicle's damage bar and the level triggers it drives through. Each hit on an
 * obstacle or traffic car drains a fifth of the bar, and an empty bar ends the run through
 * GamePlay.FuelNoButton. Checkpoints turn LevelParkings points green, caves toggle a camera
 * water-drop filter, and the finish point ends the level as a success three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class PlayerScript : MonoBehaviour
{

	public GameObject Levels;
    void Start()
    {
        img.fillAmount = 1.0f;
		Levels=GameObject.FindWithTag("LevelParking");

    }
	public Image img;
	void Update(){
		Levels=GameObject.FindWithTag("LevelParking");

	}

    public void OnCollisionEnter(Collision col)
    {


        #region cars
        if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "TrafficCar")
        {
            img.fillAmount -= 0.2f;
        }

		// Checked on every collision, so once the bar reaches zero the next contact of any kind
		// ends the run again. Five float steps of 0.2 leave about 3e-8, so just above zero is empty.
		if (img.fillAmount <= 0.001f) {
			Camera.main.GetComponent<GamePlay> ().FuelNoButton ();

		}
        #endregion
    }
    public void OnTriggerEnter(Collider col)
    {
		if (col.gameObject.tag == "FinishingPoint") {
			print("Yes Collider");
			col.gameObject.transform.GetChild(0).gameObject.SetActive (true);
			Camera.main.GetComponent<SmoothFollow>().enabled=false;
			// Success runs three seconds later, with the follow camera left disabled meanwhile.
			Invoke ("Success", 3.0f);

		}
		if (col.gameObject.tag == "CheckPoint") {
			
			col.gameObject.SetActive (false);
			// Points are coloured in the order checkpoints are reached, not by which checkpoint
			// was hit: the first one touched turns Points[0] green, the second Points[1].
			Levels.GetComponent<LevelParkings> ().Points [LevelParkings.NextPoint].GetComponent<MeshRenderer> ().material.color = Color.green;
			LevelParkings.NextPoint += 1;
		}

		if (col.gameObject.tag == "Cave") {
			Camera.main.GetComponent<CameraFilterPack_AAA_WaterDrop> ().enabled=true;

		}

    }
	public void OnTriggerExit(Collider col)
	{
	
		if (col.gameObject.tag == "Cave") {
			Camera.main.GetComponent<CameraFilterPack_AAA_WaterDrop> ().enabled=false;

		}

	}

    private void Success()
    {
		MonoBehaviour.print ("Successssssssssssssssss");
        Camera.main.GetComponent<GamePlay>().SuccessFun();
    }
}
