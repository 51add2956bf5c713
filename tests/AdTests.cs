/*
 * Checks how SDKManager and ADManager drive the ad activity, which records each call it gets as an
 * "activity ..." event. Each test loads the scene with an SDK mode and a channel. It then acts
 * through public calls, SendMessage, simulated time or key presses. Finally it reads the order of
 * events, counters bumped by reward callbacks, or EngineHost.HasQuit.
 */
using System.Linq;
using System.Reflection;
using mixsdks;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    /// <summary>
    /// Drops the 9-character "activity " prefix and joins the rest with "|". For example, "activity
    /// ULogin" gives "ULogin", and a run with no activity call gives an empty string.
    /// </summary>
    string ActivityCalls() => string.Join("|", Events.Where(e => e.StartsWith("activity ")).Select(e => e.Substring(9)));

    /// <summary>
    /// The expected strings fix the order of the init calls: the second channel logs in before its
    /// ads, and oppo gets no activity call at all.
    /// </summary>
    [Theory]
    [InlineData("2345", "UInitBanner mix_banner 11001 1 2|UInitReward mix_reward 11002 101 -1|UInitFullScreenVideo mix_full 11003 1001 2|UInitInterstitialAd mix_1 11004 1 2")]
    [InlineData("爱奇艺", "ULogin|UInitBanner mix_banner 11009 1 2|UInitReward mix_reward 11010 101 -1|UInitFullScreenVideo mix_full 11011 1001 2|UInitInterstitialAd mix_1 11012 1 2")]
    [InlineData("oppo", "")]
    public void ChannelDecidesTheAdsInitialised(string channel, string calls)
    {
        Load(channel: channel);

        Assert.Equal(calls, ActivityCalls());
    }

    [Fact]
    public void BannerIsAskedAfterStartAndEveryInterval()
    {
        Load();
        Assert.DoesNotContain("activity UShowBanner", Events);

        // No banner is requested at load, exactly one within 1.6 s of play, and exactly one more
        // over the next 30 s.
        EngineHost.Run(1.6f);
        Assert.Single(Events, "activity UShowBanner");
        EngineHost.Run(30f);
        Assert.Equal(2, Events.Count(e => e == "activity UShowBanner"));

        // Turning the banner off and on calls the activity at once, without waiting for the timer.
        SDKManager.Instance.ActiveBanner(false);
        Assert.Equal("activity UCloseBanner", Events.Last());
        SDKManager.Instance.ActiveBanner(true);
        Assert.Equal("activity UShowBanner", Events.Last());
    }

    [Fact]
    public void WatchedRewardRunsTheWaitingActionOnce()
    {
        Load(channel: "2345");
        int runs = 0;

        SDKManager.Instance.OnADClick(() => runs++);
        // Showing the reward already made the activity answer onAdClick for 101. This second
        // message must leave runs at 1, so the waiting action runs only once.
        Find("SDKManager").SendMessage("onAdClick", "101");

        Assert.Equal(1, runs);
        Assert.Contains("activity UShowReward 101", Events);
    }

    [Fact]
    public void RewardNotInitialisedShowsTheNotReadyToast()
    {
        // Oppo initialises no reward ad, so the activity answers onShowMsg with "101_0" and the
        // action never runs.
        Load(channel: "oppo");
        int runs = 0;

        SDKManager.Instance.OnADClick(() => runs++);

        Assert.Equal(0, runs);
        Assert.Contains("toast 资源未准备好", Events);
    }

    [Theory]
    [InlineData("default", "activity UShowFullScreenVideo 1001")]
    [InlineData("oppo", "activity UShowInterstitialAd 1001")]
    public void GameOverRequestIsRedirected(string channel, string shown)
    {
        Load(channel: channel);

        // A reward request with param 1001 becomes a full-screen video on the default channel and
        // an interstitial on oppo.
        SDKManager.Instance.AdShowRequest_Unity(ADSort.REWARD, 1001);

        Assert.Equal(shown, Events.Last());
    }

    [Theory]
    [InlineData("default", false)]
    [InlineData("爱奇艺", true)]
    [InlineData("oppo", true)]
    public void EscapeQuitsAtOnceOrThroughTheActivity(string channel, bool throughActivity)
    {
        Load(channel: channel);

        // The default channel quits directly, while the other two go through UQuitGame, which
        // calls Application.Quit.
        EngineHost.PressKey(KeyCode.Escape);

        Assert.True(EngineHost.HasQuit);
        Assert.Equal(throughActivity, Events.Contains("activity UQuitGame"));
    }

    [Fact]
    public void OtherPublicCallsReachTheActivity()
    {
        Load();
        int before = Events.Count;

        SDKManager.Instance.UShowSplashAd();
        SDKManager.Instance.UPopularize();
        SDKManager.Instance.UNativeLink();
        // Passing true selects the overloads that take the activity, which the log shows with a
        // trailing "activity".
        SDKManager.Instance.ULogin(true);
        SDKManager.Instance.UVerifiedInfo();
        SDKManager.Instance.ULeisure(true);

        Assert.Equal(new[] { "activity UShowSplashAd", "activity UPopularize", "activity UNativeLink", "activity ULogin activity",
            "activity UVerifiedInfo", "activity ULeisure activity" }, Events.Skip(before));
        Assert.False(SDKManager.Instance.isRewardHide(101));
        Assert.False(SDKManager.Instance.InterstitialAdHide2("mix_1", 1));
    }

    [Fact]
    public void IapModeCallsNoActivityAndRunsTheActionAtOnce()
    {
        // IAP mode calls no activity: the action runs at once, and the channel reads "Null".
        Load(SDKType.IAP, "2345");
        int runs = 0;

        SDKManager.Instance.OnADClick(() => runs++);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.BANNER);
        EngineHost.Run(2f);

        Assert.Equal(1, runs);
        Assert.Equal("", ActivityCalls());
        Assert.Equal("Null", SDKManager.Instance.GetChanel());
        EngineHost.PressKey(KeyCode.Escape);
        Assert.True(EngineHost.HasQuit);
    }

    [Fact]
    public void InstanceWithNoSceneObjectMakesOneThatLastsAndAnswers()
    {
        Load();
        // With the scene's SDKManager destroyed, Instance makes one new manager and returns that
        // same one on every read.
        Object.Destroy(Find("SDKManager"));

        SDKManager made = SDKManager.Instance;
        Assert.Same(made, SDKManager.Instance);
        Assert.True(made);
        Assert.Equal("Null", made.GetChanel());
    }

    [Fact]
    public void OneADManagerPersistsWithItsTrackerAndRecordsLoadedScenes()
    {
        Load();
        ADManager first = ADManager.Instance;
        // The scene index is private, so it is read by reflection; it holds 1 after the first
        // load.
        FieldInfo sceneIndex = typeof(ADManager).GetField("currentSceneIndex", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.NotNull(first.GetComponent<Percent.Event.PercentTracker>());
        Assert.Equal(1, sceneIndex.GetValue(first));

        int rewards = 0;
        BGMManager.Instance.masterVolume = 0.5f;
        first.ShowRewardedVideo(() => rewards++);
        Assert.Equal(1, rewards);
        Assert.Equal(0.5f, BGMManager.Instance.masterVolume);

        ADManager second = null;
        // The duplicate added in scene 2 is destroyed, while the first stays Instance and its
        // index becomes 2.
        EngineHost.LoadScene(2, () => second = new GameObject("ADManager").AddComponent<ADManager>());

        Assert.False(second);
        Assert.True(first);
        Assert.Same(first, ADManager.Instance);
        Assert.Equal(2, sceneIndex.GetValue(first));
    }
}
