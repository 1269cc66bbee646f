// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): logs each event instead of sending it.
using UnityEngine.StandIn;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source, Sink }

    public static class GameAnalytics
    {
        /// <summary>
        /// Only logs; the SDK queues each event and sends it to GameAnalytics.
        /// </summary>
        public static void NewDesignEvent(string eventName)
        {
            Engine.Log("GameAnalytics: design event " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Engine.Log("GameAnalytics: design event " + eventName + " = " + eventValue);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Engine.Log("GameAnalytics: resource " + flowType + " " + amount + " " + currency + " (" + itemType + ": " + itemId + ")");
        }
    }
}
