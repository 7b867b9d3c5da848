/*
 * Holds game-wide static values that persist across scene loads; reset() restores the time scale
 * and clears score, speed and both flags.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour {

	public static float Speed;

	public static int levelId = 1;

	public static int ScoreCount;

	public static int Selectid;

	public static int MaxLevels = 10;

	public static string LevelPrefs = "Levels";

	public static bool onetime = false;

	public static bool GameOver =false;

	public static void reset () {

		Time.timeScale = 1;

		ScoreCount = 0;

		Speed = 0;

		GameOver =false;

		onetime = false;
	}
}
