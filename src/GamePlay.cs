/*
 * Runs one level of the driving game. On start it shows the vehicle and level chosen through saved
 * PlayerPrefs, moves the player to that level's spawn point and sets the level's countdown. Each
 * frame it freezes time and hides the controls while the pause menu or objective screen is open;
 * otherwise it counts down the shared static targetTime and shows it as mm:ss. A run ends by
 * writing Earning, Time and a GameOver reason to PlayerPrefs and loading the GameOver scene. That
 * happens as a crash when time runs out, or through SuccessFun, which PlayerScript calls at the
 * finish point.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
        public GameObject pauseButton;
        public GameObject pauseMenu;
	
        public GameObject[] vehicles;
        public GameObject[] Levels;
        public Text TimeText;
        public Transform[] Positions;
        public GameObject insufficientCash;
        public Text TotalEarnig;
        public GameObject Loading;
        [HideInInspector]
        public GameObject Vehicle;
        /// <summary>
        /// Static, so the value survives scene reloads; setLevelValues overwrites it in Start and
        /// on refuel, and a level index without a case keeps whatever value was left.
        /// </summary>
        public static float targetTime = 180.0f;
        [HideInInspector]
        public GameObject CameraTarget;
	[HideInInspector]
	public bool isPause;
	[HideInInspector]
	public bool gameOver;
        [HideInInspector]
        public int cameraPosition;
        public GameObject Player;
        public GameObject Controls;
	
        [HideInInspector]
        public bool startPosition;
        [HideInInspector]
        public bool endPosition;
        [HideInInspector]
        public int earning;
        public GameObject ObjectiveScreen;
        public Text objText;
        public GameObject tractorCam;
        public GameObject TractorCameraBtn;
        public GameObject mainCameraBtn;
        public GameObject mainCamera;

        void Start()
        {
                AdManager.instence.InitialAds ();

                objText.text = "Avoid from Wall and Car and Go to Destination";

                Player = GameObject.FindWithTag("Player");
                // Key "v" selects vehicles 0 to 3; each branch activates one of the five and
                // deactivates the rest, so the array needs at least five entries.
                if(PlayerPrefs.GetInt("v")==0){
                vehicles[0].SetActive(true);
                vehicles[1].SetActive(false);
                vehicles[2].SetActive(false);
                vehicles[3].SetActive(false);
                vehicles[4].SetActive(false);
                        Vehicle=vehicles[0];
                }
                if(PlayerPrefs.GetInt("v")==1){
                        print(PlayerPrefs.GetInt("Vehicle2"));
                vehicles[0].SetActive(false);
                vehicles[1].SetActive(true);
                vehicles[2].SetActive(false);
                vehicles[3].SetActive(false);
                vehicles[4].SetActive(false);
                        Vehicle=vehicles[1];
                }
                if(PlayerPrefs.GetInt("v")==2){
                vehicles[0].SetActive(false);
                vehicles[1].SetActive(false);
                vehicles[2].SetActive(true);
                vehicles[3].SetActive(false);
                vehicles[4].SetActive(false);
                        Vehicle=vehicles[2];
                }
                if(PlayerPrefs.GetInt("v")==3){
                vehicles[0].SetActive(false);
                vehicles[1].SetActive(false);
                vehicles[2].SetActive(false);
                vehicles[3].SetActive(true);
                vehicles[4].SetActive(false);
                        Vehicle=vehicles[3];
                }
                // This branch reads the key "Vehicle" and picks index 4 when it holds 5; it runs
                // last, so it overrides a choice made from "v". If neither key matches, Vehicle
                // stays unassigned.
                if (PlayerPrefs.GetInt("Vehicle") == 5) {
                        vehicles [0].SetActive (false);
                        vehicles [1].SetActive (false);
                        vehicles [2].SetActive (false);
                        vehicles [3].SetActive (false);
                        vehicles [4].SetActive (true);
                        Vehicle = vehicles [4];
                }
                tractorCam = GameObject.FindWithTag("OtherCamera");

                // Only the level whose index equals the saved "Levels" value is activated; other
                // levels keep their scene state, and an out-of-range index activates none.
                for (int i = 0; i < Levels.Length; i++) {
					if (i == PlayerPrefs.GetInt ("Levels")) {
						Levels [i].SetActive (true);
					}
                }

                // Positions is indexed like Levels, so entry n is the spawn pose for level n.
                for (int j = 0; j < Positions.Length; j++) {
					if (j == PlayerPrefs.GetInt ("Levels")) {
						Player.transform.position = Positions [j].position;
						Player.transform.rotation = Positions [j].rotation;
					}
                }

                ObjectiveScreen.SetActive(true);
                earning = 500;
                TotalEarnig.text = " $ "+PlayerPrefs.GetInt ("TotalEarning");

                // Resets the time scale, which a pause in an earlier run may have left at 0.
                Time.timeScale = 1;

                setLevelValues();

                cameraPosition = 1;
        }
        void Update()
        {
                // Both are looked up by tag every frame, so the camera toggles below use whichever
                // objects currently carry the tags.
                Player = GameObject.FindWithTag("Player");
                tractorCam = GameObject.FindWithTag("OtherCamera");
                // The second check runs after this one, so whenever either panel is open the frame
                // ends with controls hidden and a time scale of 0; Time.deltaTime is then 0 on
                // later frames, so the countdown holds.
                if (!pauseMenu.activeInHierarchy||!ObjectiveScreen.activeInHierarchy)
                {
                        targetTime -= Time.deltaTime;
                        Controls.SetActive(true);
                        Time.timeScale = 1;
                }
                if (pauseMenu.activeInHierarchy||ObjectiveScreen.activeInHierarchy)
                {
                                Controls.SetActive(false);
                                Time.timeScale = 0;
                }
                TimeText.text = ToMinutesSecondsClock(targetTime);
                // Clamping keeps the clock at "00:00" instead of showing a negative value.
                if (targetTime <= 0)
                {
						targetTime = 0;
                }
                // Runs every frame while the time is at zero, ending the run as a crash.
                if (targetTime<= 0) {
						FuelNoButton ();
                }
        }
        /// <summary>
        /// Passes the reward and the remaining whole seconds to the GameOver scene; 73.6 s left
        /// saves Time as 73.
        /// </summary>
        public void SuccessFun() {
            PlayerPrefs.SetInt("Earning",earning);
                PlayerPrefs.SetInt("Time",(int)targetTime);
                PlayerPrefs.SetString("GameOver","LevelComplete");
		Application.LoadLevel("GameOver");
        }
        /// <summary>
        /// Spending 50 from the saved total resumes play and restarts the level's full countdown.
        /// The check is strict: a total of exactly 50 shows the insufficient-cash panel, while 120
        /// becomes 70.
        /// </summary>
        public void FuelYesButton()
        {
                if (PlayerPrefs.GetInt("TotalEarning") > 50) {
                        PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - 50);
                        resumeFunction ();
                        setLevelValues ();
                        Time.timeScale = 1;
                } else {
                        insufficientCash.SetActive (true);
                }
        }
        /// <summary>
        /// Also reached from PlayerScript when the damage bar empties and from Update when time
        /// runs out; it records a crash with zero earning and time.
        /// </summary>
        public void FuelNoButton()
        {
                PlayerPrefs.SetInt("Earning",0);
                PlayerPrefs.SetInt("Time", 0);
                PlayerPrefs.SetString ("GameOver","Crash");
		Application.LoadLevel("GameOver");
        }
        public void OkButton()
        {
                PlayerPrefs.SetInt("Earning",0);
                PlayerPrefs.SetInt("Time", 0);
                PlayerPrefs.SetString ("GameOver","Crash");
		Application.LoadLevel("GameOver");
        }
        /// <summary>
        /// Update also sees the open pause menu and keeps time frozen until resumeFunction or
        /// Resume hides it.
        /// </summary>
        public void pauseFunction()
        {
                AudioListener.volume = 0;
		Time.timeScale =0;
                pauseMenu.SetActive(true);
                targetTime -= Time.deltaTime;
                AdManager.instence.ShowInterstitial ();

        }
        public void resumeFunction()
        {
                AudioListener.volume = 1;
                AudioScript.Instance.ButtonSound();
                Time.timeScale = 1;
                AdManager.instence.InitialAds ();

                pauseMenu.SetActive(false);

                
        }
        public void MenuMenu()
        {
                AudioScript.Instance.ButtonSound();
                AudioListener.volume = 1;
                Application.LoadLevel("MainMenu");
        }
        /// <summary>
        /// Unlike resumeFunction, this leaves the time scale alone; Update restores it to 1 on the
        /// next frame if the objective screen is also closed.
        /// </summary>
        public void Resume()
        {
                AudioListener.volume = 1;
		AudioScript.Instance.ButtonSound();
                pauseMenu.SetActive(false);
        }
        /// <summary>
        /// Reloading the scene runs Start again, which resets the timer through setLevelValues.
        /// </summary>
        public void RestartFunction()
        {
                AudioListener.volume = 1;
		AudioScript.Instance.ButtonSound();
                Application.LoadLevel("GamePlay");
        }



        /// <summary>
        /// Closing the objective screen lets Update unfreeze time and start the countdown.
        /// </summary>
        public void Ok()
        {
                AudioScript.Instance.ButtonSound();
                ObjectiveScreen.SetActive(false);
                Controls.SetActive(true);
        }

        /// <summary>
        /// Maps the saved level index to its time limit in seconds; level 9 gives 350 s, shown as
        /// "05:50". Indexes outside 0 to 21 leave targetTime unchanged.
        /// </summary>
        private void setLevelValues() {
                switch(PlayerPrefs.GetInt("Levels")){
	    case 0:
		targetTime = 90.0f;
		break;
	    case 1:
		targetTime = 200.0f;
		break;
	    case 2:
		targetTime = 240.0f;
		break;
	    case 3:
		targetTime = 250.0f;
		break;
	    case 4:
		targetTime = 250.0f;
		break;
	    case 5:
		targetTime = 280.0f;
		break;
	    case 6:
		targetTime = 280.0f;
		break;
	    case 7:
		targetTime = 300.0f;
		break;
	    case 8:
		targetTime = 300.0f;
		break;
	    case 9:
		targetTime = 350.0f;
		break;
	    case 10:
		targetTime = 180.0f;
		break;
	    case 11:
		targetTime = 180.0f;
		break;
	    case 12:
		targetTime = 180.0f;
		break;
	    case 13:
		targetTime = 180.0f;
		break;
	    case 14:
		targetTime = 180.0f;
		break;
	    case 15:
		targetTime = 240.0f;
		break;
	    case 16:
		targetTime = 200.0f;
		break;
	    case 17:
		targetTime = 200.0f;
		break;
	    case 18:
		targetTime = 200.0f;
		break;
	    case 19:
		targetTime = 200.0f;
		break;
	    case 20:
		targetTime = 200.0f;
		break;
	    case 21:
		targetTime = 230.0f;
		break;

                }

        }
        /// <summary>
        /// Minutes are not capped at 60: 3725 seconds gives "62:05".
        /// </summary>
        private string ToMinutesSecondsClock(float seconds)
        {
                // The cast binds before the division, so minutes come from whole seconds by
                // integer division: 125.7 gives 2 minutes and a remainder of 5.7, shown as
                // "02:05".
                var secs = seconds % 60;
                int minutes = (int)seconds / 60;
                return ToDualDigit(minutes) + ":" + ToDualDigit((int)secs);
        }
        /// <summary>
        /// Drops the seconds part when it is zero: 120 gives "02Minutes", 125 gives "02Min, 05Sec".
        /// </summary>
        private string ToMinutesSeconds(float seconds)
        {

                var secs = seconds % 60;
                int minutes = (int)seconds / 60;

                if (ToDualDigit((int)secs) != "00")
                        return ToDualDigit(minutes) + "Min, " + ToDualDigit((int)secs) + "Sec";
                else
                        return ToDualDigit(minutes) + "Minutes";
        }

        /// <summary>
        /// Pads values below 10 with one leading zero, so 7 becomes "07".
        /// </summary>
        private string ToDualDigit(int value)
        {
                if (value < 10)
                        return "0" + value.ToString();
                else
                        return value.ToString();
        }
        /// <summary>
        /// Switches rendering from the main camera to the one tagged OtherCamera and swaps which
        /// toggle button is visible; BasicCamera reverses all four steps.
        /// </summary>
        public void TractorCamera(){
      mainCamera.GetComponent<Camera> ().enabled = false;
                tractorCam.GetComponent<Camera>().enabled = true;
			mainCameraBtn.SetActive (true);
			TractorCameraBtn.SetActive (false);
        }
        public void BasicCamera(){
				mainCamera.GetComponent<Camera>().enabled=true;
                tractorCam.GetComponent<Camera>().enabled=false;
				mainCameraBtn.SetActive (false);
				TractorCameraBtn.SetActive (true);
        }

}
