/*
 * Counts calls and shows a full-screen ad on every third call: calls 3, 6, 9 and so on.
 */
using UnityEngine.Advertisements;

public static class ShowFullScreenAds
{
    public const int ShowEvery = 3;
    private static int count = 0;

    public static void ShowAdsOnCount()
    {
        count++;
        if (count % ShowEvery == 0)
        {
            Advertisement.Show();
        }
    }
}
