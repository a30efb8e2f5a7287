/*
 * Achievements and leaderboards through the Play Games service: shows them when signed in
 * (else asks for sign-in, after which Menu_BikeMaster shows them) and submits the player's total score.
 */
using Prime31;

public static class GSConfig
{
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

    // Submits the total score to the leaderboard when signed in.
    public static void CheckAchievments()
    {
        if (!PlayGameServices.isSignedIn())
        {
            return;
        }
        PlayGameServices.submitScore("leaderboard_total_score", PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0));
    }
}
