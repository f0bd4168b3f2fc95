// Stand-in for NGUI's UITexture (NGUI is not available here): a widget that shows one texture
// (through its own material or a shader), keeping the texture, material, shader and UV rectangle.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Shader mShader;

    public Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            if (mMat != null) return mMat.mainTexture;
            return null;
        }
        set { mTexture = value; }
    }

    /// <summary>The material set on the widget (null when it draws with a shader).</summary>
    public Material material
    {
        get { return mMat; }
    }

    public Shader shader
    {
        get { return mMat != null ? mMat.shader : mShader; }
        set
        {
            mShader = value;
            mMat = null;
        }
    }

    /// <summary>The part of the texture shown, from 0 to 1.</summary>
    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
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
