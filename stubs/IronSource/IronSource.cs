// Stand-in for the ironSource ad network: not rebuilt. Handlers can be added to its banner and
// interstitial events, and loading an interstitial reports it ready.
using System;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    /// <summary>
    /// Reports ready at once, inside this call; the real SDK loads asynchronously and can raise
    /// load-failed instead.
    /// </summary>
    public void loadInterstitial() => IronSourceEvents.RaiseInterstitialAdReady();
}

public static class IronSourceEvents
{
    public static event Action onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
    public static event Action onBannerAdClickedEvent;
    public static event Action onBannerAdScreenPresentedEvent;
    public static event Action onBannerAdScreenDismissedEvent;
    public static event Action onBannerAdLeftApplicationEvent;
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    internal static void RaiseInterstitialAdReady() => onInterstitialAdReadyEvent?.Invoke();
}

public class IronSourceError
{
    public override string ToString() => "IronSourceError";
}

public class IronSourcePlacement { }
