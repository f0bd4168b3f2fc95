// Stand-in for NGUI's UIScrollView (NGUI is not available here): a clipped panel whose content the
// finger drags. A drag (from the UIDragScrollView of an item) moves the panel along its movement
// and moves the panel's clipOffset back by as much, so the clipped region stays where it is on the
// screen while the content slides under it; on release the content moves back within its ends.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;

    private UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>A finger went down on (or lifted from) an item of the scroll view.</summary>
    public void Press(bool pPressed)
    {
        if (!pPressed) RestrictWithinBounds();
    }

    /// <summary>A finger on an item moved by pDelta screen pixels.</summary>
    public void Drag(Vector2 pDelta)
    {
        Vector3 tMove = ScreenToLocalDelta(pDelta);
        if (movement == Movement.Horizontal) tMove.y = 0f;
        if (movement == Movement.Vertical) tMove.x = 0f;
        tMove.z = 0f;
        if (tMove == Vector3.zero) return;
        MoveRelative(tMove);
        RestrictWithinBounds();
    }

    /// <summary>Moves the content by pRelative (the panel's parent's units); the clipped region stays put.</summary>
    private void MoveRelative(Vector3 pRelative)
    {
        transform.localPosition = transform.localPosition + pRelative;
        UIPanel tPanel = panel;
        if (tPanel == null) return;
        Vector2 tOffset = tPanel.clipOffset;
        tOffset.x -= pRelative.x;
        tOffset.y -= pRelative.y;
        tPanel.clipOffset = tOffset;
    }

    /// <summary>A move on the screen as a move of the panel's local position (through the UI root's scale).</summary>
    private Vector3 ScreenToLocalDelta(Vector2 pDelta)
    {
        Camera tCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        if (tCamera == null) return pDelta;
        Vector3 tScreen = tCamera.WorldToScreenPoint(transform.position);
        Vector3 tWorld = tCamera.ScreenToWorldPoint(tScreen + (Vector3)pDelta) - tCamera.ScreenToWorldPoint(tScreen);
        float tScale = transform.lossyScale.x;
        return tScale != 0f ? tWorld / tScale : tWorld;
    }

    /// <summary>
    /// Moves the content back so that it covers the clipped region where
    /// it is larger than it, or stays inside it where it is smaller.
    /// </summary>
    private void RestrictWithinBounds()
    {
        Vector2 tContentMin, tContentMax, tClipMin, tClipMax;
        if (!ContentRect(out tContentMin, out tContentMax)) return;
        if (!ClipRect(out tClipMin, out tClipMax)) return;

        // how far the clipped region (panel space) must shift: anywhere between a and b is fine
        Vector3 tCorrection = Vector3.zero;
        for (int i = 0; i < 2; ++i)
        {
            float tA = tContentMin[i] - tClipMin[i];
            float tB = tContentMax[i] - tClipMax[i];
            float tShift = Mathf.Clamp(0f, Math.Min(tA, tB), Math.Max(tA, tB));
            tCorrection[i] = -tShift;
        }
        if (movement == Movement.Horizontal) tCorrection.y = 0f;
        if (movement == Movement.Vertical) tCorrection.x = 0f;
        if (tCorrection != Vector3.zero) MoveRelative(tCorrection);
    }

    /// <summary>The rectangle (panel space) around the active widgets under the scroll view.</summary>
    private bool ContentRect(out Vector2 pMin, out Vector2 pMax)
    {
        pMin = Vector2.zero;
        pMax = Vector2.zero;
        bool tFound = false;
        Transform tTrans = transform;
        foreach (UIWidget tWidget in GetComponentsInChildren<UIWidget>())
        {
            // a widget is centred on its position
            float tLeft = -tWidget.width * 0.5f;
            float tBottom = -tWidget.height * 0.5f;
            for (int i = 0; i < 4; ++i)
            {
                Vector3 tCorner = new Vector3(tLeft + ((i & 1) == 0 ? 0f : tWidget.width), tBottom + ((i & 2) == 0 ? 0f : tWidget.height), 0f);
                Vector2 tPoint = tTrans.InverseTransformPoint(tWidget.transform.TransformPoint(tCorner));
                pMin = tFound ? Vector2.Min(pMin, tPoint) : tPoint;
                pMax = tFound ? Vector2.Max(pMax, tPoint) : tPoint;
                tFound = true;
            }
        }
        return tFound;
    }

    /// <summary>The panel's clipped region (panel space), or the screen's when it does not clip.</summary>
    private bool ClipRect(out Vector2 pMin, out Vector2 pMax)
    {
        UIPanel tPanel = panel;
        if (tPanel != null && tPanel.clipping != UIDrawCall.Clipping.None)
        {
            Vector4 tRegion = tPanel.finalClipRegion;
            pMin = new Vector2(tRegion.x - tRegion.z * 0.5f, tRegion.y - tRegion.w * 0.5f);
            pMax = new Vector2(tRegion.x + tRegion.z * 0.5f, tRegion.y + tRegion.w * 0.5f);
            return true;
        }
        pMin = Vector2.zero;
        pMax = Vector2.zero;
        Camera tCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        if (tCamera == null) return false;
        float tDepth = tCamera.WorldToScreenPoint(transform.position).z;
        Vector2 tA = transform.InverseTransformPoint(tCamera.ScreenToWorldPoint(new Vector3(0f, 0f, tDepth)));
        Vector2 tB = transform.InverseTransformPoint(tCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, tDepth)));
        pMin = Vector2.Min(tA, tB);
        pMax = Vector2.Max(tA, tB);
        return true;
    }
}
