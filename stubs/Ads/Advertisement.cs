// Stand-in for Unity Ads: there is no ad network; every ad shown is reported as finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public static class Advertisement
    {
        public static void Show(Action<ShowResult> resultCallback) { resultCallback(ShowResult.Finished); }
    }
}
