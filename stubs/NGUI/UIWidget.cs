// Stand-in for NGUI's UIWidget (NGUI is not available here): the base of the drawn widgets; keeps
// its depth, size, colour and pivot. Nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [HideInInspector][SerializeField] protected Color mColor = Color.white;
    [HideInInspector][SerializeField] protected Pivot mPivot = Pivot.Center;
    [HideInInspector][SerializeField] protected int mWidth = 100;
    [HideInInspector][SerializeField] protected int mHeight = 100;
    [HideInInspector][SerializeField] protected int mDepth = 0;

    /// <summary>Counts the changes that would make NGUI redraw the widget.</summary>
    protected int mChangeCount;

    #region Appearance
    public Color color
    {
        get { return mColor; }
        set
        {
            if (mColor == value) return;
            mColor = value;
            MarkAsChanged();
        }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            mPivot = value;
            MarkAsChanged();
        }
    }

    /// <summary>The order of drawing in the panel: higher is drawn on top.</summary>
    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth == value) return;
            mDepth = value;
            MarkAsChanged();
        }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            int tValue = Math.Max(value, minWidth);
            if (mWidth == tValue) return;
            mWidth = tValue;
            MarkAsChanged();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int tValue = Math.Max(value, minHeight);
            if (mHeight == tValue) return;
            mHeight = tValue;
            MarkAsChanged();
        }
    }

    public virtual int minWidth
    {
        get { return 2; }
    }

    public virtual int minHeight
    {
        get { return 2; }
    }

    public virtual Texture mainTexture
    {
        get
        {
            Material tMaterial = material;
            return tMaterial != null ? tMaterial.mainTexture : null;
        }
        set { throw new NotImplementedException(GetType() + " has no mainTexture setter"); }
    }

    public virtual Material material
    {
        get { return null; }
        set { throw new NotImplementedException(GetType() + " has no material setter"); }
    }

    public virtual Shader shader
    {
        get
        {
            Material tMaterial = material;
            return tMaterial != null ? tMaterial.shader : null;
        }
        set { throw new NotImplementedException(GetType() + " has no shader setter"); }
    }
    #endregion

    /// <summary>The widget must be drawn again.</summary>
    public virtual void MarkAsChanged()
    {
        ++mChangeCount;
    }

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
