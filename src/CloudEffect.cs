/*
 * Floor-break effect that spawns sky-stage cloud particles at its position and plays break and hit
 * sounds.
 */
using UnityEngine;

public class CloudEffect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		StageSkyInfo.Instance.Cloud01Particle(transform.position, 14);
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
