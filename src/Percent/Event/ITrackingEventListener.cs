using UnityEngine;

namespace Percent.Event
{
    /// <summary>
    /// トラッキングイベント管理
    /// </summary>
    public interface ITrackingEventListener
    {

        /// <summary>
		/// イベントのトリガー
		/// </summary>
		/// <param name="arg">イベント引数</param>
        void onTriggerTrackingEvent<T>(T arg);
    }

    /// <summary>
    /// Names the purchase and ad events that listeners receive through the generic trigger.
    /// </summary>
    public enum TrackerEventType
    {
        /// <summary>アプリ内課金</summary>
        IN_APP_PURCHASE,
        /// <summary>インタースティシャル広告</summary>
        SEE_ADS_INTERSTITIAL,
        /// <summary>報酬広告</summary>
        SEE_ADS_REWARD,
    }
}
