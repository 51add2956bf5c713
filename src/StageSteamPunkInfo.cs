/*
 * Lets other scripts, through the static Instance set in Awake, emit particles from either of the
 * stage's two particle systems, each moved first to the given position.
 */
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
        type03Particle.EmitAt(position, count);
    }

    public void Type03Particle2(Vector3 position, int count)
    {
        type03Particle2.EmitAt(position, count);
    }
}
