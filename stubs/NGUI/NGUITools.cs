// Stand-in for NGUI's NGUITools (NGUI is not available here): the helpers the game and the other
// NGUI stand-ins use (finding components in parents, the camera of a layer, active state, playing
// a UI sound).
using UnityEngine;

public static class NGUITools
{
    /// <summary>The component on the object or the nearest of its parents.</summary>
    public static T FindInParents<T>(GameObject pGo) where T : Component
    {
        if (pGo == null) return null;
        T tComp = pGo.GetComponent<T>();
        for (Transform tTrans = pGo.transform.parent; tTrans != null && tComp == null; tTrans = tTrans.parent)
        {
            tComp = tTrans.gameObject.GetComponent<T>();
        }
        return tComp;
    }

    /// <summary>The camera that draws the layer: a UI camera first, then the main camera.</summary>
    public static Camera FindCameraForLayer(int pLayer)
    {
        int tLayerMask = 1 << pLayer;
        foreach (UICamera tEventCamera in UICamera.list)
        {
            Camera tCamera = tEventCamera != null ? tEventCamera.cachedCamera : null;
            if (tCamera != null && (tCamera.cullingMask & tLayerMask) != 0) return tCamera;
        }
        Camera tMain = Camera.main;
        return tMain != null && (tMain.cullingMask & tLayerMask) != 0 ? tMain : null;
    }

    #region Active state
    public static bool GetActive(GameObject pGo)
    {
        return pGo != null && pGo.activeInHierarchy;
    }

    public static bool GetActive(Behaviour pBehaviour)
    {
        return pBehaviour != null && pBehaviour.enabled && pBehaviour.gameObject.activeInHierarchy;
    }
    #endregion

    #region Sound
    /// <summary>Plays the clip once on an AudioSource of the main camera (the listener).</summary>
    public static AudioSource PlaySound(AudioClip pClip)
    {
        if (pClip == null) return null;
        Camera tListener = Camera.main;
        if (tListener == null) return null;
        AudioSource tSource = tListener.GetComponent<AudioSource>();
        if (tSource == null)
        {
            tSource = tListener.gameObject.AddComponent<AudioSource>();
            tSource.playOnAwake = false;
        }
        tSource.PlayOneShot(pClip);
        return tSource;
    }
    #endregion
}
