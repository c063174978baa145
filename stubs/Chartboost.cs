// Stand-in for the Chartboost network: nothing is fetched; caching an interstitial or a More Apps
// page holds one at the location at once, and a show prints it and uses it up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        internal static bool autoCacheAds;
        private static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> moreApps = new HashSet<CBLocation>();

        /// <summary>
        /// The flag is only stored here and never makes a shown ad cache itself again, unlike
        /// Chartboost, where auto-caching fetches a new ad after each show.
        /// </summary>
        public static void setAutoCacheAds(bool autoCacheAds)
        {
            Chartboost.autoCacheAds = autoCacheAds;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            interstitials.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Show(interstitials, "interstitial", location);
        }

        public static void cacheMoreApps(CBLocation location)
        {
            moreApps.Add(location);
        }

        public static void showMoreApps(CBLocation location)
        {
            Show(moreApps, "More Apps", location);
        }

        internal static void Clear()
        {
            autoCacheAds = false;
            interstitials.Clear();
            moreApps.Clear();
        }

        private static void Show(HashSet<CBLocation> cache, string what, CBLocation location)
        {
            if (cache.Remove(location))
                Console.WriteLine("Chartboost shows " + what + " at " + location);
            else
                Console.WriteLine("Chartboost has no " + what + " cached at " + location);
        }
    }
}
