// Stand-in for the ad service (UnityEngine.Advertisements), with the members AdInitializer calls,
// named as in that SDK. It shows nothing: it prints the placement it shows and reports the result
// to the caller; the banner's shown state can be read.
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
        public static bool isInitialized { get; private set; }

        /// <summary>
        /// What the next shown ad reports: the viewer watched it to the end unless set otherwise.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        internal static void Reset()
        {
            isInitialized = false;
            result = ShowResult.Finished;
            Banner.isShown = false;
        }

        public static void Initialize(string gameId, bool testMode = false)
        {
            Debug.Log("Ads: initialized with game id " + gameId);
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            ShowResult shown = isInitialized ? result : ShowResult.Failed;
            Debug.Log("Ads: showing " + placementId + ", " + shown);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(shown);
            }
        }

        public static class Banner
        {
            public static bool isShown { get; internal set; }

            public static void Show(string placementId)
            {
                Debug.Log("Ads: showing banner " + placementId);
                isShown = true;
            }

            public static void Hide(bool destroy = false)
            {
                Debug.Log("Ads: banner hidden");
                isShown = false;
            }
        }
    }
}
