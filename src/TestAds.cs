/*
 * Drives a test screen whose buttons exercise Ads. Each ad button selects a network through
 * Ads.instance, writes a waiting note to txtInfo and, five seconds later, shows the ad through the
 * matching public method, called by name with Invoke. Rewarded ad results are written back to
 * txtInfo.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour {
    [SerializeField]
    private Text txtInfo;

    private void Start()
    {
        // Calls Inits again after Ads.Awake already did; this reruns the AdMob setup, restarting
        // the slot index at -1 and loading a new interstitial.
        Ads.instance.Inits();
    }


    public void bt_ShowAds_clicked()
    {
        Ads.instance.RequestRadomAds();
        SetInfo("Wait for 5s");
        // The Invoke string must name a public method on this component; the five-second delay
        // lets the load start before the show.
        Invoke("ShowAds", 5);
    }
    public void ShowAds()
    {
        Ads.instance.ShowRandomAds();
    }

    public void bt_ShowAdmob_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Admob);
        SetInfo("Wait for 5s");
        Invoke("ShowAdmob", 5);
    }
    public void bt_UnityAds_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Unity);
        SetInfo("Wait for 5s");
        Invoke("ShowUnityAds", 5);
    }
    public void bt_ChartBoostAds_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Chartboost);
        SetInfo("Wait for 5s");
        // ShowAds sends Chartboost to AdMob, so this button shows an AdMob interstitial even
        // though it requested Chartboost.
        Invoke("ShowChartBoost", 5);
    }
    public void bt_ShowVungleAds_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Vungle);
        SetInfo("Wait for 5s");
        // RequestAds only records Vungle, and ShowAds sends Vungle to AdMob.
        Invoke("ShowVungle", 5);
    }

    public void ShowAdmob()
    {
        Ads.instance.ShowAds(Ads.AdsType.Admob);
    }
    public void ShowUnityAds()
    {
        Ads.instance.ShowAds(Ads.AdsType.Unity);
    }
    public void ShowChartBoost()
    {
        Ads.instance.ShowAds(Ads.AdsType.Chartboost);
    }
    public void ShowVungle()
    {
        Ads.instance.ShowAds(Ads.AdsType.Vungle);
    }

    public void bt_TestChartBoost_clicked()
    {
        // Loads the scene by name, so it must be included in the build settings.
        SceneManager.LoadScene("ChartboostExample");
    }
    public void bt_MoreApps_clicked()
    {
        Ads.instance.CacheMoreApps();
        SetInfo("Wait for 5s");
        Invoke("ShowMoreApps", 5);
    }

    public void btGetReward_clicked()
    {
        // If the rewarded placement is not ready, HandleShowResult is never called and txtInfo
        // keeps its previous text.
        Ads.instance.ShowRewardedAd(HandleShowResult);
    }

    public void ShowMoreApps()
    {
        Ads.instance.ShowMoreApps();
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                SetInfo("The ad was successfully shown." + result);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                SetInfo("The ad was skipped before reaching the end." + result);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                SetInfo("The ad failed to be shown." + result);
                break;
        }
    }

    private void SetInfo(string info)
    {
        // txtInfo must be assigned in the Inspector.
        txtInfo.text = info;
    }
}
