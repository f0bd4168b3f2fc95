// Stand-in for NGUI's UILabel (NGUI is not available here): keeps its text; the text is not laid out
// or drawn, so making it pixel-perfect only snaps it to whole pixels.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }
}
