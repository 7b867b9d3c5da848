/*
 * Drives the main menu: it makes sure the first level is unlocked, loads vehicle selection after a
 * delay on Play, and sets the steering mode through the RCC_Settings flags.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

    public GameObject SettingDialogue;
		void Awake() {
			AdManager.instence.ShowInterstitial ();
			
		}

	void Start(){

		AdManager.instence.InitialAds ();	

		// On a first run this sets UnlockedLevels to 1, so LevelSelection enables only the first
		// level button.
		if (!PlayerPrefs.HasKey ("UnlockedLevels"))
				PlayerPrefs.SetInt ("UnlockedLevels", 1);

		
	}


    public void OnClickPlay ()


        {
				
				// Invoke delays run on scaled time, so the scale is reset to 1 first; at 0 the
				// scene would never load.
				Time.timeScale = 1;
				AudioScript.Instance.ButtonSound ();

			Invoke ("LoadVehicleSelection",1.5f);
        }
	void LoadVehicleSelection(){
		
		Application.LoadLevel ("VehicleSelection");
	}
    
  
    public void More ()
    {

		AudioScript.Instance.ButtonSound ();

		Application.OpenURL ("http://www.gamestudio.example/privacy-policy/");

    }
    public void Rate()

    {

		AudioScript.Instance.ButtonSound ();

		Application.OpenURL ("http://www.gamestudio.example/privacy-policy/");
    }


    public void SettingBtn()
    {
		AudioScript.Instance.ButtonSound ();

        SettingDialogue.SetActive(true);
       
    }

    /// <summary>
    /// Each of the three control buttons leaves at most one steering flag set: both off for
    /// buttons, wheel only, or tilt only.
    /// </summary>
    public void BtnControl()
    {
		
		AudioScript.Instance.ButtonSound ();

        RCC_Settings.Instance.useAccelerometerForSteering = false;

        RCC_Settings.Instance.useSteeringWheelForSteering = false;


    }

    public void SteeringControl()
    {
		AudioScript.Instance.ButtonSound ();

        RCC_Settings.Instance.useSteeringWheelForSteering = true;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
    }


    public void TiltControl()
    {
		AudioScript.Instance.ButtonSound ();

        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = true;
    }
    public void CrossBtn()
    {
		AudioScript.Instance.ButtonSound ();

        SettingDialogue.SetActive(false);
    }





}
