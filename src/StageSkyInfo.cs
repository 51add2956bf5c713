/*
 * Lets other scripts, through the static Instance set in Awake, emit count cloud particles at a
 * given position.
 */
using UnityEngine;

/// <summary>
/// The sky stage's particles.
/// </summary>
public class StageSkyInfo : MonoBehaviour
{
    public static StageSkyInfo Instance;

    [SerializeField] private ParticleSystem cloud01Particle;

    void Awake()
    {
        Instance = this;
    }

    public void Cloud01Particle(Vector3 position, int count)
    {
        cloud01Particle.EmitAt(position, count);
    }
}
