/*
 * Each test opens a scene through the GameTest helpers, sometimes with key–value pairs, then
 * drives it with the example program's commands or direct calls. The tests check panel activity,
 * PlayerPrefs, the loaded scene name and the sound and ad lines captured in Output. The last test
 * hosts a TimedObjectActivator in MainMenu to check its timing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class GameOverTests : GameTest
{
    [Fact]
    public void CompletingTheHighestUnlockedLevelUnlocksTheNextAndAddsTheEarning()
    {
        Open("GameOver", ("GameOver", "LevelComplete"), ("UnlockedLevels", 3), ("Levels", 2), ("Earning", 500), ("Time", 42), ("TotalEarning", 100));
        Assert.True(Get("LevelCompletePanel").activeSelf);
        Assert.Contains("sound success", Output);
        Assert.Contains("ad ShowChartBoost", Output);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevels"));
        // The earning is added to the previous total: 100 + 500 = 600.
        Assert.Equal(600, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(" 42 Sec", Get("TimeText").GetComponent<Text>().text);
        Assert.Equal(" $ 500", Get("EarningText").GetComponent<Text>().text);

        // Completing a lower level leaves the unlocked count at 4.
        Open("GameOver", ("Levels", 0));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void LossesShowTheirOwnPanelWithTheFailSound()
    {
        Open("GameOver", ("GameOver", "TimeUp"));
        Assert.True(Get("TimeUpPanel").activeSelf);
        Assert.False(Get("CrashPanel").activeSelf);
        Assert.Contains("sound fail", Output);
        Assert.Contains("ad ShowUnityAd", Output);
        Open("GameOver", ("GameOver", "Crash"));
        Assert.True(Get("CrashPanel").activeSelf);
        Assert.False(Get("LevelCompletePanel").activeSelf);
    }

    [Fact]
    public void ButtonsLeaveAndTheRateUsDialogRecordsOnlyYes()
    {
        Open("GameOver");
        // 1.96 s is 98 frames, just short of the 2-second delay that Scenes gives the rate-us
        // timer.
        Run("wait 1.96");
        Assert.False(Get("RateUsDialog").activeSelf);
        Run("wait 0.02", "click RateusNoBtn");
        Assert.False(Get("RateUsDialog").activeSelf);
        Assert.False(PlayerPrefs.HasKey("RateUs"));
        // The dialog is reopened by hand so that the Yes path can be checked too.
        Get("RateUsDialog").SetActive(true);
        Run("click RateusYesBtn");
        Assert.False(Get("RateUsDialog").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));

        // Time is stopped here so the test can see NextButton put timeScale back to 1.
        Time.timeScale = 0;
        Run("click NextButton");
        Assert.Equal("LevelSelection", Engine.Scene);
        Assert.Equal(1, Time.timeScale);
        Open("GameOver");
        Run("click RestartButton");
        Assert.Equal("GamePlay", Engine.Scene);
        Open("GameOver");
        Run("click MenuButton");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void EveryClipPlaysOnTheCamerasSource()
    {
        Open("GameOver");
        // Each click reaches the same-named public method on the camera's AudioScript, which plays
        // through the camera's single source.
        Run("click ButtonSound", "click LevelsuccessSound", "click LevelFailSound", "click gearSound", "click HornSound");
        foreach (var clip in new[] { "button", "success", "fail", "gear", "horn" }) Assert.Contains("sound " + clip, Output);
    }

    [Fact]
    public void TimedActionsRunAfterTheirDelays()
    {
        Open("MainMenu");
        // These objects register with the engine as they are made, so they belong to the open
        // MainMenu scene.
        var shown = new GameObject("Shown");
        var gone = new GameObject("Gone");
        var timer = new GameObject("Timer");
        // The timer stays inactive while its entries are filled in, so its Awake only runs at
        // SetActive(true), once they are set.
        timer.SetActive(false);
        timer.AddComponent<TimedObjectActivator>().entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Deactivate, delay = 1 },
            new TimedObjectActivator.Entry { target = gone, action = TimedObjectActivator.Action.Destroy, delay = 1 },
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 2 },
        };
        timer.SetActive(true);
        // 49 frames keep both targets, and two more frames pass the 1-second delay.
        Run("wait 0.98");
        Assert.True(shown.activeSelf && gone);
        Run("wait 0.04");
        Assert.False(shown.activeSelf || gone);
        Run("wait 1");
        Assert.Equal("MainMenu", Engine.Scene);
        // The reload builds MainMenu afresh from its builder, so the test-made Timer is gone.
        Assert.Null(GameObject.Find("Timer"));
    }
}
