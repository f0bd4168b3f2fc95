// Stand-in for NGUI's UIWidget (NGUI is not available here): the base of the drawn widgets; keeps
// its depth, size and colour, and is centred on its position (NGUI's default pivot). Nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    #region Appearance
    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    /// <summary>The order of drawing in the panel: higher is drawn on top.</summary>
    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Math.Max(value, minWidth); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Math.Max(value, minHeight); }
    }

    public virtual int minWidth
    {
        get { return 2; }
    }

    public virtual int minHeight
    {
        get { return 2; }
    }
    #endregion

    /// <summary>
    /// Snaps the widget to whole pixels; the widgets with art (sprite, texture) take its size.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 tPos = transform.localPosition;
        tPos.x = Mathf.Round(tPos.x);
        tPos.y = Mathf.Round(tPos.y);
        tPos.z = Mathf.Round(tPos.z);
        transform.localPosition = tPos;

        Vector3 tScale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(tScale.x), Mathf.Sign(tScale.y), 1f);
    }
}
