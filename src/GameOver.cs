/*
 * Shows the end screen chosen by the GameOver string in PlayerPrefs, plays the matching sound,
 * calls the ad helper, unlocks the next level on a first clear and banks the round's earnings.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GameObject crash, timeUp, levelComplete, restartButton, mainMenuButton, nextButton, loading;
    public Text earningTxt, timeTxt;
    public GameObject dialog, dialogYesButton, dialogNoButton;
    public int totalEarning;

    void Start()
    {
        AdManager.instence.InitialAds();

        // The three checks compare one stored string, so at most one panel appears; any other
        // value shows none, yet earnings are still added below.
        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            AdManager.instence.ShowUnityAd();
            AdManager.instence.InitialAds();
            AudioScript.Instance.LevelFailSound();
            timeUp.SetActive(true);

        }
        if (PlayerPrefs.GetString("GameOver") == "Crash")
        {
            AdManager.instence.ShowUnityAd();
            AdManager.instence.InitialAds();
            AudioScript.Instance.LevelFailSound();
            crash.SetActive(true);
        }
        if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {
            AdManager.instence.ShowChartBoost();
            AdManager.instence.InitialAds();
            AudioScript.Instance.LevelsuccessSound();
            levelComplete.SetActive(true);
            // Unlocks only when the cleared level is the newest one: UnlockedLevels 5 with Levels
            // 4 gives 6, while replaying level 2 changes nothing.
            if (PlayerPrefs.GetInt("UnlockedLevels") - 1 == PlayerPrefs.GetInt("Levels"))
            {
                PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels") + 1);

            }
        }

        // Every time this scene starts, Earning is added once more to TotalEarning.
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
        PlayerPrefs.SetInt("TotalEarning", totalEarning);

        timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
        earningTxt.text = " $ " + PlayerPrefs.GetInt("Earning");

    }

    private void loadLevel()
    {
        if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Levels"))
        {
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        }
        // Advances the stored level index before GamePlay is loaded again.
        PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
        Application.LoadLevel("GamePlay");
    }


    public void MenuButton()
    {
        AudioScript.Instance.ButtonSound();
        // Time.timeScale persists across scene loads, so a paused game would stay frozen in the
        // next scene without this.
        Time.timeScale = 1.0f;
        Application.LoadLevel("MainMenu");
    }

    public void NextButton()
    {
        AudioScript.Instance.ButtonSound();
        Time.timeScale = 1.0f;
        Application.LoadLevel("LevelSelection");
    }

    public void RestartButton()
    {
        AudioScript.Instance.ButtonSound();
        Time.timeScale = 1.0f;
        Application.LoadLevel("GamePlay");
    }

    public void RateusYesBtn()
    {
        AudioScript.Instance.ButtonSound();
        // Only Yes records the RateUs flag; otherwise both buttons just hide the dialog.
        PlayerPrefs.SetInt("RateUs", 1);
        dialog.SetActive(false);
    }
    public void RateusNoBtn()
    {
        AudioScript.Instance.ButtonSound();
        dialog.SetActive(false);
    }


}
