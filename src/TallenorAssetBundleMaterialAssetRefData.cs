using UnityEngine;

/// <summary>
/// A bundle whose main asset is a dress material.
/// </summary>
public class TallenorAssetBundleMaterialAssetRefData : TallenorAssetBundleAssetRefData<Material>
{
    // later (issue 4): what the material needs beyond the generic asset (e.g. its shader found
    // again by name on the device).
    public TallenorAssetBundleMaterialAssetRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
    }
}
