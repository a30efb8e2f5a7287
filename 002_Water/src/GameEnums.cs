/*
 * PlayerPrefs keys that GameConfigs2015 gives first-run values.
 */
public static class GameEnums
{
    public const string Distance = "Distance";
    public const string Coins = "Coins";
    public const string Keys = "Keys";
    public const string missionsUnlocked = "missionsUnlocked";
}
