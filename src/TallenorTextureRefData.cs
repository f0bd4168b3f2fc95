using System.IO;
using UnityEngine;

/// <summary>
/// A picture file (such as one picked from the photo album) loaded into a Texture2D, counted by
/// UseTexture and UnuseTexture. The loading starts when the data is made; a texture that was
/// cleaned is loaded again the next time it is asked for.
/// </summary>
public class TallenorTextureRefData : TallenorAssetRefData
{
    private WWW mWWW;
    private Texture2D mTexture;
    private int mUsedCount;
    private string mLoadError;

    public TallenorTextureRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
        mTexture = null;
        mWWW = new WWW(mUrl);
    }

    public override bool IsDownloaded
    {
        get
        {
            // A picture that could not be read is not tried again until it is cleaned.
            if (mTexture == null && mWWW == null && mLoadError == null)
            {
                mWWW = new WWW(mUrl);
            }
            if (mWWW != null && mWWW.isDone)
            {
                if (string.IsNullOrEmpty(mWWW.error))
                {
                    mTexture = mWWW.texture;
                    mTexture.name = Path.GetFileNameWithoutExtension(mUrl);
                }
                else
                {
                    mLoadError = mWWW.error;
                    Debug.LogError("TallenorTextureRefData: can NOT load [" + mUrl + "]: " + mLoadError);
                }
                mWWW.Dispose();
                mWWW = null;
            }
            return (mTexture != null);
        }
    }

    /// <summary>
    /// Each call must be matched by one UnuseTexture.
    /// </summary>
    public Texture2D UseTexture()
    {
        // Null until loaded; a call then does not count.
        if (!IsDownloaded)
        {
            return null;
        }
        mUsedCount++;
        return mTexture;
    }

    public void UnuseTexture()
    {
        if (mUsedCount > 0)
        {
            mUsedCount--;
        }
    }

    public override bool CleanAllUnusedDatas()
    {
        if (mUsedCount > 0)
        {
            return false;
        }
        if (mTexture != null)
        {
            Object.Destroy(mTexture);
            mTexture = null;
        }
        mLoadError = null;
        return true;
    }
}
