using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : GameRun
{
    [Fact]
    public void StartUpInitialisesTheNetworksOnceAndTheFirstAdsSurvivesSceneLoads()
    {
        var ads = LoadAds(("enableTestMode", true));
        // This second Ads' Start is still pending when the scene load comes; the single
        // AdmobIntersCount line asserted below means only the first Ads does the start-up work.
        Engine.Load(typeof(Ads));
        SceneManager.LoadScene("Level");
        // Passing true shows one second after the check, as the CheckForAds test traces, so
        // Wait(1) is what brings the one Showing line.
        ads.CheckForAds(true);
        Engine.Wait(1);

        string log = Take();
        Assert.Same(ads, Ads.instance);
        Assert.Contains("Initialize Unity Ads using Game ID 1234 with Test Mode enabled.", log);
        Assert.Equal(1, Count(log, "AdmobIntersCount : 0"));
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        Assert.Equal(1, Count(log, "Showing ..."));
    }

    [Fact]
    public void WithoutUnityIdItLogsAnErrorAndUnityAdsFallBackToAdMobWithNoReward()
    {
        // LoadAds sets its defaults first and these fields after them, so the empty id replaces
        // 1234.
        var ads = LoadAds(("UnityID_Android", ""));
        bool rewarded = false;
        ads.ShowAds(Ads.AdsType.Unity);
        ads.ShowRewardedAd(result => rewarded = true);

        string log = Take();
        Assert.Contains("Error: Failed to initialize Unity Ads. Game ID is null or empty.", log);
        Assert.Contains("AdMob shows interstitial admob-inter", log);
        Assert.Contains("Ads not ready for zone 'rewardedVideo'", log);
        Assert.False(rewarded);
    }

    [Fact]
    public void RequestAdsCyclesTwoAdMobSlotsAndCachesChartboostWhenNoneIs()
    {
        var ads = LoadAds();
        // Uses up the interstitial that start-up cached, so the Chartboost request below has to
        // cache it again.
        Chartboost.showInterstitial(CBLocation.Default);
        Take();
        ads.RequestAds(Ads.AdsType.Admob);
        ads.RequestAds(Ads.AdsType.Admob);
        ads.RequestAds(Ads.AdsType.Admob);
        ads.RequestAds(Ads.AdsType.Chartboost);

        string log = Take();
        // The three AdMob requests are expected to alternate the slot index 1, 0, 1, and two of
        // them destroy the ad they replace.
        Assert.Equal(2, Count(log, "AdmobIntersCount : 1"));
        Assert.Equal(1, Count(log, "AdmobIntersCount : 0"));
        Assert.Equal(2, Count(log, "AdMob interstitial destroyed"));
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
    }

    [Fact]
    public void ShowAdsShowsUnityOrAdMobAndSendsChartboostAndVungleToAdMob()
    {
        var ads = LoadAds();
        Take();
        ads.ShowAds(Ads.AdsType.Unity);
        ads.ShowAds(Ads.AdsType.Admob);
        ads.ShowAds(Ads.AdsType.Chartboost);
        ads.ShowAds(Ads.AdsType.Vungle);

        string log = Take();
        Assert.Equal(1, Count(log, "Unity Ads shows video"));
        Assert.Equal(3, Count(log, "AdMob shows interstitial admob-inter"));
        Assert.Equal(3, Count(log, "Request Admob"));
        // A Chartboost interstitial is still cached from start-up, so no Chartboost show means
        // ShowAds sends Chartboost and Vungle straight to AdMob; each AdMob show logs one request.
        Assert.Equal(0, Count(log, "Chartboost shows"));
    }

    [Fact]
    public void RandomAdsPickUnityOnTwoAndFourElseAdMob()
    {
        var ads = LoadAds();
        var picked = new HashSet<string>();
        for (int i = 0; i < 200; i++)
        {
            Take();
            // Both calls' output lands in one Take, which holds the drawn 'Ads num' and the show
            // it leads to.
            ads.RequestRadomAds();
            ads.ShowRandomAds();
            string log = Take();
            bool unity = log.Contains("Ads num : 2") || log.Contains("Ads num : 4");
            Assert.Contains(unity ? "Unity Ads shows video" : "AdMob shows interstitial", log);
            picked.Add(unity ? "Unity" : "Admob");
        }
        Assert.Equal(2, picked.Count);
    }

    [Fact]
    public void ChartboostFallsBackToUnityOnceNoneIsCached()
    {
        var ads = LoadAds();
        ads.RequestAds(Ads.AdsType.Chartboost);
        Take();
        ads.ShowRandomAds();
        ads.ShowRandomAds();

        string log = Take();
        Assert.Equal(1, Count(log, "Chartboost shows interstitial at Default"));
        Assert.Equal(1, Count(log, "Unity Ads shows video"));
    }

    [Fact]
    public void CheckForAdsSkipsTheDelayThenShowsEveryNthCheckOneSecondLater()
    {
        var ads = LoadAds(("adsDelay", 1));
        Take();
        var log = new List<string>();
        for (int i = 0; i < 7; i++)
        {
            ads.CheckForAds();
            Engine.Wait(0.5f);
            log.Add(Take());
        }
        Engine.Wait(1);
        Take();
        ads.CheckForAds(true);
        Engine.Wait(0.5f);
        string halfSecond = Take();
        Engine.Wait(0.5f);

        Assert.Contains("Ads delay : 1", log[0]);
        // Check 0 only logs the one-check delay; the count then runs in threes, so checks 3 and 6
        // decide to show and the check before each, 2 and 5, logs 'Ads num'.
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 1, 0 }, log.ConvertAll(l => Count(l, "Ads num : ")));
        Assert.Equal(new[] { 0, 0, 0, 1, 0, 0, 1 }, log.ConvertAll(l => Count(l, "Check for ads -Show ads ...")));
        // Each show comes a second after its decision: the one from check 3 lands in check 4's
        // half-second window, the one from check 6 in the Wait(1) whose log is thrown away.
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 0, 0 }, log.ConvertAll(l => Count(l, "Showing ...")));
        Assert.Equal(1, Count(halfSecond, "Ads num : "));
        Assert.Equal(0, Count(halfSecond, "Showing ..."));
        Assert.Equal(1, Count(Take(), "Showing ..."));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnIntervalBelowOneShowsAtEveryCheck(bool useRandomShow)
    {
        // The interval is below one either way: adsEvery is 0, and the random range 0 to -1 holds
        // no number of one or more.
        var ads = LoadAds(("adsEvery", 0), ("useRandomShow", useRandomShow), ("randomShowFrom", 0), ("randomShowTo", -1));
        Take();
        for (int i = 0; i < 3; i++)
        {
            ads.CheckForAds();
            Engine.Wait(1);
        }

        Assert.Equal(3, Count(Take(), "Showing ..."));
    }

    [Fact]
    public void RandomShowDrawsEachIntervalAnewFromTheWholeRange()
    {
        var ads = LoadAds(("useRandomShow", true), ("randomShowFrom", 2), ("randomShowTo", 3));
        var intervals = new HashSet<int>();
        // Starting far below zero keeps the run-up to the first show negative, so it is not
        // recorded; from then on each show resets the count and the next one records the checks
        // between.
        int checks = -100;
        for (int i = 0; i < 200; i++)
        {
            ads.CheckForAds();
            checks++;
            if (Take().Contains("Check for ads -Show ads ..."))
            {
                // The first interval was drawn by Awake.
                if (checks > 0)
                    intervals.Add(checks);
                checks = 0;
            }
        }

        Assert.Equal(new HashSet<int> { 2, 3 }, intervals);
    }

    [Fact]
    public void RewardedVideoHandsItsResultToTheCallbackOrLogsIt()
    {
        var ads = LoadAds();
        var results = new List<ShowResult>();
        ads.ShowRewardedAd(results.Add);
        // Without a callback the result is logged instead, so the list keeps only the Finished
        // from the first call.
        ads.ShowRewardedAd();

        string log = Take();
        Assert.Equal(new[] { ShowResult.Finished }, results);
        Assert.Equal(2, Count(log, "Unity Ads shows rewardedVideo"));
        Assert.Contains("The ad was successfully shown.", log);
    }

    [Fact]
    public void MoreAppsIsShownOnceCached()
    {
        var ads = LoadAds();
        // Start-up caches no More Apps page, so this first show finds none.
        ads.ShowMoreApps();
        ads.CacheMoreApps();
        ads.ShowMoreApps();

        string log = Take();
        Assert.Contains("Chartboost has no More Apps cached at Default", log);
        Assert.Contains("Chartboost shows More Apps at Default", log);
    }

    [Fact]
    public void BannerShowsAndHidesOnlyOnceLoaded()
    {
        var ads = LoadAds();
        ads.ShowBanner(true);
        ads.RequestBanner();
        ads.ShowBanner(true);
        ads.ShowBanner(false);

        string log = Take();
        Assert.Contains("Call RequestBanner first!", log);
        Assert.Contains("HandleAdLoaded event received.", log);
        Assert.Equal(1, Count(log, "AdMob banner admob-banner shown"));
        // Two hides are expected, though only one call asks to hide.
        Assert.Equal(2, Count(log, "AdMob banner admob-banner hidden"));
    }

    [Fact]
    public void BannerThatFailsToLoadIsNotShown()
    {
        var ads = LoadAds(("AdmobID_Banner_Android", ""));
        ads.RequestBanner();
        ads.ShowBanner(true);

        string log = Take();
        Assert.Contains("HandleFailedToReceiveAd event received with message: No ad unit id", log);
        Assert.Contains("Call RequestBanner first!", log);
        Assert.DoesNotContain("shown", log);
    }
}
