/*
 * On click, sends a fixed result of 400 through the pooled ServerLeaderboards and logs its reply.
 */
using System;
using UnityEngine;
using ObreDor.Social;

public class ParseSendUserDatas : MonoBehaviour
{
    static Action<bool> lz;

    private void OnClick()
    {
        var res = 400;

        InstancePool.Get<ServerLeaderboards>().UpdateWeeklyResult(res, t => { Debug.Log("sent, result:" + t);} );
    }
}
