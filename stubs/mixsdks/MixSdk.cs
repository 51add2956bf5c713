// Stand-in for the channel ad SDK (mixsdks): its ad kinds, and the Android activity that
// SDKManager calls by name through AndroidJavaObject. Not rebuilt: the activity answers with the
// channel the host set, remembers what was initialised, and reports what it did in
// EngineHost.Events; a reward ad counts as watched when one was initialised for its param.
using System.Collections.Generic;
using UnityEngine;

namespace mixsdks
{
    public enum ADSort { BANNER, IMAGE, REWARD, FULLSCREENVIDEO }

    public enum ADType { NORMAL_1, NORMAL_2, NATIVE_1, NATIVE_2, NATIVE_MUL, BANNER, BANNER_NATIVE, BANNER_TEMPLET, REWARD, FULLSCREENVIDEO }

    public class SdkActivity
    {
        private readonly string channel;
        private readonly HashSet<int> rewardParams = new HashSet<int>();

        public SdkActivity(string channel) { this.channel = channel; }

        public string UChannel() => channel;

        public void UInitBanner(object activity, string adId, string openId, int gravity, int limit) => Did("UInitBanner", adId, openId, gravity, limit);
        public void UInitFullScreenVideo(object activity, string adId, string openId, int param, int limit) => Did("UInitFullScreenVideo", adId, openId, param, limit);
        public void UInitInterstitialAd(object activity, string adId, string openId, int param, int limit) => Did("UInitInterstitialAd", adId, openId, param, limit);

        public void UInitReward(object activity, string adId, string openId, int param, int limit)
        {
            rewardParams.Add(param);
            Did("UInitReward", adId, openId, param, limit);
        }

        /// <summary>Plays the reward ad initialised for param and reports it watched, else reports it not ready.</summary>
        public void UShowReward(int param)
        {
            Did("UShowReward", param);
            GameObject receiver = GameObject.Find("SDKManager");
            if (rewardParams.Contains(param))
                receiver?.SendMessage("onAdClick", param.ToString());
            else
                receiver?.SendMessage("onShowMsg", param + "_0");
        }

        public void UShowBanner() => Did("UShowBanner");
        public void UCloseBanner() => Did("UCloseBanner");
        public void UShowInterstitialAd(int param) => Did("UShowInterstitialAd", param);
        public void UShowFullScreenVideo(int param) => Did("UShowFullScreenVideo", param);
        public void UShowSplashAd() => Did("UShowSplashAd");
        public void UPopularize() => Did("UPopularize");
        public void UNativeLink(object activity) => Did("UNativeLink");
        public void showToast(string msg) => EngineHost.Events.Add("toast " + msg);
        public void ULogin() => Did("ULogin");
        public void ULogin(object activity) => Did("ULogin", "activity");
        public void UVerifiedInfo() => Did("UVerifiedInfo");
        public void UVerifiedInfo(object activity) => Did("UVerifiedInfo", "activity");
        public void ULeisure() => Did("ULeisure");
        public void ULeisure(object activity) => Did("ULeisure", "activity");
        public bool isInterstitialAdHide(int param) => false;
        public bool isInterstitialAdHide2(string adId, int param) => false;
        public bool isNativeInterstitialAdHide(int param) => false;
        public bool isNativeInterstitialAdHide2(string adId, int param) => false;
        public bool isRewardHide(int param) => false;

        public void UQuitGame(object activity)
        {
            Did("UQuitGame");
            Application.Quit();
        }

        private static void Did(string call, params object[] args) =>
            EngineHost.Events.Add(("activity " + call + " " + string.Join(" ", args)).TrimEnd());
    }
}
