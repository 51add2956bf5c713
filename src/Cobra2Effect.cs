/*
 * Floor-break effect that spawns the second cobra particle at its position, but only while a
 * desert stage instance exists; it also plays break, hit and landing sounds.
 */
using UnityEngine;

public class Cobra2Effect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		if (StageDesertInfo.Instance)
		{
			StageDesertInfo.Instance.Cobra02Particle(transform.position, 14);
		}
	}

	public override void BrokenSound()
	{
		AudioManager.Instance.PlaySFX("slime_break");
	}

	public override void HitSound()
	{
		AudioManager.Instance.PlaySFX("forest_mushroom_hit");
	}

	public override void OnGroundSound()
	{
		AudioManager.Instance.PlaySFX("building_down");
	}
}
