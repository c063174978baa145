/*
 * Keeps one persistent helper that caps the frame rate at 60, opens the Android store and page
 * URLs set in the Inspector for more games, rating and liking, and forwards cross-promotion
 * requests to Ads.instance.
 */
using UnityEngine;

public class ElriDexHelper : MonoBehaviour {

    [SerializeField]
    private string androidDefaultMoreGames;

    [SerializeField]
    private string androidLikeUs;

    [SerializeField]
    private string androidDefaulRateUs;

    [SerializeField]
    private string appStoreRateUs;

    [SerializeField]
    private string appStoreLikeUs;


    public static ElriDexHelper instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Set on every Awake, including that of a duplicate about to be destroyed.
        Application.targetFrameRate = 60;

    }

    // Use this for initialization
    void Start () {
		
	}
    public void MoreGames()
    {
        Application.OpenURL(androidDefaultMoreGames);
    }

    public void Rate()
    {
        Application.OpenURL(androidDefaulRateUs);

    }

    public void Like()
    {
        Application.OpenURL(androidLikeUs);

    }    
    
    public void CrossPromotion()
    {
        // Needs an Ads component that has already woken; Ads.instance is null before that.
        Ads.instance.CheckForCrossPromotionAds();
    }
}
