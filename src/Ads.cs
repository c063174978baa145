/*
 * Runs one persistent ad manager that starts Unity Ads, AdMob and Chartboost and shows
 * interstitial, rewarded, banner and cross-promotion ads. Callers go through the static instance.
 * CheckForAds counts calls, picks a network one call before the show, and shows it a second later
 * through DelayShow. ShowAds and ShowRandomAds send each network to its show method, and a network
 * with nothing ready falls back from Chartboost to Unity Ads to AdMob. The chosen network lives in
 * adsType, which the request and show paths share, and AdMob interstitials alternate between two
 * array slots.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour {

    /// <summary>
    /// Networks a caller can ask for; ShowAds, ShowRandomAds and RequestAds switch on it, and Other
    /// shows nothing.
    /// </summary>
    public enum AdsType
    {
        Unity, // 0
        Admob, // 1
        Chartboost, // 2
        Vungle, // 3
        Other // 4
    }

    [SerializeField]
    private string UnityID_Android;

    [SerializeField]
    private string UnityID_IOS;

    [SerializeField]
    private string AdmobID_Android;

    [SerializeField]
    private string AdmobID_IOS;

    // banner

    [SerializeField]
    private string AdmobID_Banner_Android;

    [SerializeField]
    private string AdmobID_Banner_iOS;

    private BannerView bannerView;

    private bool bannerAdLoaded = false;

    // banner
    [SerializeField]
    private string vungleID;

    [SerializeField]
    private bool enableTestMode;

    private InterstitialAd interstitial;

    /// <summary>
    /// Index of the interstitials slot holding the newest AdMob request; RequestAdmobInterstitial
    /// cycles it 0, 1, 0, 1, starting from the -1 set in InitAdmobAds.
    /// </summary>
    private int admobIntersCount;


    /// <summary>
    /// Network chosen last by RequestAds, ShowAds or RequestRadomAds; ShowRandomAds reads it, so a
    /// pick must come before the show.
    /// </summary>
    AdsType adsType;

    /// <summary>
    /// Number of CheckForAds calls per shown ad; Awake raises it to at least 1 and, with
    /// useRandomShow, draws it from randomShowFrom to randomShowTo inclusive.
    /// </summary>
    [SerializeField]
    private int adsEvery;

    private int adsCount = 0;

    [SerializeField]
    private int adsCrossPromotionEvery;

    /// <summary>
    /// CheckForCrossPromotionAds calls counted since the last cross-promotion show or cache.
    /// </summary>
    private int adsCPCount = 0;

    /// <summary>
    /// CheckForAds calls swallowed before any counting starts; each such call only decrements it.
    /// </summary>
    [SerializeField]
    private int adsDelay = 0;

    /// <summary>
    /// Two slots so the interstitial just shown stays alive while the next request loads into the
    /// other slot.
    /// </summary>
    private InterstitialAd[] interstitials = new InterstitialAd[2];

    /// <summary>
    /// Poll count for _DelayShowCrossPromotionAds; only Start resets it, so every run of the
    /// coroutine shares one limit.
    /// </summary>
    private int countTryCrossPromotion = 0;

    /// <summary>
    /// True until the first CheckForCrossPromotionAds call, which shows or caches without waiting
    /// for the count.
    /// </summary>
    private bool firstTime = true;

    [SerializeField]
    private bool useRandomShow = false;

    [SerializeField]
    private int randomShowFrom = 1;

    [SerializeField]
    private int randomShowTo = 2;

    public static Ads instance = null;

    void Awake()
    {
        // The first Ads to wake becomes the shared instance, survives scene loads and starts the
        // networks; any later copy destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Inits();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }


        // Clamps the range so Random.Range gets from at least 1 and to at least from; the int
        // overload excludes its upper bound, hence the +1. Example: from 1 and to 3 give adsEvery
        // 1, 2 or 3.
        if (useRandomShow)
        {
            if (randomShowFrom < 1)
                randomShowFrom = 1;
            if (randomShowTo < randomShowFrom)
                randomShowTo = randomShowFrom;

            adsEvery = UnityEngine.Random.Range(randomShowFrom, randomShowTo + 1);
        }
        // With adsEvery 0 or below, adsCount would never equal adsEvery - 1 or adsEvery in
        // CheckForAds; 1 means every call shows.
        if (adsEvery < 1)
            adsEvery = 1;
    }

    // Use this for initialization
    void Start () {
        adsCount = 0;
        adsCPCount = 0;
        countTryCrossPromotion = 0;
    }

    /// <summary>
    /// Public so it can run again; InitUnityAds then only logs once the SDK is up, while
    /// InitAdmobAds resets the slot index and loads a fresh interstitial into slot 0.
    /// </summary>
    public void Inits()
    {
        InitUnityAds();
        InitAdmobAds();
        InitChartBoostAds();
    }
    private void InitUnityAds()
    {
        // Android
        string gameId = UnityID_Android;

        // Uses only the Android game ID; initialization is skipped with a log when the ID is
        // empty, the platform is unsupported or the SDK is already initialized.
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
        }
        else if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
        }
        else
        {
            Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, enableTestMode ? "enabled" : "disabled"));
            Advertisement.Initialize(gameId, enableTestMode);
        }
    }

    private void InitAdmobAds()
    {
        Debug.Log("Init Admob ...");

        // -1 so the following request increments it to slot 0.
        admobIntersCount = -1;
        RequestAdmobInterstitial();
    }

    private void InitChartBoostAds()
    {
        Debug.Log("Init Chartboost ...");
        // Auto caching plus an immediate cache call, so a Default-location interstitial can be
        // ready before the first show.
        ChartboostSDK.Chartboost.setAutoCacheAds(true);
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }
    private void InitVungleAds()
    {

    }


    // Request Ads
    private void RequestAdmobInterstitial()
    {
        Debug.Log("Request Admob");

        // Android
        string adUnitId = AdmobID_Android;

        // Wraps the index: 1 becomes -1 and the increment yields 0. Example: after InitAdmobAds
        // the first call uses slot 0, the next slot 1, the third slot 0 again.
        if(admobIntersCount > 0)
            admobIntersCount = -1;

        admobIntersCount++;

        // Destroys only the ad from two requests ago; the other slot keeps the ad from the last
        // request.
        if(interstitials[admobIntersCount] != null)
            interstitials[admobIntersCount].Destroy();

        interstitials[admobIntersCount] = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        interstitials[admobIntersCount].LoadAd(request);
        // interstitial always points to the newest request, which ShowAdMob shows once it has
        // loaded.
        interstitial = interstitials[admobIntersCount];
        Debug.Log("AdmobIntersCount : "+ admobIntersCount);
    }

    private void RequestChartBoostIntertitial()
    {
        Debug.Log("Request ChartBoost");
        // Asks Chartboost for an interstitial only when none is cached at the Default location.
        if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    /// <summary>
    /// Sets adsType and starts a load for AdMob or Chartboost; for Unity, Vungle and Other it only
    /// records the type.
    /// </summary>
    public void RequestAds(AdsType type = AdsType.Unity)
    {
        Debug.Log("Request ads ...");
        Debug.Log(adsType);
        adsType = type;
        if (adsType == AdsType.Admob)
        {
            RequestAdmobInterstitial();
        }
        else if (adsType == AdsType.Chartboost)
        {
            RequestChartBoostIntertitial();
        }
    }

    // Show Ads
    private void ShowAdMob()
    {
        Debug.Log("Show Admob");
        // Shows the newest interstitial only if loaded, then always requests the next one into the
        // other slot, so this request does not destroy the ad being shown.
        if (interstitial != null && interstitial.IsLoaded()) {
            Debug.Log("Showing ...AdMob");
            interstitial.Show();
        }
        RequestAdmobInterstitial();
    }
    private void ShowUnityAds()
    {
        Debug.Log("Show Unity Ads");
        // When Unity Ads is not ready, the call falls through to ShowAdMob.
        if (Advertisement.IsReady())
        {
            Debug.Log("Showing ...Unity Ads");
            Advertisement.Show("video");
        }
        else
        {
            ShowAdMob();
        }
    }
    private void ShowChartBoostAds()
    {
        Debug.Log("Show ChartBoost Ads");

        // Last step of the fallback chain Chartboost, then Unity Ads, then AdMob, so one call can
        // try three networks.
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        else
        {
            ShowUnityAds();
        }
    }
    private void ShowVungleAds()
    {
        Debug.Log("Show Vungle Ads");
    }
    public void ShowAds(AdsType type = AdsType.Unity)
    {
        adsType = type;

        // Unlike ShowRandomAds, Chartboost and Vungle both go straight to AdMob here.
        switch (adsType) {
            case AdsType.Unity:
                ShowUnityAds();
                break;

            case AdsType.Admob:
                ShowAdMob();
                break;

            case AdsType.Chartboost:
                ShowAdMob(); // Chartboost temp change to admob
                break;

            case AdsType.Vungle:
                ShowAdMob(); // Vungle temp change to admob
                break;
            case AdsType.Other:
                break;
        }
    }

    public void RequestRadomAds()
    {
        // The int Random.Range excludes 10, so rand runs 1 to 9. Values 2 and 4 pick Unity and the
        // other seven pick AdMob, so Unity gets 2 in 9, AdMob 7 in 9 and Chartboost is never
        // picked. Nothing is loaded here; only adsType is set.
        int rand = UnityEngine.Random.Range(1, 10);
        switch (rand)
        {
            case 1:
                adsType = AdsType.Admob;
                break;
            case 2:
                adsType = AdsType.Unity;
                break;
            case 3:
                adsType = AdsType.Admob;
                break;
            case 4:
                adsType = AdsType.Unity;
                break;
            case 5:
                adsType = AdsType.Admob;
                break;
            case 6:
            case 7:
            case 8:
            case 9:
                adsType = AdsType.Admob;
                break;

        }
        Debug.Log("Ads num : " + rand);
                Debug.Log(adsType);
    }
    public void ShowRandomAds()
    {
        // Shows whatever adsType holds; Chartboost uses the full fallback chain here, and Vungle
        // goes to AdMob.
        switch (adsType)
        {
            case AdsType.Unity:
                ShowUnityAds();
                break;
            case AdsType.Admob:
                ShowAdMob();
                break;
            case AdsType.Chartboost:
                ShowChartBoostAds();
                break;
            case AdsType.Vungle:
                ShowAdMob(); // vungle temp change to admob
                break;
            case AdsType.Other:
                break;
        }
    }

    // MoreApps
    public void CacheMoreApps()
    {
        // Prepares the Chartboost more-apps page that ShowMoreApps displays.
        ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
    }
    public void ShowMoreApps()
    {
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }

    public void CheckForAds(bool now = false)
    {
        // Example: adsDelay 2 means the first two calls only count it down to 0, and the third
        // call is counted normally.
        if (adsDelay > 0)
        {
            Debug.Log("Ads delay : " + adsDelay);
            adsDelay--;
            return;
        }

        // now skips counting; Invoke delays the show by one second, so the RequestRadomAds call
        // below sets adsType before DelayShow reads it.
        if (now)
        {
            Debug.Log("Show ads Now!!!");
            Invoke("DelayShow", 1f);
            RequestRadomAds();
            return;
        }
        
        Debug.Log("adsCount : " + adsCount);
        // Both branches count the same way; random mode also draws a new adsEvery after each show.
        if (useRandomShow)
        {
            // adsEvery 1: every call picks a network and shows it without touching adsCount.
            if (adsEvery == 1)
            {
                Invoke("DelayShow", 1f);
                RequestRadomAds();

                // Next gap, drawn from the same inclusive range used in Awake.
                adsEvery = UnityEngine.Random.Range(randomShowFrom, randomShowTo + 1);

            }
            else 
            {
                adsCount++;

                // Picks the network one call early and shows on the next. Example: adsEvery 3
                // gives adsCount 1 (nothing), 2 (pick), 3 (show after one second, then reset to
                // 0).
                if (adsCount == adsEvery - 1)
                {
                    RequestRadomAds();
                    Debug.Log("Check for ads -Request ads ...");
                }
                else if (adsCount == adsEvery)
                {
                    Invoke("DelayShow", 1f);
                    Debug.Log("Check for ads -Show ads ...");

                    adsCount = 0;
                    adsEvery = UnityEngine.Random.Range(randomShowFrom, randomShowTo + 1);
                }
            }
            
        }
        else
        {
            if (adsEvery == 1)
            {
                Invoke("DelayShow", 1f);
                RequestRadomAds();
            }
            else
            {
                adsCount++;

                // Same counting with a fixed adsEvery; with adsEvery 2, the first call picks and
                // the second shows.
                if (adsCount == adsEvery - 1)
                {
                    RequestRadomAds();
                    Debug.Log("Check for ads -Request ads ...");
                }
                else if (adsCount == adsEvery)
                {
                    Invoke("DelayShow", 1f);
                    Debug.Log("Check for ads -Show ads ...");

                    adsCount = 0;
                }
            }
        }
    }

    /// <summary>
    /// Target of the Invoke calls by name in CheckForAds; those strings must match this method's
    /// name.
    /// </summary>
    private void DelayShow()
    {
        ShowRandomAds();
    }


    // Unity Ads - get reward

    public void ShowRewardedAd(Action<ShowResult> showRewardCallback = null)
    {
        // When the rewardedVideo placement is not ready, the method returns without calling the
        // callback, so callers get no ShowResult.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
            return;
        }
        // Without a caller callback, results go only to the log in HandleShowResult.
        if(showRewardCallback == null)
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            var options = new ShowOptions { resultCallback = showRewardCallback };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    // Chartboost - CrossPromotion
    public void ShowCrossPromotionAds()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }
    public void CacheCrossPromotionAds()
    {
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    public void CheckForCrossPromotionAds()
    {
        Debug.Log("Check For Cross Promotion ...");
        // The first call shows at once if an ad is cached; otherwise it caches and the coroutine
        // shows the ad when it arrives.
        if (firstTime)
        {
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            {
                ShowCrossPromotionAds();
                Debug.Log("Show Cross Promotion Ads");
                adsCPCount = 0;
            }
            else
            {
                CacheCrossPromotionAds();
                adsCPCount = 0;
                StartCoroutine(_DelayShowCrossPromotionAds());
                Debug.Log("Cache Cross promotion Ads");
            }
            firstTime = false;
        }
        else
        {
            // Example: with adsCrossPromotionEvery 3, the third call after the first shows or
            // caches, then the count restarts at 0. A value of 0 or less is never reached, because
            // the counter is at least 1 when compared.
            adsCPCount++;
            if (adsCrossPromotionEvery == adsCPCount)
            {
                if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                {
                    ShowCrossPromotionAds();
                    Debug.Log("Show Cross Promotion Ads");
                    adsCPCount = 0;
                }
                else
                {
                    CacheCrossPromotionAds();
                    adsCPCount = 0;
                    StartCoroutine(_DelayShowCrossPromotionAds());
                    Debug.Log("Cache Cross promotion Ads");
                }
            }
        }
    }

    IEnumerator _DelayShowCrossPromotionAds()
    {

        // Polls once a second; the loop stops when countTryCrossPromotion reaches 30, so all runs
        // since Start share at most 29 waits.
        while (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            countTryCrossPromotion++;
            if (countTryCrossPromotion < 30)
            {
                yield return new WaitForSeconds(1);
            }
            else
            {
                break;
            }
        }

        // Shows only if the ad arrived; after giving up nothing is shown.
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            ShowCrossPromotionAds();
        }

    }

    // banner
    public void RequestBanner()
    {
        // Uses the Android banner ID; each call builds a new BannerView and stores it in
        // bannerView.
        string adUnitId = AdmobID_Banner_Android;
        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Load success and failure set bannerAdLoaded, which ShowBanner checks; the other handlers
        // only log.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        // Hidden right after the load starts, so the banner appears only on ShowBanner(true).
        bannerView.Hide();
    }

    private void HandleAdLoaded(object sender, EventArgs args)
    {
        bannerAdLoaded = true;
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        bannerAdLoaded = false;
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    private void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    private void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    private void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    public void ShowBanner(bool show)
    {
        // Does nothing until RequestBanner has run and a load has succeeded; a failed load clears
        // the flag again.
        if (bannerView == null || !bannerAdLoaded)
        {
            Debug.Log("Call RequestBanner first!");
            return;
        }

        if (show)
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }
    }
}
