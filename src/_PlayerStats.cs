/*
 * Progress is held in static fields. Load reads every one from PlayerPrefs, using the field's
 * starting value as the default, and Save writes each back under the same key and then calls
 * PlayerPrefs.Save. Per-stage keys are the name plus the index, from highScore0 to highScore5.
 */
using UnityEngine;

/// <summary>
/// The player's progress over the six stages, kept in PlayerPrefs.
/// </summary>
public static class _PlayerStats {
	public static int levelPlaying;
	public static int[] highScore = new int[6];
	public static int[] hasPlayed = new int[6];
	public static int goldScore = 1000;
	public static int silverScore = 500;
	public static int arrowLevel = 0;
	public static int upgraded = 0;
	public static int bowPower = 1;
	
	public static void Load () {
		// Both loops run over highScore.Length, so hasPlayed must be at least as long.
		for (int i = 0; i < highScore.Length; i++) {
			highScore[i] = PlayerPrefs.GetInt("highScore" + i, 0);
			hasPlayed[i] = PlayerPrefs.GetInt("hasPlayed" + i, 0);
		}
		goldScore = PlayerPrefs.GetInt("goldScore", 1000);
		silverScore = PlayerPrefs.GetInt("silverScore", 500);
		arrowLevel = PlayerPrefs.GetInt("arrowLevel", 0);
		upgraded = PlayerPrefs.GetInt("upgraded", 0);
		bowPower = PlayerPrefs.GetInt("bowPower", 1);
	}
	
	public static void Save () {
		for (int i = 0; i < highScore.Length; i++) {
			PlayerPrefs.SetInt("highScore" + i, highScore[i]);
			PlayerPrefs.SetInt("hasPlayed" + i, hasPlayed[i]);
		}
		PlayerPrefs.SetInt("goldScore", goldScore);
		PlayerPrefs.SetInt("silverScore", silverScore);
		PlayerPrefs.SetInt("arrowLevel", arrowLevel);
		PlayerPrefs.SetInt("upgraded", upgraded);
		PlayerPrefs.SetInt("bowPower", bowPower);
		PlayerPrefs.Save();
	}
}
