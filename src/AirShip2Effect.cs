/*
 * Floor-break effect for a second airship floor type: same sounds as the first, but the break
 * spawns the Type03Particle2 burst at this floor.
 */
using UnityEngine;

public class AirShip2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // Skipped when no StageSteamPunkInfo instance exists.
        if (StageSteamPunkInfo.Instance)
        {
            StageSteamPunkInfo.Instance.Type03Particle2(transform.position, 14);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
