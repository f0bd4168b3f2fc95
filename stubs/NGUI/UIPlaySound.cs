// Stand-in for NGUI's UIPlaySound (NGUI is not available here): plays its clip through
// NGUITools.PlaySound when its object is clicked, pressed or released, as set by trigger.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPress,
        OnRelease,
    }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    void OnPress(bool pIsPressed)
    {
        if (!enabled) return;
        if ((pIsPressed && trigger == Trigger.OnPress) || (!pIsPressed && trigger == Trigger.OnRelease))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) NGUITools.PlaySound(audioClip, volume, pitch);
    }
}
