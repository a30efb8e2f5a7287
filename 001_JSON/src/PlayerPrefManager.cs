/*
 * Saved-value keys and int access in PlayerPrefs; levelsUnlocked is StoreManager's key for the same value.
 */
using UnityEngine;

public static class PlayerPrefManager
{
	public static string liked = "liked";
	public static string totalScore = "totalScore";

	public static string levelsUnlocked
	{
		get { return StoreManager.LevelsData; }
	}

	public static int getIntVal(string key, int def)
	{
		return PlayerPrefs.GetInt(key, def);
	}

	public static void setIntVal(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}
}
