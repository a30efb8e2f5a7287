// Stand-in for Unity Ads (UnityEngine.Advertisements): once initialized an ad is ready;
// each ad shown is recorded by its zone in `shown`.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported = true;
        public static bool isInitialized;
        public static List<string> shown = new List<string>();

        public static void Initialize(string gameId, bool testMode = false) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }
        public static void Show(string zoneId = null) { if (isInitialized) shown.Add(zoneId); }
    }
}
