// Stand-in for NGUI's UICamera (NGUI is not available here): the event camera of the UI. Once a
// frame it turns the touches of Input into NGUI's messages: a finger going down raycasts the UI
// (lastHit) and presses the widget collider under it (OnPress(true)), moving it drags (OnDrag),
// lifting it releases (OnPress(false)) and clicks (OnClick) if it is still over the same object
// and has not moved too far. Click(GameObject) delivers a click to a named object the same way.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Screen pixels a finger moves before its pressed object gets OnDrag.</summary>
    private const float DragThreshold = 10f;

    /// <summary>Screen pixels a finger may move and still click on release.</summary>
    private const float ClickThreshold = 40f;

    /// <summary>One finger that is down: what it pressed and how far it moved.</summary>
    private class TouchState
    {
        public GameObject pressed;
        public Vector2 lastPos;
        public Vector2 totalDelta;
        public bool dragStarted;
        public bool clickable = true;
    }

    /// <summary>The UI cameras, in the order they woke up.</summary>
    public static List<UICamera> list = new List<UICamera>();

    /// <summary>The hit of the last finger that went down (no collider when it was over no widget).</summary>
    public static RaycastHit lastHit;

    private static GameObject sClickTarget;
    private static bool sClickPressed;

    private readonly Dictionary<int, TouchState> mTouches = new Dictionary<int, TouchState>();

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    /// <summary>The first enabled UI camera handles the events of all, as in NGUI.</summary>
    private static UICamera eventHandler
    {
        get
        {
            foreach (UICamera tCamera in list)
            {
                if (tCamera != null && tCamera.enabled && NGUITools.GetActive(tCamera.gameObject)) return tCamera;
            }
            return null;
        }
    }

    void Awake()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    void OnDestroy()
    {
        list.Remove(this);
    }

    /// <summary>
    /// Clicks the object as a finger on it would, over the next two frames: in the next Update the
    /// object is the last hit and gets OnPress(true); in the one after, OnPress(false) and OnClick.
    /// </summary>
    public static void Click(GameObject pGo)
    {
        sClickTarget = pGo;
        sClickPressed = false;
    }

    void Update()
    {
        if (eventHandler != this) return;
        ProcessClick();
        ProcessTouches();
    }

    private static void ProcessClick()
    {
        if (sClickTarget == null)
        {
            sClickTarget = null; // drops an object destroyed in between
            return;
        }
        GameObject tGo = sClickTarget;
        if (!sClickPressed)
        {
            sClickPressed = true;
            RaycastHit tHit = new RaycastHit();
            Collider tCollider = tGo.GetComponent<Collider>();
            if (tCollider != null)
            {
                tHit.m_Collider = tCollider;
                tHit.m_Point = tCollider.bounds.center;
            }
            lastHit = tHit;
            Notify(tGo, "OnPress", true);
            return;
        }
        sClickTarget = null;
        Notify(tGo, "OnPress", false);
        Notify(tGo, "OnClick", null);
    }

    private void ProcessTouches()
    {
        foreach (Touch tTouch in Input.touches)
        {
            TouchState tState;
            if (tTouch.phase == TouchPhase.Began)
            {
                RaycastHit tHit;
                Raycast(tTouch.position, out tHit);
                lastHit = tHit;
                tState = new TouchState();
                tState.pressed = tHit.collider != null ? tHit.collider.gameObject : null;
                tState.lastPos = tTouch.position;
                mTouches[tTouch.fingerId] = tState;
                Notify(tState.pressed, "OnPress", true);
                continue;
            }
            if (!mTouches.TryGetValue(tTouch.fingerId, out tState)) continue;

            Vector2 tDelta = tTouch.position - tState.lastPos;
            tState.lastPos = tTouch.position;
            if (tDelta != Vector2.zero)
            {
                tState.totalDelta += tDelta;
                if (tState.totalDelta.magnitude > ClickThreshold) tState.clickable = false;
                if (!tState.dragStarted && tState.totalDelta.magnitude >= DragThreshold) tState.dragStarted = true;
                if (tState.dragStarted) Notify(tState.pressed, "OnDrag", tDelta);
            }

            if (tTouch.phase == TouchPhase.Ended || tTouch.phase == TouchPhase.Canceled)
            {
                mTouches.Remove(tTouch.fingerId);
                Notify(tState.pressed, "OnPress", false);
                if (tTouch.phase == TouchPhase.Ended && tState.clickable && tState.pressed != null)
                {
                    RaycastHit tHit;
                    if (Raycast(tTouch.position, out tHit) && tHit.collider.gameObject == tState.pressed)
                    {
                        Notify(tState.pressed, "OnClick", null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The widget collider under the screen point, seen by the UI cameras from the highest depth
    /// down. Among the colliders that the ray meets, the widget drawn on top wins (then the nearest).
    /// </summary>
    private static bool Raycast(Vector3 pInPos, out RaycastHit pHit)
    {
        pHit = new RaycastHit();
        List<UICamera> tCameras = new List<UICamera>();
        foreach (UICamera tCamera in list)
        {
            if (tCamera == null || !tCamera.enabled || !NGUITools.GetActive(tCamera.gameObject)) continue;
            Camera tCam = tCamera.cachedCamera;
            if (tCam != null && tCam.enabled) tCameras.Add(tCamera);
        }
        tCameras.Sort(delegate(UICamera pA, UICamera pB) { return pB.cachedCamera.depth.CompareTo(pA.cachedCamera.depth); });

        foreach (UICamera tEventCamera in tCameras)
        {
            Camera tCamera = tEventCamera.cachedCamera;
            Vector3 tViewport = tCamera.ScreenToViewportPoint(pInPos);
            if (tViewport.x < 0f || tViewport.x > 1f || tViewport.y < 0f || tViewport.y > 1f) continue;

            Ray tRay = tCamera.ScreenPointToRay(pInPos);
            RaycastHit[] tHits = Physics.RaycastAll(tRay, tCamera.farClipPlane - tCamera.nearClipPlane, tCamera.cullingMask);
            if (tHits.Length == 0) continue;
            int tBest = -1;
            int tBestDepth = int.MinValue;
            for (int i = 0; i < tHits.Length; ++i)
            {
                int tDepth = RaycastDepth(tHits[i].collider.gameObject);
                if (tBest < 0 || tDepth > tBestDepth || (tDepth == tBestDepth && tHits[i].distance < tHits[tBest].distance))
                {
                    tBest = i;
                    tBestDepth = tDepth;
                }
            }
            pHit = tHits[tBest];
            return true;
        }
        return false;
    }

    /// <summary>The depth a ray sees: the object's widget's, or else the highest of its children's widgets (0 without any).</summary>
    private static int RaycastDepth(GameObject pGo)
    {
        UIWidget tWidget = pGo.GetComponent<UIWidget>();
        if (tWidget != null) return tWidget.depth;
        UIWidget[] tWidgets = pGo.GetComponentsInChildren<UIWidget>();
        if (tWidgets.Length == 0) return 0;
        int tDepth = int.MinValue;
        foreach (UIWidget tChild in tWidgets)
        {
            tDepth = Math.Max(tDepth, tChild.depth);
        }
        return tDepth;
    }

    /// <summary>Sends an NGUI message to the object if it is active.</summary>
    private static void Notify(GameObject pGo, string pFuncName, object pObj)
    {
        if (pGo == null || !NGUITools.GetActive(pGo)) return;
        pGo.SendMessage(pFuncName, pObj, SendMessageOptions.DontRequireReceiver);
    }
}
