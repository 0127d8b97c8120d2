// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): events are written to standard output.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete, Fail }

    public static class GameAnalytics
    {
        static GameAnalytics() { EngineHost.WorldReset += () => Initialized = false; }
        public static bool Initialized { get; private set; }

        public static void Initialize() { Initialized = true; Debug.Log("[GameAnalytics] initialised"); }
        public static void NewDesignEvent(string eventName, float eventValue) => Debug.Log("[GameAnalytics] design " + eventName + " " + eventValue);
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score) =>
            Debug.Log("[GameAnalytics] progression " + status + " " + progression01 + ":" + progression02 + " score " + score);
        /// <summary>
        /// Only logged: the receipt and signature are neither checked nor sent, and no event
        /// reaches a server.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) =>
            Debug.Log("[GameAnalytics] business " + amount + " " + currency + " " + itemType + ":" + itemId + " in " + cartType);
    }
}
