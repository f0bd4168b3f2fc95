// Stand-in for NGUI's UISprite (NGUI is not available here): keeps its atlas and sprite name, and
// takes the sprite's size when made pixel-perfect.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = string.Empty;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas == value) return;
            mAtlas = value;
            // an empty sprite name takes the atlas's first sprite, as in NGUI
            if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
            {
                mSpriteName = mAtlas.spriteList[0].name;
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? string.Empty; }
    }

    /// <summary>The widget takes the size of its sprite in the atlas.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData tSprite = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (tSprite == null) return;
        int tWidth = tSprite.width;
        int tHeight = tSprite.height;
        if ((tWidth & 1) == 1) ++tWidth;
        if ((tHeight & 1) == 1) ++tHeight;
        width = tWidth;
        height = tHeight;
    }
}
