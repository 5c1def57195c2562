// Stand-in for Unity Ads (UnityEngine.Advertisements): plays nothing and answers Finished.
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
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            // The callback runs before Show returns, whereas Unity Ads reports the result later,
            // once the ad has closed.
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
