// Stands in for the Unity Ads SDK (UnityEngine.Advertisements): an ad is shown and finishes at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool isInitialized;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = !string.IsNullOrEmpty(gameId);
        }

        /// <summary>Every placement has an ad once the SDK is initialized.</summary>
        public static bool IsReady(string placementId)
        {
            return isInitialized && !string.IsNullOrEmpty(placementId);
        }

        /// <summary>Plays the ad to its end and reports Finished; a placement that is not ready reports Failed.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
