using UnityEngine;

/// <summary>
/// Sparkles over the skinned mesh this effect is put under, with the sound of its own AudioSource
/// (played by whoever puts it there). The particle system's emission is scaled by a ratio between
/// the two; it runs once and then the effect destroys itself, or again and again when isLooped.
/// </summary>
public class TallenorSkinnedMeshParticleEffect : MonoBehaviour
{
    public bool isLooped = false;
    public float emitCountRatioMin = 1f;
    public float emitCountRatioMax = 1f;

    private ParticleSystem mParticleSystem;

    // Start runs after the one who put the effect here has set its fields.
    private void Start()
    {
        mParticleSystem = particleSystem;
        mParticleSystem.loop = isLooped;
        mParticleSystem.emissionRate *= Random.Range(emitCountRatioMin, emitCountRatioMax);
        mParticleSystem.Play();
    }

    private void Update()
    {
        if (isLooped)
        {
            return;
        }
        // A single run is over once its particles are gone and its sound has ended.
        if (!mParticleSystem.IsAlive() && (audio == null || !audio.isPlaying))
        {
            Destroy(gameObject);
        }
    }
}
