// Stand-in for the Prime31 Play Games plugin (sign-in service, achievements, leaderboards): a plain local
// stand-in; signing in uses the account on this device (deviceAccount, null = none). All state is public.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class GPGManager
    {
        public static event Action<string> authenticationSucceededEvent, authenticationFailedEvent;
        public static event Action userSignedOutEvent;

        internal static void Succeeded(string account) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(account); }
        internal static void Failed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
        internal static void SignedOut() { if (userSignedOutEvent != null) userSignedOutEvent(); }
        internal static void Reset() { authenticationSucceededEvent = authenticationFailedEvent = null; userSignedOutEvent = null; }
    }

    public static class PlayGameServices
    {
        public static string deviceAccount = "player";
        public static string signedInAccount; // null while signed out
        public static int achievementsShown, leaderboardsShown;
        public static Dictionary<string, long> bestScores = new Dictionary<string, long>();

        // The service answers in the next frame, as the plugin answers later.
        public static void authenticate()
        {
            Host.Later(() =>
            {
                if (deviceAccount != null) { signedInAccount = deviceAccount; GPGManager.Succeeded(deviceAccount); }
                else GPGManager.Failed("no account");
            });
        }

        public static bool isSignedIn() { return signedInAccount != null; }

        public static void signOut() { signedInAccount = null; GPGManager.SignedOut(); }

        public static void showAchievements() { if (isSignedIn()) achievementsShown++; }

        public static void showLeaderboards() { if (isSignedIn()) leaderboardsShown++; }

        public static void submitScore(string leaderboardId, long score)
        {
            long best;
            if (isSignedIn() && (!bestScores.TryGetValue(leaderboardId, out best) || score > best)) bestScores[leaderboardId] = score;
        }
    }

    public class GPGSnapshot { }

    public static class Utils
    {
        public static void logObject(object o) { Debug.Log(o); }
    }
}
