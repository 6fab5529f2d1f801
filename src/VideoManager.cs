/*
 * Wraps Unity Ads: reports whether an ad is ready, and shows a video that hands its ShowResult to
 * the callback.
 */
using System;
using UnityEngine.Advertisements;

public static class VideoManager
{
    public static bool CanShowVideo()
    {
        return Advertisement.IsReady();
    }

    public static void ShowVideo(Action<ShowResult> callback)
    {
        Advertisement.Show(new ShowOptions { resultCallback = callback });
    }
}
