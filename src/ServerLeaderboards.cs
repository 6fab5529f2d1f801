using System;
using ObreDor.Social;
using UnityEngine;

public class ServerLeaderboards
{
    private readonly ParseServer server = new GameObject("ParseServer").AddComponent<ParseServer>();

    public void UpdateWeeklyResult(int result, Action<bool> done)
    {
        // done gets true once the server answers with the stored result.
        server.SaveWeeklyResult(SocialPlayer.Id, result, stored => done.CallCallback(stored != null));
    }
}
