using System.Collections.Generic;

/// <summary>
/// A row of the leaderboards.
/// </summary>
public class LeaderboardUser
{
    public string id;
    public string name;
    public int bestScore;

    // The fields as the server's updateUser stores them.
    public IDictionary<string, object> Save()
    {
        return new Dictionary<string, object> { { "userId", id }, { "name", name }, { "bestScore", bestScore } };
    }
}
