// Stand-in for NGUI's UITexture (NGUI is not available here): a widget that shows one texture
// (through its own material or a shader), keeping the texture, material, shader and UV rectangle.
using System;
using UnityEngine;

public class UITexture : UIWidget
{
    [HideInInspector][SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
    [HideInInspector][SerializeField] Texture mTexture;
    [HideInInspector][SerializeField] Material mMat;
    [HideInInspector][SerializeField] Shader mShader;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            if (mMat != null) return mMat.mainTexture;
            return null;
        }
        set
        {
            if (mTexture == value) return;
            mTexture = value;
            MarkAsChanged();
        }
    }

    /// <summary>The material set on the widget (null when it draws with a shader).</summary>
    public override Material material
    {
        get { return mMat; }
        set
        {
            if (mMat == value) return;
            mShader = null;
            mMat = value;
            MarkAsChanged();
        }
    }

    public override Shader shader
    {
        get
        {
            if (mMat != null) return mMat.shader;
            if (mShader == null) mShader = Shader.Find("Unlit/Transparent Colored");
            return mShader;
        }
        set
        {
            if (mShader == value) return;
            mShader = value;
            mMat = null;
            MarkAsChanged();
        }
    }

    /// <summary>The part of the texture shown, from 0 to 1.</summary>
    public Rect uvRect
    {
        get { return mRect; }
        set
        {
            if (mRect == value) return;
            mRect = value;
            MarkAsChanged();
        }
    }

    /// <summary>Takes the size of the texture.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tTexture = mainTexture;
        if (tTexture == null) return;
        int tWidth = tTexture.width;
        int tHeight = tTexture.height;
        if ((tWidth & 1) == 1) ++tWidth;
        if ((tHeight & 1) == 1) ++tHeight;
        width = tWidth;
        height = tHeight;
    }
}
