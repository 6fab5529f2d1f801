// Stand-in for the GameAnalytics SDK: each design event is logged.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue) => UnityEngine.Debug.Log($"analytics {eventName} {eventValue:0.####}");
    }
}
