// Stand-in for the Unity Ads network: nothing is fetched; an initialised network is ready, a
// show prints the placement shown and reports it finished.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("Unity Ads shows " + placementId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Show(placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
