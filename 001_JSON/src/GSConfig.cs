/*
 * Achievements and leaderboards through the Play Games service: shows them when signed in
 * (else asks for sign-in, after which Menu_BikeMaster shows them) and reports the player's progress.
 */
using Prime31;

public static class GSConfig
{
    static readonly int[] levelAchievements = { 5, 10 };

    public static void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
        else
        {
            PlayGameServices.authenticate();
        }
    }

    public static void ShowLeaderBoard()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
        }
        else
        {
            PlayGameServices.authenticate();
        }
    }

    // Submits the total score and unlocks "levels_5" and "levels_10" once that many levels are unlocked.
    public static void CheckAchievments()
    {
        if (!PlayGameServices.isSignedIn())
        {
            return;
        }
        PlayGameServices.submitScore("leaderboard_total_score", PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0));
        int levelsReached = PlayerPrefManager.getIntVal(PlayerPrefManager.levelsUnlocked, 1);
        foreach (int n in levelAchievements)
        {
            if (levelsReached >= n)
            {
                PlayGameServices.unlockAchievement("levels_" + n);
            }
        }
    }
}
