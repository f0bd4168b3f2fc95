using UnityEngine;

/// <summary>
/// Sparkles over the skinned mesh this effect is put under, with the sound of its own AudioSource.
/// The emit count is scaled between the two ratios.
/// </summary>
public class TallenorSkinnedMeshParticleEffect : MonoBehaviour
{
    public bool isLooped = false;
    public float emitCountRatioMin = 1f;
    public float emitCountRatioMax = 1f;

    // later (issue 4): emit the particle system over the parent SkinnedMeshRenderer's mesh, with an
    // emit count between the ratios; once, or again and again when isLooped; destroy itself when a
    // single run ends.
}
