/*
 * Floor-break effect for one airship floor type: it spawns a stage particle burst at this floor
 * when broken and plays wood break, hit and landing sounds.
 */
using UnityEngine;

public class AirShip1Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // Skipped when no StageSteamPunkInfo instance exists.
        if (StageSteamPunkInfo.Instance)
        {
            StageSteamPunkInfo.Instance.Type03Particle(transform.position, 14);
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
