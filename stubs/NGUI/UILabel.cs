// Stand-in for NGUI's UILabel (NGUI is not available here): keeps its text and font size; the text
// is not laid out or drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    [HideInInspector][SerializeField] string mText = string.Empty;
    [HideInInspector][SerializeField] int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set
        {
            string tValue = value ?? string.Empty;
            if (mText == tValue) return;
            mText = tValue;
            MarkAsChanged();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            int tValue = Mathf.Clamp(value, 0, 256);
            if (mFontSize == tValue) return;
            mFontSize = tValue;
            MarkAsChanged();
        }
    }

    /// <summary>A label fits its text in NGUI; with no font here it only snaps to whole pixels.</summary>
    public override void MakePixelPerfect()
    {
        // later: size the label to its text
        base.MakePixelPerfect();
    }
}
