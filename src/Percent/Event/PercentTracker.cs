using UnityEngine;

namespace Percent.Event
{
    /// <summary>
    /// Receives the game's tracking events and logs them.
    /// </summary>
    public class PercentTracker : MonoBehaviour, ITrackingEventListener
    {
        public void onTriggerTrackingEvent<T>(T arg)
        {
            Debug.Log("Tracking event: " + arg);
        }
    }
}
