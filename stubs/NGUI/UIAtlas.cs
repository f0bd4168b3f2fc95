// Stand-in for NGUI's UIAtlas and UISpriteData (NGUI is not available here): an atlas is the list of
// its sprites (name, size and padding in the atlas texture) and the material that holds the texture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [HideInInspector][SerializeField] Material material;
    [HideInInspector][SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [HideInInspector][SerializeField] float mPixelSize = 1f;
    [HideInInspector][SerializeField] UIAtlas mReplacement;

    public Material spriteMaterial
    {
        get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
        set
        {
            if (mReplacement != null) mReplacement.spriteMaterial = value;
            else material = value;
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
}

/// <summary>One sprite of an atlas: its name and size in the atlas texture (pixels).</summary>
[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x = 0;
    public int width = 0;
    public int height = 0;

    public int paddingLeft = 0;
    public int paddingRight = 0;
    public int paddingTop = 0;
    public int paddingBottom = 0;
}
