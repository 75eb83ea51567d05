using UnityEngine;

/// <summary>
/// Saved settings: the furthest unlocked level (starting at 1) and whether the player chose to rate
/// the game.
/// </summary>
public class Preferences
{
	public static Preferences Instance = new Preferences();

	public int Level
	{
		get { return PlayerPrefs.GetInt("Level", 1); }
		set { PlayerPrefs.SetInt("Level", value); }
	}

	public int isRate
	{
		get { return PlayerPrefs.GetInt("isRate"); }
		set { PlayerPrefs.SetInt("isRate", value); }
	}
}
