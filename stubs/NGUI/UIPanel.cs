// Stand-in for NGUI's UIPanel (NGUI is not available here): the group that draws the widgets under
// it; keeps its clipping (region and offset). Nothing is drawn or clipped.
using System;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    /// <summary>The clipped region (centre x, y and size) before the offset.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>The clipped region with the offset added.</summary>
    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    /// <summary>How far the clipped region is moved (a scroll view scrolls by it).</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }
}

/// <summary>NGUI's draw call; here only its clipping kinds.</summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None = 0,
        SoftClip = 3,
    }
}
