/*
 * Bridges the game to an Android ad and channel SDK through the current Unity activity. Awake
 * caches the activity only in AD mode. Start then reads the channel name and initialises banner,
 * reward, full-screen and interstitial ads with per-channel IDs. Public requests go through
 * AdShowRequest_Unity and ShowAd to named Java methods. Each Java call through the cached activity
 * is guarded by Hide, which is set whenever m_SDKType is not AD, so in IAP mode those calls do
 * nothing and OnADClick runs its action at once. A single pending action is stored and run by
 * UnityCallBack when a reward click code arrives.
 */
using mixsdks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses between calling the Java side (AD) and skipping it to grant rewards directly (IAP).
/// </summary>
public enum SDKType
{
    IAP,
    AD
}

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first SDKManager to wake; later copies destroy their GameObject in Awake.
    /// </summary>
    private static SDKManager instance;
    private AndroidJavaClass ac;
    /// <summary>
    /// Current Unity activity, assigned only when Hide is false, which is why every method using it
    /// checks Hide first.
    /// </summary>
    private AndroidJavaObject ao;

    private SDKManager() { }

    /// <summary>
    /// Lazily creates a GameObject with this component when none exists; AddComponent runs Awake
    /// straight away, which sets instance. A component made this way has m_SDKType at its default
    /// first value, IAP, so Hide becomes true and all Java calls are skipped.
    /// </summary>
    public static SDKManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("SDKManager").AddComponent<SDKManager>();
            }
            return instance;
        }
    }

    [SerializeField]
    public SDKType m_SDKType;
    /// <summary>
    /// When true, Update checks the Escape key each frame and calls Quit_UnityByType.
    /// </summary>
    [SerializeField]
    private bool UpdateToQuit;
    /// <summary>
    /// Seconds between automatic banner requests while IsUpdateShowBanner is set; zero or less
    /// requests a banner every frame.
    /// </summary>
    [SerializeField]
    private float UpdateShowBannerTime;
    /// <summary>
    /// Seconds counted since the last banner request; reset by UpdateShowBanner, ActiveBanner and
    /// one ad-close code.
    /// </summary>
    [HideInInspector]
    private float m_time;

    [SerializeField]
    private bool IsUpdateShowBanner;
    /// <summary>
    /// Set in Awake when m_SDKType is not AD; while true, every Java-side method returns early or
    /// returns a fixed default.
    /// </summary>
    [HideInInspector]
    private bool Hide;

    /// <summary>
    /// Channel string read from the activity in Start; stays null when Hide is set or before Start
    /// runs.
    /// </summary>
    [HideInInspector]
    public string Chanel;

    /// <summary>
    /// True once Start gets past its first channel check; it turns game-over requests into
    /// full-screen video and changes the quit path in Quit_UnityByType.
    /// </summary>
    private bool cps;


    void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            gameObject.name = "SDKManager";
        }
        else
        {
            Destroy(gameObject);
        }

        // Any mode other than AD disables the Java bridge for the whole lifetime of this
        // component.
        if (m_SDKType != SDKType.AD)
        {
            Hide = true;
        }

        if (Hide)
            return;

        // The activity is fetched once here and reused by all later Java calls; nothing below
        // reassigns it.
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Runs the banner refresh and the back-key check each frame, each behind its own serialized
    /// flag.
    /// </summary>
    void Update()
    {
        if (IsUpdateShowBanner)
        {
            UpdateShowBanner();
        }

        if (UpdateToQuit)
        {
            // On Android the back button arrives as Escape, so pressing back starts the quit flow.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Quit_UnityByType();
            }
        }
    }


    /// <summary>
    /// Runs after Awake, so Hide is already decided; in Hide mode Chanel and cps keep their
    /// defaults.
    /// </summary>
    void Start()
    {
        if (Hide)
            return;

        Chanel = GetChanel();
        // For this channel Start stops before any ad init, so cps stays false and no banner is
        // scheduled.
        if (Chanel.Contains("oppo")) return;

        cps = true;

        // Channels are matched by substring in this order, so a channel containing more than one
        // tag takes the first matching branch. Every branch makes the same four init calls,
        // differing only in the second argument, then schedules the first banner 1.5 seconds
        // later.
        if (Chanel.Contains("2345"))
        {
            UInitBanner("mix_banner", "11001", 1, 2);
            UInitReward("mix_reward", "11002", 101, -1);
            UInitFullScreenVideo("mix_full", "11003", 1001, 2);
            UInitInterstitialAd("mix_1", "11004", 1, 2);
            StartCoroutine(ShowBanner(1.5f));
        }
        else if (Chanel.Contains("233"))
        {
            UInitBanner("mix_banner", "11005", 1, 2);
            UInitReward("mix_reward", "11006", 101, -1);
            UInitFullScreenVideo("mix_full", "11007", 1001, 2);
            UInitInterstitialAd("mix_1", "11008", 1, 2);
            StartCoroutine(ShowBanner(1.5f));
        }
        else if (Chanel.Contains("瓦力"))
        {
            UInitBanner("mix_banner", string.Empty, 1, 2);
            UInitReward("mix_reward", string.Empty, 101, -1);
            UInitFullScreenVideo("mix_full", string.Empty, 1001, 2);
            UInitInterstitialAd("mix_1", string.Empty, 1, 2);
            StartCoroutine(ShowBanner(1.5f));
        }
        else if (Chanel.Contains("爱奇艺"))
        {
            // This channel also calls the login entry point, without the activity argument, before
            // its ads are initialised.
            ULogin(false);
            UInitBanner("mix_banner", "11009", 1, 2);
            UInitReward("mix_reward", "11010", 101, -1);
            UInitFullScreenVideo("mix_full", "11011", 1001, 2);
            UInitInterstitialAd("mix_1", "11012", 1, 2);
            StartCoroutine(ShowBanner(1.5f));
        }
        else if (Chanel.Contains("咪咕"))
        {
            UInitBanner("mix_banner", "11066", 1, 2);
            UInitReward("mix_reward", "11067", 101, -1);
            UInitFullScreenVideo("mix_full", "11068", 1001, 2);
            UInitInterstitialAd("mix_1", "11069", 1, 2);
            StartCoroutine(ShowBanner(1.5f));
        }
        else
        {
            // Any channel matching none of the listed substrings uses this default ID set.
            UInitBanner("mix_banner", "10996", 1, 2);
            UInitReward("mix_reward", "10997", 101, -1);
            UInitFullScreenVideo("mix_full", "10998", 1001, 2);
            UInitInterstitialAd("mix_1", "10999", 1, 2);
            StartCoroutine(ShowBanner(1.5f));
        }
    }

    /// <summary>
    /// 是否屏蔽插屏广告
    /// </summary>
    /// <returns></returns>
    public bool InterstitialAdHide(int param)
    {
        // Returns false, meaning not blocked, in Hide mode because ao is then unassigned; the
        // other is-hidden checks below follow the same rule.
        if (Hide)
            return false;

        return ao.Call<bool>("isInterstitialAdHide", param);
    }

    /// <summary>
    /// 是否屏蔽插屏广告2
    /// </summary>
    /// <returns></returns>
    public bool InterstitialAdHide2(string adId, int param)
    {
        if (Hide)
            return false;

        return ao.Call<bool>("isInterstitialAdHide2", adId, param);
    }

    /// <summary>
    /// 是否屏蔽原生插屏广告
    /// </summary>
    /// <returns></returns>
    public bool isNativeInterstitialAdHide(int param)
    {
        if (Hide)
            return false;

        return ao.Call<bool>("isNativeInterstitialAdHide", param);
    }

    /// <summary>
    /// 是否屏蔽原生插屏广告2
    /// </summary>
    /// <returns></returns>
    public bool isNativeInterstitialAdHide2(string adId, int param)
    {
        if (Hide)
            return false;

        return ao.Call<bool>("isNativeInterstitialAdHide2", adId, param);
    }

    /// <summary>
    /// 是否屏蔽激励视频
    /// </summary>
    /// <returns></returns>
    public bool isRewardHide(int param)
    {
        if (Hide)
            return false;

        return ao.Call<bool>("isRewardHide", param);
    }

    /// <summary>
    /// 获取当前渠道号
    /// </summary>
    /// <returns></returns>
    public string GetChanel()
    {
        if (Hide)
            return "Null";

        // In Hide mode the fixed string "Null" is returned instead of asking the activity.
        return ao.Call<string>("UChannel");
    }

    /// <summary>
    /// 初始化插屏广告
    /// </summary>
    private void UInitInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        // The activity itself goes first, followed by adId, openId, param and limit; the other
        // init methods use the same argument order.
        ao.Call("UInitInterstitialAd", ao, adId, openId, param, limit);
    }


    /// <summary>
    /// 初始化插屏广告2
    /// </summary>
    private void UInitInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitInterstitialAd2", ao, adId, openId, param, limit);
    }


    /// <summary>
    /// 初始化原生插屏广告
    /// </summary>
    private void UInitNativeInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitNativeInterstitialAd", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 初始化原生插屏广告2
    /// </summary>
    private void UInitNativeInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitNativeInterstitialAd2", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 初始化原生插屏广告，复用数组
    /// </summary>
    private void UInitMultipleNativeInterstitialAd(string[] adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        // The whole string array is sent as a single Java argument.
        ao.Call("UInitMultipleNativeInterstitialAd", ao, adId, openId, param, limit);
    }


    /// <summary>
    /// 优先展示进度完成
    /// </summary>
    private void initInterstitialAd2_Over(string adId)
    {
        if (Hide)
            return;

        // Only the ad ID is passed, with no activity argument.
        ao.Call("initInterstitialAd2_Over", adId);
    }

    /// <summary>
    /// 初始化全屏广告
    /// </summary>
    private void UInitFullScreenVideo(string adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitFullScreenVideo", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 初始化激励视频
    /// </summary>
    private void UInitReward(string adId, string openId, int param, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitReward", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 初始化banner广告
    /// </summary>
    /// <param name="adId"></param>
    /// <param name="openId"></param>
    /// <param name="gravity"></param>
    private void UInitBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
            return;

        // gravity travels in the same slot the other init calls use for param; Start passes 1 for
        // every channel.
        ao.Call("UInitBanner", ao, adId, openId, gravity, limit);
    }


    private void UCloseBanner()
    {
        if (Hide)
            return;

        // Closes with no arguments, unlike the init calls, which pass the activity.
        ao.Call("UCloseBanner");
    }


    /// <summary>
    /// 初始化模板banner广告
    /// </summary>
    private void UInitNativeTempletBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitNativeTempletBanner", ao, adId, openId, gravity, limit);
    }


    /// <summary>
    /// 初始化原生banner广告
    /// </summary>
    private void UInitNativeBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
            return;

        ao.Call("UInitNativeBanner", ao, adId, openId, gravity, limit);
    }


    /// <summary>
    /// 跳转应用市场
    /// </summary>
    private void UJump2Market()
    {
        if (Hide)
            return;

        ao.Call("UJump2Market");
    }

    /// <summary>
    /// 显示开屏
    /// </summary>
    public void UShowSplashAd()
    {
        if (Hide)
            return;

        ao.Call("UShowSplashAd");
    }

    /// <summary>
    /// 安装推广
    /// </summary>
    public void UPopularize()
    {
        if (Hide)
            return;

        ao.Call("UPopularize");
    }

    /// <summary>
    /// 调用原生应用
    /// </summary>
    public void UNativeLink()
    {
        if (Hide)
            return;

        // Unlike UShowSplashAd and UPopularize, this call passes the activity.
        ao.Call("UNativeLink", ao);
    }


    /// <summary>
    /// 显示绿皮
    /// </summary>
    /// <param name="msg"></param>
    private void ShowToast(string msg)
    {
        if (Hide)
            return;

        ao.Call("showToast", msg);
    }


    /// <summary>
    /// 渠道的登陆接口
    /// </summary>
    public void ULogin(bool hasParm = false)
    {
        if (Hide)
            return;

        // hasParm picks between calling ULogin with no arguments or with the activity;
        // UVerifiedInfo and ULeisure use the same switch.
        if (!hasParm)
        {
            ao.Call("ULogin");
        }
        else
        {
            ao.Call("ULogin", ao);
        }
    }

    /// <summary>
    /// 渠道的实名认证的接口
    /// </summary>
    public void UVerifiedInfo(bool hasParm = false)
    {
        if (Hide)
            return;

        if (!hasParm)
        {
            ao.Call("UVerifiedInfo");
        }
        else
        {
            ao.Call("UVerifiedInfo", ao);
        }
    }

    /// <summary>
    /// 渠道的防沉迷返回接口
    /// </summary>
    public void ULeisure(bool hasParm = false)
    {
        if (Hide)
            return;

        if (!hasParm)
        {
            ao.Call("ULeisure");
        }
        else
        {
            ao.Call("ULeisure", ao);
        }
    }

    /// <summary>
    /// Maps each ADType to one Java show method. Parm goes only to the interstitial, native, reward
    /// and full-screen calls, ADID only to the two variants ending in 2, and the banner calls take
    /// no arguments. Unlisted types do nothing.
    /// </summary>
    private void ShowAd(ADType AD_TYPE, int Parm = 0, string ADID = "")
    {
        if (Hide)
            return;

        switch (AD_TYPE)
        {
            //普通插屏
            case ADType.NORMAL_1:
                ao.Call("UShowInterstitialAd", Parm);
                break;
            //普通插屏2
            case ADType.NORMAL_2:
                ao.Call("UShowInterstitialAd2", ADID, Parm);
                break;
            //原生插屏
            case ADType.NATIVE_1:

                ao.Call("UShowNativeInterstitialAd", Parm);
                break;
            //原生插屏2
            case ADType.NATIVE_2:
                ao.Call("UShowNativeInterstitialAd2", ADID, Parm);
                break;
            //原生插屏复用
            case ADType.NATIVE_MUL:
                ao.Call("UShowMultipleNativeInterstitialAd", Parm);
                break;
            //Banner:
            case ADType.BANNER:

                ao.Call("UShowBanner");
                break;
            //原生Banner:
            case ADType.BANNER_NATIVE:

                ao.Call("UShowNativeBanner");
                break;
            //模版banner:
            case ADType.BANNER_TEMPLET:

                ao.Call("UShowNativeTempletBanner");
                break;
            //激励视频
            case ADType.REWARD:
                ao.Call("UShowReward", Parm);
                break;
            case ADType.FULLSCREENVIDEO:
                ao.Call("UShowFullScreenVideo", Parm);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Public entry for ad requests. After the Hide check it may override Sort for ID 1001, then
    /// maps the ADSort to an ADType and forwards ID as the show parameter. For example, a request
    /// with ADSort.BANNER and ID 1001 becomes ShowAd(FULLSCREENVIDEO, 1001) when cps is true, and
    /// ShowAd(NORMAL_1, 1001) when it is false.
    /// </summary>
    public void AdShowRequest_Unity(ADSort Sort, int ID = 0, string AD_ID = "")
    {
        print("AdShowRequest_Unity");

        //在非广告情况下，直接返回
        if (Hide)
            return;

        // ID 1001 replaces whatever Sort the caller gave, so this ID can never produce a banner or
        // reward request.
        if (ID == 1001)//游戏结束
        {
            if (cps)
            {
                Sort = ADSort.FULLSCREENVIDEO;
            }
            else
            {
                Sort = ADSort.IMAGE;
            }
        }

        switch (Sort)
        {
            case ADSort.BANNER:
                // Banner requests ignore ID.
                ShowAd(ADType.BANNER);
                break;
            case ADSort.IMAGE:
                ShowAd(ADType.NORMAL_1, ID);
                break;
            case ADSort.REWARD:
                ShowAd(ADType.REWARD, ID);
                break;
            case ADSort.FULLSCREENVIDEO:
                ShowAd(ADType.FULLSCREENVIDEO, ID);
                break;
            default:
                // Any other ADSort value only logs an error.
                Debug.LogError("This Sort is Undefine :" + Sort.ToString());
                break;
        }
    }


    //callback
    private Action curAction = null;
    /// <summary>
    /// Stores value as the single pending action, replacing any earlier one that has not yet run.
    /// In AD mode it requests a reward ad with ID 101, and the action runs later when onAdClick
    /// receives code "101"; in IAP mode it runs at once.
    /// </summary>
    public void OnADClick(Action value)
    {
        curAction = value;
        if (m_SDKType == SDKType.AD)
        {
            AdShowRequest_Unity(ADSort.REWARD, 101);
        }
        else
        {
            //iap
            UnityCallBack();
        }
    }

    /// <summary>
    /// Waits the given seconds, then requests a banner; Start uses it to delay the first banner by
    /// 1.5 seconds.
    /// </summary>
    private IEnumerator ShowBanner(float time = 1.5f)
    {
        yield return new WaitForSeconds(time);

        AdShowRequest_Unity(ADSort.BANNER);
    }

    private void UpdateShowBanner()
    {
        // Counts frame time; on reaching the interval it requests a banner and restarts from zero,
        // dropping any overshoot. With an interval of 30 and 0.02-second frames, a request goes
        // out about every 1500 frames.
        m_time += Time.deltaTime;
        if (m_time >= UpdateShowBannerTime)
        {
            AdShowRequest_Unity(ADSort.BANNER);
            m_time = 0f;
        }
    }

    /// <summary>
    /// Both branches restart the timer, so after showing or closing a banner the next automatic
    /// request is a full interval away.
    /// </summary>
    public void ActiveBanner(bool open)
    {
        if (open)
        {
            m_time = 0f;
            AdShowRequest_Unity(ADSort.BANNER);
        }
        else
        {
            m_time = 0f;
            UCloseBanner();
        }
    }

    //we use this method when we update success
    public void Quit_Unity()
    {
        print("SDKQuit");
        // Looks up the activity afresh instead of using ao, so it does not depend on Hide; the
        // using block disposes the Java class handle.
        using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject acLocal = up.GetStatic<AndroidJavaObject>("currentActivity");

            if (acLocal != null)
            {
                acLocal.Call("UQuitGame", acLocal);
            }
        }
    }

    //we use this method when we update false
    public void Quit_UnityByType()
    {
        // With cps set, every channel except one exact name quits the Unity app directly. That
        // channel, and every case without cps, falls through to the SDK quit in AD mode or to
        // Application.Quit otherwise. The comparison here is exact equality, unlike the substring
        // checks in Start.
        if (cps)
        {
            if (Chanel != "爱奇艺")
            {
                Application.Quit();
                return;
            }
        }


        if (m_SDKType == SDKType.AD)
        {
            Quit_Unity();
        }
        else
        {
            Application.Quit();
        }
    }

    #region callback

    private void onAdReady(System.Object obj)
    {
    }

    /// <summary>
    /// Null returns early; only the single listed close code resets the banner timer, and all other
    /// codes are ignored.
    /// </summary>
    private void onAdClose(System.Object obj)
    {
        string code = string.Empty;

        if (obj == null)
            return;

        code = obj as string;

        switch (code)
        {
            case "":
                m_time = 0f;
                break;

            default:
                break;
        }
    }

    private void onAdShow(System.Object obj)
    {
    }

    private void onAdFailed(System.Object obj)
    {
    }

    /// <summary>
    /// Code "101" matches the reward ID sent by OnADClick and runs the pending action; other codes
    /// do nothing.
    /// </summary>
    private void onAdClick(System.Object obj)
    {
        string code = string.Empty;

        if (obj == null)
            return;

        code = obj as string;

        switch (code)
        {
            //激励广告
            case "101":

                UnityCallBack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Expects a message of the form code_status. Anything that does not split into exactly two
    /// parts, or has status "1", is ignored; for code 101 with any other status a toast is shown.
    /// For example, "101_0" shows the toast, while "101_1" and "101" do nothing.
    /// </summary>
    private void onShowMsg(System.Object obj)
    {
        string code = string.Empty;

        if (obj == null)
            return;

        code = obj as string;

        string[] codes = code.Split('_');
        if (codes.Length != 2)
            return;

        if (codes[1] == "1")
            return;

        switch (codes[0])
        {
            //激励广告
            case "101":

                ShowToast("资源未准备好");

                break;
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// Runs the pending action at most once and clears it, so a repeated reward code does nothing
    /// until OnADClick stores a new action.
    /// </summary>
    private void UnityCallBack()
    {
        if (curAction != null)
        {
            curAction();
        }

        curAction = null;
    }
}
