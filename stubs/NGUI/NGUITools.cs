// Stand-in for NGUI's NGUITools (NGUI is not available here): the helpers the game and the other
// NGUI stand-ins use (finding components in parents, the camera of a layer, adding children,
// active state, playing a UI sound).
using System;
using UnityEngine;

public static class NGUITools
{
    private static float sSoundVolume = 1f;

    /// <summary>The volume of the UI sounds, 0 to 1.</summary>
    public static float soundVolume
    {
        get { return sSoundVolume; }
        set { sSoundVolume = Mathf.Clamp01(value); }
    }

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

    public static T FindInParents<T>(Transform pTrans) where T : Component
    {
        return pTrans == null ? null : FindInParents<T>(pTrans.gameObject);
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

    /// <summary>
    /// The depth a ray sees for the object: its widget's depth, or the lowest of its children's
    /// widgets, or int.MaxValue without any.
    /// </summary>
    public static int CalculateRaycastDepth(GameObject pGo)
    {
        UIWidget tWidget = pGo.GetComponent<UIWidget>();
        if (tWidget != null) return tWidget.depth;
        UIWidget[] tWidgets = pGo.GetComponentsInChildren<UIWidget>();
        if (tWidgets.Length == 0) return 0;
        int tDepth = int.MaxValue;
        foreach (UIWidget tChild in tWidgets)
        {
            if (tChild.enabled) tDepth = Math.Min(tDepth, tChild.depth);
        }
        return tDepth;
    }

    #region Children
    /// <summary>A new empty child at the parent's origin, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject pParent)
    {
        GameObject tGo = new GameObject();
        if (pParent != null)
        {
            Transform tTrans = tGo.transform;
            tTrans.parent = pParent.transform;
            tTrans.localPosition = Vector3.zero;
            tTrans.localRotation = Quaternion.identity;
            tTrans.localScale = Vector3.one;
            tGo.layer = pParent.layer;
        }
        return tGo;
    }

    /// <summary>A copy of the prefab as a child at the parent's origin, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject pParent, GameObject pPrefab)
    {
        GameObject tGo = UnityEngine.Object.Instantiate(pPrefab) as GameObject;
        if (tGo != null && pParent != null)
        {
            Transform tTrans = tGo.transform;
            tTrans.parent = pParent.transform;
            tTrans.localPosition = Vector3.zero;
            tTrans.localRotation = Quaternion.identity;
            tTrans.localScale = Vector3.one;
            tGo.layer = pParent.layer;
        }
        return tGo;
    }

    public static T AddChild<T>(GameObject pParent) where T : Component
    {
        GameObject tGo = AddChild(pParent);
        tGo.name = typeof(T).Name;
        return tGo.AddComponent<T>();
    }
    #endregion

    #region Active state
    public static void SetActive(GameObject pGo, bool pState)
    {
        if (pGo != null) pGo.SetActive(pState);
    }

    public static void SetActiveChildren(GameObject pGo, bool pState)
    {
        if (pGo == null) return;
        Transform tTrans = pGo.transform;
        for (int i = 0; i < tTrans.childCount; ++i) tTrans.GetChild(i).gameObject.SetActive(pState);
    }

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
    public static AudioSource PlaySound(AudioClip pClip)
    {
        return PlaySound(pClip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip pClip, float pVolume)
    {
        return PlaySound(pClip, pVolume, 1f);
    }

    /// <summary>Plays the clip once on an AudioSource of the main camera (the listener).</summary>
    public static AudioSource PlaySound(AudioClip pClip, float pVolume, float pPitch)
    {
        pVolume *= soundVolume;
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
