using UnityEngine;

/// <summary>
/// A picture file (such as one picked from the photo album) loaded into a Texture2D, counted by
/// UseTexture and UnuseTexture.
/// </summary>
public class TallenorTextureRefData : TallenorAssetRefData
{
    public TallenorTextureRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
        // later (issue 4): start loading the picture at mUrl into a Texture2D.
    }

    public override bool IsDownloaded
    {
        get
        {
            // later (issue 4): true once the picture is loaded.
            return false;
        }
    }

    /// <summary>
    /// Each call must be matched by one UnuseTexture.
    /// </summary>
    public Texture2D UseTexture()
    {
        // later (issue 4): count one more use and return the loaded texture; null until loaded.
        return null;
    }

    public void UnuseTexture()
    {
        // later (issue 4): count one use less.
    }

    public override bool CleanAllUnusedDatas()
    {
        // later (issue 4): destroy the texture once nothing uses it, and answer whether it is
        // released.
        return false;
    }
}
