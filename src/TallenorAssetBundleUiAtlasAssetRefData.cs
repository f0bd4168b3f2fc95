using UnityEngine;

/// <summary>
/// A bundle whose main asset holds an NGUI atlas.
/// </summary>
public class TallenorAssetBundleUiAtlasAssetRefData : TallenorAssetBundleAssetRefData<UIAtlas>
{
    // later (issue 4): what the atlas needs beyond the generic asset (the atlas is a component of
    // the bundle's prefab rather than the main asset itself, and its material is the bundle's).
    public TallenorAssetBundleUiAtlasAssetRefData(string pUrl, int pVersion) : base(pUrl, pVersion)
    {
    }
}
