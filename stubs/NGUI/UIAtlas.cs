// Stand-in for NGUI's UIAtlas and UISpriteData (NGUI is not available here): an atlas is the list of
// its sprites (name and rectangle in the atlas texture) and the material that holds the texture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [HideInInspector][SerializeField] Material material;
    [HideInInspector][SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [HideInInspector][SerializeField] float mPixelSize = 1f;
    [HideInInspector][SerializeField] UIAtlas mReplacement;

    /// <summary>The atlas that stands in for this one (an HD or SD variant), if any.</summary>
    public UIAtlas replacement
    {
        get { return mReplacement; }
        set { mReplacement = value == this ? null : value; }
    }

    public Material spriteMaterial
    {
        get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
        set
        {
            if (mReplacement != null) mReplacement.spriteMaterial = value;
            else material = value;
        }
    }

    public Texture texture
    {
        get
        {
            Material tMaterial = spriteMaterial;
            return tMaterial != null ? tMaterial.mainTexture : null;
        }
    }

    public List<UISpriteData> spriteList
    {
        get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
        set
        {
            if (mReplacement != null) mReplacement.spriteList = value;
            else mSprites = value ?? new List<UISpriteData>();
        }
    }

    public float pixelSize
    {
        get { return mReplacement != null ? mReplacement.pixelSize : mPixelSize; }
        set { mPixelSize = Mathf.Clamp(value, 0.25f, 4f); }
    }

    /// <summary>The sprite of that name, or null.</summary>
    public UISpriteData GetSprite(string pName)
    {
        if (mReplacement != null) return mReplacement.GetSprite(pName);
        if (string.IsNullOrEmpty(pName)) return null;
        foreach (UISpriteData tSprite in mSprites)
        {
            if (tSprite != null && tSprite.name == pName) return tSprite;
        }
        return null;
    }

    /// <summary>The names of all sprites, sorted.</summary>
    public List<string> GetListOfSprites()
    {
        List<string> tNames = new List<string>();
        foreach (UISpriteData tSprite in spriteList)
        {
            if (tSprite != null && !string.IsNullOrEmpty(tSprite.name)) tNames.Add(tSprite.name);
        }
        tNames.Sort(string.CompareOrdinal);
        return tNames;
    }

    public void MarkAsChanged()
    {
    }
}

/// <summary>One sprite of an atlas: its name and where it lies in the atlas texture (pixels).</summary>
[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x = 0;
    public int y = 0;
    public int width = 0;
    public int height = 0;

    public int borderLeft = 0;
    public int borderRight = 0;
    public int borderTop = 0;
    public int borderBottom = 0;

    public int paddingLeft = 0;
    public int paddingRight = 0;
    public int paddingTop = 0;
    public int paddingBottom = 0;

    public bool hasBorder
    {
        get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; }
    }

    public bool hasPadding
    {
        get { return (paddingLeft | paddingRight | paddingTop | paddingBottom) != 0; }
    }

    public void SetRect(int pX, int pY, int pWidth, int pHeight)
    {
        x = pX;
        y = pY;
        width = pWidth;
        height = pHeight;
    }

    public void CopyFrom(UISpriteData pSprite)
    {
        if (pSprite == null) return;
        name = pSprite.name;
        x = pSprite.x;
        y = pSprite.y;
        width = pSprite.width;
        height = pSprite.height;
        borderLeft = pSprite.borderLeft;
        borderRight = pSprite.borderRight;
        borderTop = pSprite.borderTop;
        borderBottom = pSprite.borderBottom;
        paddingLeft = pSprite.paddingLeft;
        paddingRight = pSprite.paddingRight;
        paddingTop = pSprite.paddingTop;
        paddingBottom = pSprite.paddingBottom;
    }
}
