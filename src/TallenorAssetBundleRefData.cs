using UnityEngine;

/// <summary>
/// An asset bundle loaded from a url. Subclasses read their data from the finished download in
/// ObtainDatasFromWWW, say in HasUsingDatas whether anything of it is still used, and release their
/// parts in CleanUnusedDatas.
/// </summary>
public class TallenorAssetBundleRefData : TallenorAssetRefData
{
    protected AssetBundle mAssetBundle;

    public TallenorAssetBundleRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
        mAssetBundle = null;
        // later (issue 4): start loading mUrl here (a WWW, run until done; a version other than -1
        // may use the cache), then hand the finished WWW to ObtainDatasFromWWW.
    }

    /// <summary>
    /// Subclasses call the base first; it keeps the downloaded bundle.
    /// </summary>
    protected virtual void ObtainDatasFromWWW(WWW pWWW)
    {
        mAssetBundle = pWWW.assetBundle;
    }

    protected virtual bool HasUsingDatas
    {
        get
        {
            // later (issue 4): whether the bundle itself is still in use.
            return false;
        }
    }

    protected virtual void CleanUnusedDatas()
    {
        // later (issue 4): unload mAssetBundle once nothing uses it.
    }

    public override bool IsDownloaded
    {
        get
        {
            // later (issue 4): true once the download has finished and ObtainDatasFromWWW has run.
            return false;
        }
    }

    public bool IsDownloading
    {
        get
        {
            // later (issue 4): true while the download runs.
            return false;
        }
    }

    /// <summary>
    /// From 0 to 1.
    /// </summary>
    public float DownloadProgress
    {
        get
        {
            // later (issue 4): the download's progress, 1 once downloaded.
            return 0f;
        }
    }

    public override bool CleanAllUnusedDatas()
    {
        // later (issue 4): release the unused parts through CleanUnusedDatas, unload the bundle
        // once HasUsingDatas is false, and answer whether all of it is released.
        return false;
    }
}
