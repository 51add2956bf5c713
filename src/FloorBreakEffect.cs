using UnityEngine;

/// <summary>
/// The effects of a floor piece: when it breaks, when it is hit and when it lands.
/// </summary>
public abstract class FloorBreakEffect : MonoBehaviour
{
    public abstract void BrokenEffect();

    public abstract void BrokenSound();

    public abstract void HitSound();

    /// <summary>
    /// Silent unless the piece overrides it.
    /// </summary>
    public virtual void OnGroundSound()
    {
    }
}
