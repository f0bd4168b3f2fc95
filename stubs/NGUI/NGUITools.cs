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

    /// <summary>The camera that draws the layer: a UI camera first, then the main camera, then any.</summary>
    public static Camera FindCameraForLayer(int pLayer)
    {
        int tLayerMask = 1 << pLayer;
        foreach (UICamera tEventCamera in UICamera.list)
        {
            Camera tCamera = tEventCamera != null ? tEventCamera.cachedCamera : null;
            if (tCamera != null && (tCamera.cullingMask & tLayerMask) != 0) return tCamera;
        }
        Camera tMain = Camera.main;
        if (tMain != null && (tMain.cullingMask & tLayerMask) != 0) return tMain;
        foreach (Camera tCamera in Camera.allCameras)
        {
            if (tCamera != null && tCamera.enabled && (tCamera.cullingMask & tLayerMask) != 0) return tCamera;
        }
        return null;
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
    public static AudioSource PlaySound(AudioClip pClip, float pVolume, float pPitch)
    {
        if (pClip == null || pVolume <= 0.01f) return null;
        Camera tListener = Camera.main;
        if (tListener == null)
        {
            Camera[] tCameras = Camera.allCameras;
            if (tCameras.Length > 0) tListener = tCameras[0];
        }
        if (tListener == null) return null;
        AudioSource tSource = tListener.GetComponent<AudioSource>();
        if (tSource == null)
        {
            tSource = tListener.gameObject.AddComponent<AudioSource>();
            tSource.playOnAwake = false;
        }
        tSource.pitch = pPitch;
        tSource.PlayOneShot(pClip, pVolume);
        return tSource;
    }
    #endregion
}
