using UnityEngine;

/// <summary>
/// A bundle that holds one asset of type T as its main asset, counted by UseAsset and UnuseAsset.
/// </summary>
public class TallenorAssetBundleAssetRefData<T> : TallenorAssetBundleRefData where T : UnityEngine.Object
{
    public TallenorAssetBundleAssetRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
    }

    /// <summary>
    /// Each call must be matched by one UnuseAsset, or the asset is never cleaned.
    /// </summary>
    public T UseAsset()
    {
        // later (issue 4): count one more use and return the bundle's main asset as T; null until
        // the bundle is downloaded.
        return null;
    }

    public void UnuseAsset()
    {
        // later (issue 4): count one use less.
    }

    public bool IsCleaned
    {
        get
        {
            // later (issue 4): true once the asset and its bundle are released. Nothing is loaded
            // before then, so nothing is held.
            return true;
        }
    }
}
