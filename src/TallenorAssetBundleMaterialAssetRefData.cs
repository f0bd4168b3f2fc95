using UnityEngine;

/// <summary>
/// A bundle whose main asset is a dress material.
/// </summary>
public class TallenorAssetBundleMaterialAssetRefData : TallenorAssetBundleAssetRefData<Material>
{
    public TallenorAssetBundleMaterialAssetRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
    }

    protected override void ObtainDatasFromWWW(WWW pWWW)
    {
        base.ObtainDatasFromWWW(pWWW);
        // A material from a bundle keeps only its shader's name on the device, so the shader is
        // found again by that name.
        if (mAsset != null && mAsset.shader != null)
        {
            mAsset.shader = Shader.Find(mAsset.shader.name);
        }
    }
}
