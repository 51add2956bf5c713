/*
 * Exposes the desert stage's four particle systems through a static Instance, set in Awake, so
 * other scripts can fire them. Each method moves its system to the given position and emits count
 * particles there through EmitAt.
 */
using UnityEngine;

/// <summary>
/// The desert stage's particles.
/// </summary>
public class StageDesertInfo : MonoBehaviour
{
    public static StageDesertInfo Instance;

    [SerializeField] private ParticleSystem cobra01Particle;
    [SerializeField] private ParticleSystem cobra02Particle;
    [SerializeField] private ParticleSystem ammo01Particle;
    [SerializeField] private ParticleSystem ammo02Particle;

    void Awake()
    {
        Instance = this;
    }

    public void Cobra01Particle(Vector3 position, int count)
    {
        cobra01Particle.EmitAt(position, count);
    }

    public void Cobra02Particle(Vector3 position, int count)
    {
        cobra02Particle.EmitAt(position, count);
    }

    public void Ammo01Particle(Vector3 position, int count)
    {
        ammo01Particle.EmitAt(position, count);
    }

    public void Ammo02Particle(Vector3 position, int count)
    {
        ammo02Particle.EmitAt(position, count);
    }
}
