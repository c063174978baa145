/*
 * Checks the ElriDexHelper script in fresh runs: that the first of two loaded helpers stays the
 * instance and opens the three store links given as its inspector values, and that CrossPromotion
 * shows a Chartboost interstitial on its first call and then by a call count, caching another when
 * none is left.
 */
using UnityEngine;
using Xunit;

public class ElriDexHelperTests : GameRun
{
    private static ElriDexHelper LoadHelper()
    {
        return (ElriDexHelper)Engine.Load(typeof(ElriDexHelper), ("androidDefaultMoreGames", "market://more"),
            ("androidDefaulRateUs", "market://rate"), ("androidLikeUs", "https://like"));
    }

    [Fact]
    public void StoreLinksOpenTheAndroidUrlsFromTheOneHelperKept()
    {
        var helper = LoadHelper();
        LoadHelper();
        ElriDexHelper.instance.MoreGames();
        ElriDexHelper.instance.Rate();
        ElriDexHelper.instance.Like();

        string log = Take();
        Assert.Same(helper, ElriDexHelper.instance);
        // No frame runs in this test, so the 60 must come from Awake or the calls; Engine.NewRun
        // puts it back to -1 before each test.
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("Opening URL market://more\nOpening URL market://rate\nOpening URL https://like\n", log.ReplaceLineEndings("\n"));
    }

    [Fact]
    public void CrossPromotionShowsAtOnceThenEveryNthCallCachingWhenNoneIs()
    {
        LoadAds();
        var helper = LoadHelper();
        var shows = new int[3];
        var caches = new int[3];
        for (int i = 0; i < 3; i++)
        {
            Take();
            helper.CrossPromotion();
            Engine.Wait(1);
            string log = Take();
            shows[i] = Count(log, "Chartboost shows interstitial");
            caches[i] = Count(log, "Cache Cross promotion Ads");
        }

        Assert.Equal(new[] { 1, 0, 1 }, shows);
        Assert.Equal(new[] { 0, 0, 1 }, caches);
    }
}
