using UnityEngine;

/// <summary>
/// A bundle whose main asset holds an NGUI atlas: the atlas is a component of the bundle's prefab
/// rather than the main asset itself.
/// </summary>
public class TallenorAssetBundleUiAtlasAssetRefData : TallenorAssetBundleAssetRefData<UIAtlas>
{
    public TallenorAssetBundleUiAtlasAssetRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
    }

    protected override void ObtainDatasFromWWW(WWW pWWW)
    {
        base.ObtainDatasFromWWW(pWWW);
        mAsset = ((GameObject)mAssetBundle.mainAsset).GetComponent<UIAtlas>();
    }
}
