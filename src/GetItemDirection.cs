using UnityEngine;

/// <summary>
/// The effects of coins and diamonds coming in.
/// </summary>
public class GetItemDirection : MonoBehaviour
{
    [SerializeField] private ParticleSystem coinParticle;
    [SerializeField] private ParticleSystem diamondParticle;

    private int particleCount = 10;

    public void GetCoin()
    {
        coinParticle.Emit(particleCount);
    }

    public void GetDiamond()
    {
        diamondParticle.Emit(particleCount);
    }
}
