/*
 * Shows the level menu: levels below the saved UnlockedLevels count get their lock hidden and
 * their button enabled. Choosing a level saves its index as "Levels" and loads GamePlay after a
 * short delay.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.UI;



public class LevelSelection : MonoBehaviour

{

		private AudioScript mAudioScript;

		public GameObject[] LevelButtons;

		public GameObject[] Locks;

		private int unlockedLevels;

	public GameObject loadingIMG;

	void Awake(){

		AdManager.instence.ShowInterstitial ();

	}

		void Start ()

        {
		AdManager.instence.InitialAds ();
				AudioListener.volume = 1;

			Time.timeScale = 1;

				unlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");

				// Hides the locks of unlocked levels; UnlockedLevels passes Locks.Length after the last level.
				for (int i = 0; i < Locks.Length; i++) {
						if (i < unlockedLevels) {
								
								Locks [i].SetActive (false);

					}

						}


				// Loops over StaticVariables.MaxLevels, not the array length, so LevelButtons
				// needs that many entries; with UnlockedLevels at 3, buttons 0 to 2 are enabled.
				for (int i = 0; i < StaticVariables.MaxLevels; i++) {

						if (i < unlockedLevels) {
								LevelButtons [i].GetComponent<Button> ().enabled = true;

						} else {
					LevelButtons [i].GetComponent<Button> ().enabled = false;
				}
				}
	}
		
		public void LevelFun(int LevelNo)
        {
		AudioScript.Instance.ButtonSound ();
	
		loadingIMG.SetActive (true);
				
			PlayerPrefs.SetInt("Levels",LevelNo);

		// The half-second wait runs on scaled time, which Start set to 1, so it completes.
		StartCoroutine( Loading ());

			

		}

	IEnumerator Loading(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("GamePlay");


	}

	public void backbtnfun(){
		AudioScript.Instance.ButtonSound ();
		Application.LoadLevel ("VehicleSelection");
	}

	

	

}
