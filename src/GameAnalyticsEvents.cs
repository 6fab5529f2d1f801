/*
 * Sends design events to GameAnalytics. Revives are named by their reason and crashes are counted
 * as one each, while score and distance send their change as the event value.
 */
using GameAnalyticsSDK;

public static class GameAnalyticsEvents
{
    public static void ReportRevive(ReviveReason reason)
    {
        GameAnalytics.NewDesignEvent("Revive:" + reason, 1);
    }

    public static void ReportCrash()
    {
        GameAnalytics.NewDesignEvent("Crash", 1);
    }

    public static void ReportScore(float delta)
    {
        GameAnalytics.NewDesignEvent("Score", delta);
    }

    public static void ReportDistance(float delta)
    {
        GameAnalytics.NewDesignEvent("Distance", delta);
    }
}
