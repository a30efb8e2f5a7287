/*
 * The saved keys of the store: the highest unlocked level and the one coin balance.
 */
using UnityEngine;

public static class StoreManager
{
	public static string LevelsData = "levelsUnlocked_WA";
	public const string TotalCoins = "totalCoins_BM";

	public static void AddCoins(int amount, bool save)
	{
		PlayerPrefs.SetInt(TotalCoins, PlayerPrefs.GetInt(TotalCoins, 0) + amount);
		if (save)
		{
			PlayerPrefs.Save();
		}
	}
}
