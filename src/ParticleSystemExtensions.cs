using UnityEngine;

public static class ParticleSystemExtensions
{
    /// <summary>
    /// Emits the particle system's burst of count at that position.
    /// </summary>
    public static void EmitAt(this ParticleSystem particle, Vector3 position, int count)
    {
        particle.transform.position = position;
        particle.Emit(count);
    }
}
