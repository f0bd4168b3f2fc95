// Stand-in for NGUI's UIAtlas and UISpriteData (NGUI is not available here): an atlas is the list of
// its sprites (name and size in the atlas texture).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
    }

    /// <summary>The sprite of that name, or null.</summary>
    public UISpriteData GetSprite(string pName)
    {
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
    public int width = 0;
    public int height = 0;
}
