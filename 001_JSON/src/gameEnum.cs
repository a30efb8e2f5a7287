/*
 * The PlayerPrefs keys of the old menu's shop: progress, unlock strings, cash and free-coin flags.
 * Its cash and unlocked levels are the game's one coin balance and progress (StoreManager's keys).
 */
public static class gameEnum
{
    public static string Score = "Score";
    public static string LevelsUnlocked = StoreManager.LevelsData;
    public static string Bikesunlocked = "Bikesunlocked";
    public static string Helmetsunlocked = "Helmetsunlocked";
    public static string Packsunlocked = "Packsunlocked";
    public static string Jerseyunlocked = "Jerseyunlocked";
    public static string Trouserunlocked = "Trouserunlocked";
    public static string Earnedcash = StoreManager.TotalCoins;
    public static string Likeus = "Likeus";
    public static string Share = "Share";
    public static string Download = "Download";
    public static string Booster = "Booster";
    public static string Pro = "Pro";
    public static string Super = "Super";
    public static string Mega = "Mega";
}
