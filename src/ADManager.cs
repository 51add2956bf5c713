using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-persistent ironSource wrapper. Only the first instance is kept, and it alone gets the
/// tracker component.
/// </summary>
public class ADManager : MonoBehaviour
{
    public static ADManager Instance;

    private const string AndroidID = "YOUR_ANDROID_APP_KEY";
    private const string IosID = "YOUR_IOS_APP_KEY";
    private bool isShowBanner;
    private enum BannerState { SHOW, HIDE }
    private Percent.Event.PercentTracker tracker;
    private bool isRewardVideoEnd;
    private bool isRewardVideoClose;
    private bool rewardVideoSuccess;
    private UnityEvent onReward = new UnityEvent();

    private int inGameSceneIndex = 2;
    /// <summary>
    /// Stays -1 until the first sceneLoaded event after InitAD subscribes.
    /// </summary>
    private int currentSceneIndex = -1;
    private BannerState bannerState = BannerState.HIDE;
    private float prevBgmVolume = 1;

	void Awake () {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            // The tracker is added once, on the surviving instance.
            tracker = this.gameObject.AddComponent<Percent.Event.PercentTracker>();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
	void Start () {
        InitAD();
    }
    public void InitAD()
    {
        if(!IsNoAds())
        {
            InitRewardedVideo();
        }
        else
        {
            InitRewardedVideo();
        }

        // Subscribed on every InitAD call, so calling it again adds a second handler.
        SceneManager.sceneLoaded += OnLevelWasLoaded_V_5_4_0;
    }

    #region Banner
    /// <summary>
    /// Each call adds another set of handlers, so handlers would fire once per registration.
    /// </summary>
    private void InitBanner()
    {
        //IronSource Events

        //Add BannerAdLoaded event
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        //Add BannerAdLoadFailed event
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        //Add BannerAdClicked event
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        //Add BannerAdScreenPresented event
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        //Add BannerAdScreenDismissed event
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        //Add BannerAdLeftApplication event
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
    }
    #endregion
    #region Interstitial
    private void InitInterstitial()
    {
        //IronSource Interstitial Events
        //Add  InterstitialAdReadyEvent event
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        //Add InterstitialAdLoadFailedEvent event
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        //Add InterstitialAdShowSucceededEvent event	
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        //Add InterstitialAdShowFailedEvent event
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        //Add InterstitialAdClickedEvent event
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        //Add InterstitialAdOpenedEvent event
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        //Add InterstitialAdClosedEvent event
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

        // Loading starts only after the handlers are registered, so ready and failed events reach
        // them.
        IronSource.Agent.loadInterstitial();
    }
    public void ShowInterstitialAd()
    {
    }
    #endregion
    #region Start, Stop Banner Coroutines
    private void startBannerCoroutine()
    {
    }
    private IEnumerator setStatusOfBanner()
    {
        yield break;
    }
    public void ShowBanner()
    {
    }


    public void HideBanner()
    {
    }

    #endregion
    private void OnLevelWasLoaded_V_5_4_0(Scene scene, LoadSceneMode mode)
    {
        // Records the build index for comparison with inGameSceneIndex, which is 2.
        currentSceneIndex = scene.buildIndex;
    }
    #region Rewarded Video
    private void InitRewardedVideo()
    {
    }

    /// <summary>
    /// The background music is muted while the passed reward runs, then set back to its volume.
    /// </summary>
    public void ShowRewardedVideo(UnityAction onReward)
    {
        prevBgmVolume = BGMManager.Instance.masterVolume;
        BGMManager.Instance.masterVolume = 0;
        onReward.Invoke();
        BGMManager.Instance.masterVolume = prevBgmVolume;
    }
    #endregion
    public bool IsNoAds()
    {
        // Always returns true.
        return true;
    }

    #region IronSource event callback
    /************* Interstitial AdInfo Delegates *************/
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }
    void InterstitialAdShowSucceededEvent()
    {
    }
    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
    }
    void InterstitialAdClickedEvent()
    {
    }
    void InterstitialAdClosedEvent()
    {
    }

    void InterstitialAdReadyEvent()
    {
    }

    void InterstitialAdOpenedEvent()
    {
    }
    /**************** Banner AdInfo Delegates ****************/

    //Invoked once the banner has loaded
    void BannerAdLoadedEvent()
    {
    }

    //Invoked when the banner loading process has failed.
    void BannerAdLoadFailedEvent(IronSourceError error)
    {
    }
    // Invoked when end user clicks on the banner ad
    void BannerAdClickedEvent()
    {
    }

    //Notifies the presentation of a full screen content following user click
    void BannerAdScreenPresentedEvent()
    {
    }
    //Notifies the presented screen has been dismissed
    void BannerAdScreenDismissedEvent()
    {
    }
    //Invoked when the user leaves the app
    void BannerAdLeftApplicationEvent()
    {
    }

    //Invoked when the video ad credits the user with a reward.
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
    }

    //Invoked when the RewardedVideo ad view has opened.
    void RewardedVideoAdOpenedEvent()
    {
    }
    //Invoked when the RewardedVideo ad view is closed.
    void RewardedVideoAdClosedEvent()
    {
    }
    IEnumerator WaitRewardSuccess()
    {
        yield break;
    }
    //Invoked when there is a change in the ad availability status.
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        // Availability is only logged.
        Debug.Log("RewardedVideoAvailabilityChangedEvent: " + available);
    }

    //The event is invoked when the RewardedVideo ad view has started playing
    void RewardedVideoAdStartedEvent()
    {
        Debug.Log("RewardedVideoAdStartedEvent");
    }
    //The event is invoked when the RewardedVideo ad view has finished playing
    void RewardedVideoAdEndedEvent()
    {
        Debug.Log("RewardedVideoAdEndedEvent");
    }
    //Invoked when the Rewarded Video failed to show
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        Debug.Log(error);
    }

    #endregion

    private void OnApplicationPause(bool isPaused)
    {
    }
}
