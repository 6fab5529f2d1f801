// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; a video is ready unless the host says
// otherwise, and showing one reports the result that the host chose. Banner hiding is recorded.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => ready;

        public static void Show(ShowOptions options = null)
        {
            Debug.Log(options == null ? "ad shown" : "video shown: " + result);
            options?.resultCallback(result);
        }

        public static class Banner
        {
            public static bool hidden;

            public static void Hide()
            {
                hidden = true;
                Debug.Log("banner hidden");
            }
        }
    }
}
