/*
 * Hides the banner ad through Unity Advertisements' banner API.
 */
using UnityEngine.Advertisements;

public static class BannerAds
{
    public static void HideAd()
    {
        Advertisement.Banner.Hide();
    }
}
