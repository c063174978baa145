/*
 * Loads Ads and a TestAds screen sharing one Text, runs a frame so both have started, then presses
 * the screen's buttons by reflection. Each ad button must write its wait message at once and show
 * its ad only when five seconds of engine time have passed, while the reward and Chartboost
 * buttons act at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TestAdsTests : GameRun
{
    private readonly Text txtInfo = new Text();
    private readonly TestAds screen;

    public TestAdsTests()
    {
        LoadAds();
        screen = (TestAds)Engine.Load(typeof(TestAds), ("txtInfo", txtInfo));
        Engine.Frame();
    }

    [Theory]
    [InlineData("bt_ShowAds_clicked", "Showing ...")]
    [InlineData("bt_ShowAdmob_clicked", "AdMob shows interstitial admob-inter")]
    [InlineData("bt_UnityAds_clicked", "Unity Ads shows video")]
    [InlineData("bt_ChartBoostAds_clicked", "AdMob shows interstitial admob-inter")]
    [InlineData("bt_ShowVungleAds_clicked", "AdMob shows interstitial admob-inter")]
    [InlineData("bt_MoreApps_clicked", "Chartboost shows More Apps at Default")]
    public void EachAdButtonShowsItsAdFiveSecondsLater(string button, string shown)
    {
        Assert.Equal(2, Count(Take(), "Init Admob ..."));
        typeof(TestAds).GetMethod(button).Invoke(screen, null);
        // At 1/64 s a frame, 4.9 s takes 314 frames, about 4.906 s, just short of the five-second
        // wait; the next 0.1 s adds 7 frames and crosses it.
        Engine.Wait(4.9f);
        string waiting = Take();
        Engine.Wait(0.1f);

        Assert.Equal("Wait for 5s", txtInfo.text);
        Assert.DoesNotContain(shown, waiting);
        Assert.Equal(1, Count(Take(), shown));
    }

    [Fact]
    public void GetRewardWritesTheResultAndTestChartboostLoadsItsScene()
    {
        screen.btGetReward_clicked();
        Assert.Equal("The ad was successfully shown.Finished", txtInfo.text);

        screen.bt_TestChartBoost_clicked();
        Assert.Contains("Loading scene ChartboostExample", Take());
    }
}
