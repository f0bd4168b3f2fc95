// Stand-in for NGUI's UIPlaySound (NGUI is not available here): plays its clip through
// NGUITools.PlaySound when its object is clicked.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;

    void OnClick()
    {
        if (enabled) NGUITools.PlaySound(audioClip);
    }
}
