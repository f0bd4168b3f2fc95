// Stand-in for NGUI's UICamera (NGUI is not available here): the event camera of the UI; keeps the
// UI cameras, finds the widget collider under a screen point (Raycast, lastHit, hoveredObject) and
// sends NGUI's messages through Notify.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    /// <summary>One mouse button or finger and what it is over, pressing or dragging.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public Camera pressedCam;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float clickTime = 0f;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool touchBegan = true;
        public bool pressStarted = false;
        public bool dragStarted = false;
    }

    /// <summary>The enabled UI cameras, in the order they were added.</summary>
    public static List<UICamera> list = new List<UICamera>();

    public static Vector2 lastTouchPosition = Vector2.zero;
    public static RaycastHit lastHit;
    public static UICamera current = null;
    public static Camera currentCamera = null;
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = null;
    public static bool inputHasFocus = false;
    public static GameObject genericEventHandler;
    public static GameObject fallThrough;
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
    public static bool isDragging = false;

    public bool useMouse = true;
    public bool useTouch = true;
    public bool allowMultiTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;
    public LayerMask eventReceiverMask = -1;
    public bool clipRaycasts = true;
    public float tooltipDelay = 1f;
    public float mouseDragThreshold = 4f;
    public float mouseClickThreshold = 10f;
    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;
    public float rangeDistance = -1f;

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    public static Camera mainCamera
    {
        get
        {
            UICamera tEventCamera = eventHandler;
            return tEventCamera != null ? tEventCamera.cachedCamera : null;
        }
    }

    /// <summary>The first enabled UI camera.</summary>
    public static UICamera eventHandler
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

    // later: Update turns the touches of Input into OnPress / OnClick / OnDrag messages (ProcessTouches)

    /// <summary>
    /// The widget collider under the screen point, seen by the UI cameras from the highest depth
    /// down: lastHit and hoveredObject are set to it (or cleared). Among colliders that the ray
    /// meets, the widget drawn on top wins, as in NGUI.
    /// </summary>
    public static bool Raycast(Vector3 pInPos)
    {
        RaycastHit tHit;
        bool tFound = Raycast(pInPos, out tHit);
        lastHit = tHit;
        hoveredObject = tFound ? tHit.collider.gameObject : fallThrough;
        return tFound;
    }

    public static bool Raycast(Vector3 pInPos, out RaycastHit pHit)
    {
        pHit = new RaycastHit();
        List<UICamera> tCameras = new List<UICamera>();
        foreach (UICamera tCamera in list)
        {
            if (tCamera != null && tCamera.enabled && NGUITools.GetActive(tCamera.gameObject) && tCamera.cachedCamera != null) tCameras.Add(tCamera);
        }
        tCameras.Sort(delegate(UICamera pA, UICamera pB) { return pB.cachedCamera.depth.CompareTo(pA.cachedCamera.depth); });

        foreach (UICamera tEventCamera in tCameras)
        {
            Camera tCamera = tEventCamera.cachedCamera;
            Vector3 tViewport = tCamera.ScreenToViewportPoint(pInPos);
            if (tViewport.x < 0f || tViewport.x > 1f || tViewport.y < 0f || tViewport.y > 1f) continue;

            Ray tRay = tCamera.ScreenPointToRay(pInPos);
            int tMask = tCamera.cullingMask & (int)tEventCamera.eventReceiverMask;
            float tDistance = tEventCamera.rangeDistance > 0f ? tEventCamera.rangeDistance : tCamera.farClipPlane - tCamera.nearClipPlane;

            RaycastHit[] tHits = Physics.RaycastAll(tRay, tDistance, tMask);
            if (tHits.Length == 0) continue;
            int tBest = -1;
            int tBestDepth = int.MinValue;
            for (int i = 0; i < tHits.Length; ++i)
            {
                int tDepth = NGUITools.CalculateRaycastDepth(tHits[i].collider.gameObject);
                if (tBest < 0 || tDepth > tBestDepth || (tDepth == tBestDepth && tHits[i].distance < tHits[tBest].distance))
                {
                    tBest = i;
                    tBestDepth = tDepth;
                }
            }
            pHit = tHits[tBest];
            currentCamera = tCamera;
            return true;
        }
        return false;
    }

    /// <summary>Sends an NGUI message to the object (and to the generic event handler).</summary>
    public static void Notify(GameObject pGo, string pFuncName, object pObj)
    {
        if (pGo == null || !NGUITools.GetActive(pGo)) return;
        pGo.SendMessage(pFuncName, pObj, SendMessageOptions.DontRequireReceiver);
        if (genericEventHandler != null && genericEventHandler != pGo)
        {
            genericEventHandler.SendMessage(pFuncName, pObj, SendMessageOptions.DontRequireReceiver);
        }
    }
}
