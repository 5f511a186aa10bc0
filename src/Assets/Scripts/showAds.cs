/*
 * Wraps the ad SDK as a singleton that survives scene loads. Start initializes the SDK once per
 * app run, using a flag on saveData, and requests a banner. showRewardAd(int) records which reward
 * the video is for, and the completed and closed callbacks pass that number, with whether the
 * video finished, to GameManager before refreshing the reward button. Interstitial and banner
 * requests are skipped while the saved ad-removal or block flags are set.
 */
using com.brirevio.ad;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class showAds : MonoBehaviour
{
    public static showAds Instance;
    private int rewardNumber;
    private bool rewardAdCompleted;
    /// <summary>
    /// Starts true, so the first reward request goes to the SDK before any load callback. It turns
    /// false after a completed video until RewardBasedVideo_OnAdLoaded sets it again.
    /// </summary>
    private bool rewardAdLoaded = true;
    private bool gamescene;
    /// <summary>
    /// Guards showBannerAd, so this instance makes the SDK banner call at most once.
    /// </summary>
    private bool bannerloaded;
    private bool adsInitalized;
    void Awake()
    {
        Debug.Log("ShowAds Awake");
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

    }
    void Start()
    {
        Debug.Log("showAds Start");
        // The flag lives on saveData, which persists across scenes, so a second showAds instance
        // does not initialize the SDK again.
        if (saveData.Instance.InitializedAds == false)
        {
            BrireVioAds.getInstance().setlistener();
            BrireVioAds.getInstance().init();


            showBannerAd(true);
            adsInitalized = true;
            saveData.Instance.InitializedAds = true;


        }
        Debug.Log("endstart show ads");
    }

    /// <summary>
    /// Logs the click with dataAnalysis, then opens a store page.
    /// </summary>
    public void CrossPromoNativeAdClicked()
    {
        dataAnalysis.instance.setCrossPromoAdClicked();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Zalretix.Clashofpharaohs");
    }
    //=========================================================================
    //=========================================================================
    //=========================================================================

    // reward based video ad
    //watch video that gives reward
    public void showRewardAd()
    {
        if (rewardVideoStatus())
        {
            BrireVioAds.getInstance().videoAds();
        }
    }
    //event to know when reward ad load

    public void RewardBasedVideo_OnAdLoaded()
    {
        Debug.Log("Reward Ad Loaded");

        rewardAdLoaded = true;
        UIHandler.instance.updateRewardAdsButton();
    }

    public bool rewardVideoStatus()
    {
        return rewardAdLoaded;
    }

    public void showRewardAd(int rewardvalue)//int rewardvalue==0==> give player shield ..1 ==>revive.. 2==>Give player Coins.. 3==>used on gameover screen to give coins to save it.. , 4 gives quick start shield after game over
    {
        Debug.Log("will show Reward Ad");
        // Stored before showing so the callbacks know which reward to grant; the analytics call
        // below runs whether or not an ad was ready.
        rewardNumber = rewardvalue;

        if (rewardVideoStatus())
        {
            showRewardAd();
        }
        dataAnalysis.instance.setRewardAdOrdered();
    }
    //event to know when reward video complete
    public void HandleRewardBasedVideoCompleted()
    {
        // Completion goes through the close handler with rewardAdCompleted true, so GameManager
        // grants the reward; the close handler resets the flag afterwards.
        rewardAdLoaded = false;

        //give the reward
        rewardAdCompleted = true;


        HandleRewardBasedVideoClosed();

        Debug.Log("Handled Reward Ad completion ShowAds Script");
    }
    //event to know when reward video closed
    public void HandleRewardBasedVideoClosed()
    {

        // A close without completion passes false together with the last requested rewardNumber.
        GameManager.instance.HanldeAdClosedEvents(rewardAdCompleted, rewardNumber);
        rewardAdCompleted = false;

        Debug.Log("Handled Reward Ad Closed ShowAds Script");
        UIHandler.instance.updateRewardAdsButton();
    }

    //=============================================================================
    //=============================================================================
    // Interstitial Ad
    public void ShowInter()
    {
        dataAnalysis.instance.setInterstitialAdOrder();
        Debug.Log("showAds");
        // The watched-ads counter rises only when the ad is allowed, while the order event above
        // is logged every time.
        if (!saveData.Instance.mData.LockOfFreeAds && !saveData.Instance.mData.blockInterAds)
        {
            GameManager.instance.IncreaseWatchedAds(false, 0);
            
            
            BrireVioAds.getInstance().interstitialAds();
            
           

        }
    }
    //=============================================================================
    //=============================================================================
    // Banner Ad

    public void showBannerAd()
    {
        if (!bannerloaded)
        {
            bannerloaded = true;
           
            
            BrireVioAds.getInstance().BannerAds();
       

        }
    }
    public void showBannerAd(bool showit)
    {
        
        if (SceneManager.GetActiveScene().name == "Gameplay")
        {
            gamescene = true;

        }
        // The banner is requested only while neither the ad-removal flag nor the banner block flag
        // is set.
        if (!saveData.Instance.mData.LockOfFreeAds && !saveData.Instance.mData.blockBannerAds)
        {
            showBannerAd();
        }
    }
}
