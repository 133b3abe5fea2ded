/*
 * What lasts between scenes: the scene the loading scene opens next, the difficulty that divides the
 * monster timers, and how long the last run lasted. Gold and unlocked pets live in PlayerPrefs, the
 * saved game that the shop scene writes.
 */
using UnityEngine;


public static class GlobalClient
{
	public static SceneType nextScene;
	public static float dif = 1;
	public static float resultTime;

	public static int GetOwnGoldNum ()
	{
		return PlayerPrefs.GetInt ("ownGold");
	}

	public static void ChangeOwnGoldNum (int changeNum)
	{
		PlayerPrefs.SetInt ("ownGold", GetOwnGoldNum () + changeNum);
	}

	public static bool IsPetUnlock (int petIndex)
	{
		return PlayerPrefs.GetInt ("pet" + petIndex) == 1;
	}
}
