// Stand-in for NGUI's UISprite (NGUI is not available here): keeps its atlas and sprite name, and
// takes the sprite's size when made pixel-perfect.
using System;
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Filled,
    }

    [HideInInspector][SerializeField] UIAtlas mAtlas;
    [HideInInspector][SerializeField] string mSpriteName = string.Empty;
    [HideInInspector][SerializeField] protected Type mType = Type.Simple;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas == value) return;
            mAtlas = value;
            // a sprite name the new atlas lacks is kept, as NGUI does only when it is empty
            if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
            {
                mSpriteName = mAtlas.spriteList[0].name;
            }
            MarkAsChanged();
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            string tValue = value ?? string.Empty;
            if (mSpriteName == tValue) return;
            mSpriteName = tValue;
            MarkAsChanged();
        }
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
    }

    public override Texture mainTexture
    {
        get
        {
            Material tMaterial = material;
            return tMaterial != null ? tMaterial.mainTexture : null;
        }
    }

    /// <summary>A simple or filled sprite takes the size of its sprite (with padding) in the atlas.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mType != Type.Simple && mType != Type.Filled) return;
        UISpriteData tSprite = GetAtlasSprite();
        if (tSprite == null) return;
        float tPixelSize = mAtlas.pixelSize;
        int tWidth = Mathf.RoundToInt(tPixelSize * (tSprite.width + tSprite.paddingLeft + tSprite.paddingRight));
        int tHeight = Mathf.RoundToInt(tPixelSize * (tSprite.height + tSprite.paddingTop + tSprite.paddingBottom));
        if ((tWidth & 1) == 1) ++tWidth;
        if ((tHeight & 1) == 1) ++tHeight;
        width = tWidth;
        height = tHeight;
    }
}
