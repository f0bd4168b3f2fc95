using UnityEngine;

/// <summary>
/// An asset bundle loaded from a url. Subclasses read their data from the finished download in
/// ObtainDatasFromWWW, say in HasUsingDatas whether anything of it is still used, and release their
/// parts in CleanUnusedDatas. The download starts when the data is made and is polled by the
/// properties; a bundle that was cleaned starts loading again the next time it is asked for.
/// </summary>
public class TallenorAssetBundleRefData : TallenorAssetRefData
{
    protected AssetBundle mAssetBundle;

    private WWW mWWW;
    private bool mIsDownloaded;
    private string mDownloadError;

    public TallenorAssetBundleRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
        mAssetBundle = null;
        StartDownload();
    }

    #region Download
    private void StartDownload()
    {
        mIsDownloaded = false;
        mDownloadError = null;
        // Embedded bundles (version -1) are read as they are; the others go through the cache.
        if (mVersion < 0)
        {
            mWWW = new WWW(mUrl);
        }
        else
        {
            mWWW = WWW.LoadFromCacheOrDownload(mUrl, mVersion);
        }
    }

    /// <summary>
    /// Hands a finished download to ObtainDatasFromWWW. With pRestartCleaned, a bundle that was
    /// cleaned starts loading again; a failed one is not tried again until it is cleaned.
    /// </summary>
    private void UpdateDownload(bool pRestartCleaned)
    {
        if (mWWW == null)
        {
            if (!pRestartCleaned || mIsDownloaded || mDownloadError != null)
            {
                return;
            }
            StartDownload();
        }
        if (!mWWW.isDone)
        {
            return;
        }

        WWW lWWW = mWWW;
        mWWW = null;
        if (!string.IsNullOrEmpty(lWWW.error))
        {
            mDownloadError = lWWW.error;
            Debug.LogError("TallenorAssetBundleRefData: can NOT download [" + mUrl + "]: " + mDownloadError);
        }
        else
        {
            ObtainDatasFromWWW(lWWW);
            mIsDownloaded = true;
        }
        lWWW.Dispose();
    }
    #endregion

    /// <summary>
    /// Subclasses call the base first; it keeps the downloaded bundle.
    /// </summary>
    protected virtual void ObtainDatasFromWWW(WWW pWWW)
    {
        mAssetBundle = pWWW.assetBundle;
    }

    /// <summary>
    /// The bundle alone is used by nobody; subclasses answer for what they took from it.
    /// </summary>
    protected virtual bool HasUsingDatas
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Subclasses release their parts first and call the base last; it unloads the bundle, with
    /// the assets loaded from it, once nothing uses it.
    /// </summary>
    protected virtual void CleanUnusedDatas()
    {
        if (HasUsingDatas)
        {
            return;
        }
        if (mWWW != null)
        {
            mWWW.Dispose();
            mWWW = null;
        }
        if (mAssetBundle != null)
        {
            mAssetBundle.Unload(true);
            mAssetBundle = null;
        }
        mIsDownloaded = false;
        mDownloadError = null;
    }

    public override bool IsDownloaded
    {
        get
        {
            UpdateDownload(true);
            return mIsDownloaded;
        }
    }

    public bool IsDownloading
    {
        get
        {
            UpdateDownload(false);
            return (mWWW != null);
        }
    }

    /// <summary>
    /// From 0 to 1.
    /// </summary>
    public float DownloadProgress
    {
        get
        {
            UpdateDownload(true);
            if (mIsDownloaded)
            {
                return 1f;
            }
            if (mWWW != null)
            {
                // The WWW reaches 1 before its data is handed over, so it counts as not yet done.
                return Mathf.Min(mWWW.progress, 0.99f);
            }
            return 0f;
        }
    }

    public override bool CleanAllUnusedDatas()
    {
        CleanUnusedDatas();
        return (!HasUsingDatas && mAssetBundle == null);
    }
}
