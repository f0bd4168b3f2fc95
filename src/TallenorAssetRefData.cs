using UnityEngine;

/// <summary>
/// Base of the assets that are loaded from a url and counted while in use: asset bundles, the
/// assets inside them, and picture files.
/// </summary>
public abstract class TallenorAssetRefData
{
    protected string mUrl;
    protected int mVersion;

    /// <summary>
    /// A version of -1 marks an embedded or local file.
    /// </summary>
    protected TallenorAssetRefData(string pUrl, int pVersion)
    {
        mUrl = pUrl;
        mVersion = pVersion;
    }

    public abstract bool IsDownloaded { get; }

    /// <summary>
    /// Releases what is no longer used; true when nothing of this asset is held any more.
    /// </summary>
    public abstract bool CleanAllUnusedDatas();
}
