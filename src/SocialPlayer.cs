/// <summary>
/// The signed-in player on the leaderboards.
/// </summary>
public static class SocialPlayer
{
    public static string Id;

    public static void UpdateOnFinish()
    {
        // This week's result is the run's points with bonus.
        InstancePool.Get<ServerLeaderboards>().UpdateWeeklyResult((int)DataModel.RaceManager.CurrentRace.PointsWithBonus, null);
    }
}
