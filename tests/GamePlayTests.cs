/*
 * Drives the GamePlay scene through typed commands and checks the level setup, the countdown,
 * damage, checkpoints, the finish, the cave filter, pausing, buying time and the two cameras. Most
 * tests begin with Play, which picks vehicle and level through the "v" and "Levels" keys and
 * closes the objective screen. The outcome of a run is read back from the scene name and from the
 * "GameOver", "Earning", "Time" and "TotalEarning" keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// Reads the countdown label as minutes and seconds, such as "04:09".
    /// </summary>
    static string Timer => Get("TimeText").GetComponent<Text>().text;

    [Fact]
    public void LevelStartsPausedOnItsObjectiveThenOkStartsTheCountdown()
    {
        Open("GamePlay", ("v", 2), ("Levels", 3), ("TotalEarning", 70));
        // "v" 2 shows Vehicle3, so the vehicle index counts from zero.
        Assert.Equal(new[] { "Vehicle3" }, Engine.Objects.Where(g => g.name.StartsWith("Vehicle") && g.activeInHierarchy).Select(g => g.name));
        // Level objects are filtered by their own active flag, and "Levels" 3 leaves only Level4
        // on.
        Assert.Equal(new[] { "Level4" }, Engine.Objects.Where(g => g.name.StartsWith("Level") && g.activeSelf).Select(g => g.name));
        Assert.Equal(Get("Spawn4").transform.position, Get("Player").transform.position);
        Assert.Equal(90, Get("Player").transform.eulerAngles.y, 1);
        Assert.True(Get("ObjectiveScreen").activeSelf);
        Assert.Equal(" $ 70", Get("TotalEarning").GetComponent<Text>().text);
        // The timer is checked again after two seconds to show that the objective screen holds the
        // time scale at 0.
        Assert.Equal("04:09", Timer);
        Run("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("04:09", Timer);

        // The 1.04 second wait is just enough to take one second off the shown time.
        Run("click Ok", "wait 1.04");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("04:08", Timer);
    }

    [Fact]
    public void RunningOutOfTimeEndsTheRunAsCrash()
    {
        Play();
        // The level 0 clock runs out between 89.9 and 90 seconds of play, and the run then ends as
        // a crash rather than a completion.
        Run("wait 89.9");
        Assert.Equal("GamePlay", Engine.Scene);
        Run("wait 0.1");
        Assert.Equal("GameOver", Engine.Scene);
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void HitsDrainTheDamageBarAndAnEmptyBarEndsTheRun()
    {
        Play();
        Run("hit Cave", "hit Obstacle", "hit TrafficCar", "hit Obstacle", "hit TrafficCar");
        // After these five hits the bar reads 0.2, and the next obstacle empties it.
        Assert.Equal(0.2f, Get("DamageBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("GamePlay", Engine.Scene);
        Run("hit Obstacle");
        Assert.Equal("GameOver", Engine.Scene);
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void EachCheckpointGoesOffAndTurnsTheNextPointGreen()
    {
        Play();
        Run("wait 0.02", "enter CheckPoint");
        Assert.False(Get("CheckPoint1").activeSelf);
        // Several objects share the name Point1, so only the active one is checked.
        Assert.Equal(Color.green, Engine.Objects.First(g => g.name == "Point1" && g.activeInHierarchy).GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Color.red, Engine.Objects.First(g => g.name == "Point2" && g.activeInHierarchy).GetComponent<MeshRenderer>().material.color);
        Run("enter CheckPoint");
        Assert.Equal(Color.green, Engine.Objects.First(g => g.name == "Point2" && g.activeInHierarchy).GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void FinishShowsTheSpinningMarkerStopsTheCameraAndCompletesAfterThreeSeconds()
    {
        Play();
        // After one second the marker's yaw reads 8 degrees, and camera following has been
        // switched off.
        Run("enter FinishingPoint", "wait 1");
        var marker = GameObject.Find("FinishMarker");
        Assert.Equal(8, marker.transform.eulerAngles.y, 1);
        Assert.False(Camera.main.GetComponent<SmoothFollow>().enabled);
        // The scene changes three seconds after the finish: 1 + 1.96 seconds is still GamePlay,
        // and 0.04 more reaches GameOver.
        Run("wait 1.96");
        Assert.Equal("GamePlay", Engine.Scene);
        Run("wait 0.04");
        Assert.Equal("GameOver", Engine.Scene);
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(500, PlayerPrefs.GetInt("Earning"));
        // The saved time is the target time cut down to a whole number.
        Assert.Equal((int)GamePlay.targetTime, PlayerPrefs.GetInt("Time"));
    }

    [Fact]
    public void TheCaveTurnsTheWaterDropsOnInsideAndOffOutside()
    {
        Play();
        Run("enter Cave");
        Assert.True(Camera.main.GetComponent<CameraFilterPack_AAA_WaterDrop>().enabled);
        Run("exit Cave");
        Assert.False(Camera.main.GetComponent<CameraFilterPack_AAA_WaterDrop>().enabled);
    }

    [Fact]
    public void PauseMutesAndStopsTimeUntilResumedAndMenuOrRestartLeave()
    {
        Play();
        // Paused for two seconds, the timer still shows "01:29", so the countdown is frozen while
        // the time scale is 0.
        Run("click pauseFunction", "wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("01:29", Timer);
        Run("click resumeFunction", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Get("PauseMenu").activeSelf);

        // The Resume button restores play just as resumeFunction does, and Restart and Menu leave
        // the volume at 1.
        Run("click pauseFunction", "click Resume");
        Assert.False(Get("PauseMenu").activeSelf);
        Assert.Equal(1, AudioListener.volume);
        Run("click RestartFunction");
        Assert.Equal("GamePlay", Engine.Scene);
        Run("click pauseFunction", "click MenuMenu");
        Assert.Equal("MainMenu", Engine.Scene);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void BuyingTimeCostsFiftyOnlyAboveFiftyAndNoOrOkEndsTheRun()
    {
        // Play does not touch TotalEarning, so the balance is set first.
        PlayerPrefs.SetInt("TotalEarning", 51);
        Play();
        // Buying time takes 50 from 51, leaving 1. A second attempt with 1 shows InsufficientCash
        // and leaves the balance unchanged.
        Run("wait 10", "click FuelYesButton");
        Assert.Equal(1, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(90, GamePlay.targetTime);
        Run("click FuelYesButton");
        Assert.True(Get("InsufficientCash").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalEarning"));

        Run("click FuelNoButton");
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
        // A fresh run is started so the OK button is tested separately from the No button.
        Play();
        Run("click OkButton");
        Assert.Equal("GameOver", Engine.Scene);
    }

    [Fact]
    public void OtherCameraAndBackSwapCamerasAndButtons()
    {
        Play();
        Run("click TractorCamera");
        Assert.False(Get("Main Camera").GetComponent<Camera>().enabled);
        Assert.True(Get("OtherCamera").GetComponent<Camera>().enabled);
        Assert.True(Get("MainCameraButton").activeSelf);
        Assert.False(Get("OtherCameraButton").activeSelf);
        Run("click BasicCamera");
        Assert.True(Get("Main Camera").GetComponent<Camera>().enabled);
        Assert.False(Get("OtherCamera").GetComponent<Camera>().enabled);
        Assert.False(Get("MainCameraButton").activeSelf);
        Assert.True(Get("OtherCameraButton").activeSelf);
    }

    [Fact]
    public void CamerasSettleBehindAndAboveTheCarTurningWithIt()
    {
        // Level 3 spawns the car facing yaw 90, so "behind" means lower x.
        Play(level: 3);
        Run("wait 6");
        var car = Get("Player").transform.position;
        AssertNear(new Vector3(car.x - 10, 5, car.z), Get("Main Camera").transform);
        // The main camera settles 10 back and 5 up, the other camera 6 back and 1.5 up.
        AssertNear(new Vector3(car.x - 6, 1.5f, car.z), Get("OtherCamera").transform);
    }

    /// <summary>
    /// Checks each axis within 0.1 and checks that the camera's yaw matches the car's 90 degrees.
    /// </summary>
    static void AssertNear(Vector3 expected, Transform camera)
    {
        Assert.Equal(expected.x, camera.position.x, 0.1);
        Assert.Equal(expected.y, camera.position.y, 0.1);
        Assert.Equal(expected.z, camera.position.z, 0.1);
        Assert.Equal(90, camera.eulerAngles.y, 1);
    }
}
