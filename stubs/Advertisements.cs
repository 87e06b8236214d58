// Stand-in for UnityEngine.Advertisements (Unity Ads SDK): there is no ad network here. Show prints the
// request and answers ShowResult.Failed through the callback; only a test may choose another answer.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        static ShowResult answer = ShowResult.Failed;

        /// <summary>True: the call path exists on this platform (the answer is still Failed).</summary>
        public static bool isSupported { get { return true; } }

        public static bool isInitialized { get { return initialized; } }

        public static void Initialize(string appId, bool testMode)
        {
            Host.Log("ads: initialize " + appId + " test mode " + testMode);
            initialized = true;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = answer;
            Host.Log("ads: show " + (zoneId ?? "default") + " -> " + result);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }

        /// <summary>Test hook: the answer later Show calls give.</summary>
        public static void SetResultForTests(ShowResult result)
        {
            answer = result;
        }

        /// <summary>Back to not initialized and answering Failed (the host calls this between tests).</summary>
        internal static void Reset()
        {
            initialized = false;
            answer = ShowResult.Failed;
        }
    }
}
