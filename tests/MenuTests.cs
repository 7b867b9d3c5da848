/*
 * Walks the game from launch through the Splash, MainMenu, VehicleSelection and LevelSelection
 * scenes, checking timed scene changes, saved keys and console output. Tests that never call Open
 * start in Splash, where the base constructor leaves them. Picks made in the menus are handed on
 * through PlayerPrefs keys, which later scenes read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashHoldsOneSecondThenOpensTheMenu()
    {
        // Splash holds for one second: at 0.9 seconds it is still showing, and at 1.0 the menu
        // opens.
        Run("wait 0.9");
        Assert.Equal("Splash", Engine.Scene);
        Run("wait 0.1");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void FirstLaunchUnlocksLevelOneAndKeepsLaterProgress()
    {
        Open("MainMenu");
        // With no saved key, the menu unlocks level 1 and logs its two ad calls to the output.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Contains("ad ShowInterstitial", Output);
        Assert.Contains("ad InitialAds", Output);

        // An existing value of 4 is kept rather than reset to 1.
        Open("MainMenu", ("UnlockedLevels", 4));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void PlaySoundsThenOpensVehicleSelectionAfterOneAndAHalfSeconds()
    {
        Open("MainMenu");
        // The button sound plays at once, but the scene changes only at 1.5 seconds: 1.46 is still
        // MainMenu.
        Run("click OnClickPlay", "wait 1.46");
        Assert.Contains("sound button", Output);
        Assert.Equal("MainMenu", Engine.Scene);
        Run("wait 0.04");
        Assert.Equal("VehicleSelection", Engine.Scene);
    }

    [Fact]
    public void MoreAndRateOpenTheStudioPage()
    {
        Open("MainMenu");
        Run("click More", "click Rate");
        // Both buttons open the same page, so that line appears twice.
        Assert.Equal(2, Output.Split('\n').Count(l => l.Trim() == "open http://www.gamestudio.example/privacy-policy/"));
    }

    [Fact]
    public void SettingsOpenCloseAndPickOneSteeringMode()
    {
        Open("MainMenu");
        Run("click SettingBtn");
        Assert.True(Get("SettingDialogue").activeSelf);
        // The steering modes exclude each other: each pick clears the other flag, and BtnControl
        // clears both.
        Run("click SteeringControl");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Run("click TiltControl");
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Run("click BtnControl");
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering || RCC_Settings.Instance.useAccelerometerForSteering);
        Run("click CrossBtn");
        Assert.False(Get("SettingDialogue").activeSelf);
    }

    [Fact]
    public void VehicleSelectionShowsSpinsWrapsAndHandsOnTheShownCar()
    {
        Open("VehicleSelection");
        // The selection screen starts on Car2, the only clone showing.
        Assert.Equal(new[] { "Car2(Clone)" }, Engine.Objects.Where(g => g.name.EndsWith("(Clone)") && g.activeInHierarchy).Select(g => g.name));
        Run("wait 3");
        Assert.True(Get("Car2(Clone)").transform.eulerAngles.y > 0);
        Assert.InRange(Get("PowerBar1").transform.localScale.x, 0.4f, 0.6f);
        Assert.Equal(1, Get("PowerBar3").transform.localScale.x);

        // From Car2, three Next clicks go through Car3 and Car4 and wrap to Car1, and Previous
        // wraps back to Car4.
        Run("click NxtBtn", "click NxtBtn", "click NxtBtn");
        Assert.True(Get("Car1(Clone)").activeSelf);
        Run("click PreviousBtn");
        Assert.True(Get("Car4(Clone)").activeSelf);
        Assert.False(Get("Car1(Clone)").activeSelf);
        Run("click SelectBtn");
        Assert.Equal("LevelSelection", Engine.Scene);
        // Car4 is stored as "v" 3, and GamePlay turns that into Vehicle4.
        Assert.Equal(3, PlayerPrefs.GetInt("v"));

        Open("GamePlay", ("Levels", 0));
        Assert.Equal(new[] { "Vehicle4" }, Engine.Objects.Where(g => g.name.StartsWith("Vehicle") && g.activeInHierarchy).Select(g => g.name));
    }

    [Fact]
    public void CarStandTurnsAFifthOfADegreeEachFrame()
    {
        Open("VehicleSelection");
        Run("wait 0.98");
        // Open's 0.02 seconds plus 0.98 make one second, and 10 degrees at a fifth of a degree per
        // frame is 50 frames.
        Assert.Equal(10, Get("CarStand").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void LevelSelectionEnablesUnlockedLevelsAndOpensTheChosenOne()
    {
        // With 2 unlocked, buttons up to 2 are enabled without a lock, and button 3 is disabled
        // and locked.
        Open("LevelSelection", ("UnlockedLevels", 2));
        Assert.True(Get("LevelButton2").GetComponent<Button>().enabled);
        Assert.False(Get("LevelButton3").GetComponent<Button>().enabled);
        Assert.False(Get("Lock2").activeSelf);
        Assert.True(Get("Lock3").activeSelf);

        // The choice is saved and the loading image shows at once, but the scene changes only at
        // 0.5 seconds.
        Run("click LevelFun 1", "wait 0.48");
        Assert.True(Get("LoadingImage").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
        Assert.Equal("LevelSelection", Engine.Scene);
        Run("wait 0.04");
        Assert.Equal("GamePlay", Engine.Scene);

        Open("LevelSelection");
        Run("click backbtnfun");
        Assert.Equal("VehicleSelection", Engine.Scene);
    }

    [Fact]
    public void LevelSelectionAfterTheLastLevelHidesEveryLock()
    {
        // A count of 11 unlocked levels unlocks every level up to MaxLevels.
        Open("LevelSelection", ("UnlockedLevels", 11));
        for (int i = 1; i <= StaticVariables.MaxLevels; i++)
        {
            Assert.False(Get("Lock" + i).activeSelf);
            Assert.True(Get("LevelButton" + i).GetComponent<Button>().enabled);
        }
    }

    [Fact]
    public void ResetClearsRunStateAndRestoresTime()
    {
        Open("MainMenu");
        // These statics are set directly so that reset has something to clear.
        StaticVariables.ScoreCount = 5;
        StaticVariables.Speed = 3;
        StaticVariables.GameOver = StaticVariables.onetime = true;
        Time.timeScale = 0;
        Run("click reset");
        Assert.Equal(0, StaticVariables.ScoreCount);
        Assert.Equal(0, StaticVariables.Speed);
        Assert.False(StaticVariables.GameOver || StaticVariables.onetime);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DestructorGoesAfterItsTimeoutFreeingItsChildren()
    {
        // Logo is destroyed between 0.48 and 0.52 seconds after launch. Its child StudioName
        // survives with no parent.
        Run("wait 0.48");
        Assert.NotNull(GameObject.Find("Logo"));
        Run("wait 0.04");
        Assert.Null(GameObject.Find("Logo"));
        Assert.Null(GameObject.Find("StudioName").transform.parent);
    }
}
