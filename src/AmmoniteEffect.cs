/*
 * Floor-break effect that spawns the desert stage's Ammo01 particle at this floor and plays
 * slime-break and mushroom-hit sounds.
 */
using UnityEngine;

public class AmmoniteEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDesertInfo.Instance.Ammo01Particle(transform.position, 14);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }
}
