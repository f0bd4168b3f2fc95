/*
 * Holds the global dress catalog from one asset bundle. Once the base class passes in the finished
 * WWW, the bundle's main asset is kept as a TallenorDressGlobalInfo. The properties read the base
 * URLs and item arrays for style, model, skin and background packs, and the category list,
 * straight from it.
 */
using UnityEngine;

public class TallenorDressGlobalBundleRefData : TallenorAssetBundleRefData {
    private TallenorDressGlobalInfo mInfo;

    public TallenorDressGlobalBundleRefData(string pUrl, int pVersion) : base(pUrl, pVersion) {
        mInfo = null;
    }

    protected override void ObtainDatasFromWWW(WWW pWWW) {
        base.ObtainDatasFromWWW(pWWW);
        // An explicit cast, so a main asset of another type throws InvalidCastException.
        mInfo = (TallenorDressGlobalInfo)mAssetBundle.mainAsset;
    }

    protected override bool HasUsingDatas {
        get {
            // Nothing in this class clears mInfo, so once the info arrives the bundle keeps
            // reporting itself in use.
            if (mInfo != null) {
                return true;
            }
            return base.HasUsingDatas;
        }
    }

    //=============================================
    // Interface
    //=============================================

    public string StylePackBaseUrl {
        // Every property dereferences mInfo, so reading any of them before the download completes
        // throws NullReferenceException.
        get {return mInfo.stylePackBaseUrl;}
    }

    public string ModelPackBaseUrl {
        get {return mInfo.modelPackBaseUrl;}
    }

    public string SkinPackBaseUrl {
        get {return mInfo.skinPackBaseUrl;}
    }

    public string BackgroundBaseUrl {
        get {return mInfo.bgBaseUrl;}
    }

    public TallenorDressGlobalItemInfo[] StylePackInfos {
        get {return mInfo.stylePackInfos;}
    }

    public TallenorDressGlobalItemInfo[] ModelPackInfos {
        get {return mInfo.modelPackInfos;}
    }

    public TallenorDressGlobalItemInfo[] SkinPackInfos {
        get {return mInfo.skinPackInfos;}
    }

    public TallenorDressGlobalItemInfo[] BackgroundInfos {
        get {return mInfo.bgInfos;}
    }

    public TallenorDressGlobalCatetoryInfo[] CategoryInfos {
        get {return mInfo.categoryInfos;}
    }
}
