using UnityEngine;

/// <summary>
/// The steampunk stage's particles.
/// </summary>
public class StageSteamPunkInfo : MonoBehaviour
{
    public static StageSteamPunkInfo Instance;

    [SerializeField] private ParticleSystem type03Particle;
    [SerializeField] private ParticleSystem type03Particle2;

    void Awake()
    {
        Instance = this;
    }

    public void Type03Particle(Vector3 position, int count)
    {
        type03Particle.transform.position = position;
        type03Particle.Emit(count);
    }

    public void Type03Particle2(Vector3 position, int count)
    {
        type03Particle2.transform.position = position;
        type03Particle2.Emit(count);
    }
}
