using UnityEngine;

/// <summary>
/// A bundle that holds one asset of type T as its main asset, counted by UseAsset and UnuseAsset.
/// </summary>
public class TallenorAssetBundleAssetRefData<T> : TallenorAssetBundleRefData where T : UnityEngine.Object
{
    /// <summary>
    /// Taken from the bundle when it is downloaded; subclasses may find it elsewhere in the bundle.
    /// </summary>
    protected T mAsset;
    private int mUsedCount;

    public TallenorAssetBundleAssetRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
    }

    protected override void ObtainDatasFromWWW(WWW pWWW)
    {
        base.ObtainDatasFromWWW(pWWW);
        mAsset = mAssetBundle.mainAsset as T;
    }

    protected override bool HasUsingDatas
    {
        get
        {
            if (mUsedCount > 0)
            {
                return true;
            }
            return base.HasUsingDatas;
        }
    }

    protected override void CleanUnusedDatas()
    {
        if (mUsedCount <= 0)
        {
            mAsset = null;
        }
        base.CleanUnusedDatas();
    }

    /// <summary>
    /// Each call must be matched by one UnuseAsset, or the asset is never cleaned.
    /// </summary>
    public T UseAsset()
    {
        // Null until the bundle is downloaded; a call then does not count.
        if (!IsDownloaded || mAsset == null)
        {
            return null;
        }
        mUsedCount++;
        return mAsset;
    }

    public void UnuseAsset()
    {
        if (mUsedCount > 0)
        {
            mUsedCount--;
        }
    }

    public bool IsCleaned
    {
        get
        {
            // Nothing uses the asset, and neither it nor its bundle is held any more.
            return (mUsedCount <= 0 && mAsset == null && mAssetBundle == null);
        }
    }
}
