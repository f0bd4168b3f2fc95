// Stand-in for NGUI's UIPlaySound (NGUI is not available here): plays its clip through
// NGUITools.PlaySound when its object is clicked, pressed or released, as set by trigger.
using System;
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    bool canPlay
    {
        get { return enabled; }
    }

    void OnHover(bool pIsOver)
    {
        if (!canPlay) return;
        if ((pIsOver && trigger == Trigger.OnMouseOver) || (!pIsOver && trigger == Trigger.OnMouseOut))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }

    void OnPress(bool pIsPressed)
    {
        if (!canPlay) return;
        if ((pIsPressed && trigger == Trigger.OnPress) || (!pIsPressed && trigger == Trigger.OnRelease))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }

    void OnClick()
    {
        if (canPlay && trigger == Trigger.OnClick) NGUITools.PlaySound(audioClip, volume, pitch);
    }
}
