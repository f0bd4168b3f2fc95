/*
 * Manages an icon pack bundle and the UIAtlas bundles that go with it. After the pack bundle
 * downloads, it keeps its TallenorDressIconPackInfo. It creates one atlas bundle entry per
 * requested name, each at a sibling URL built from the pack URL. Callers first poll
 * IsUiAtlasLoaded, which registers the name and reports its download state, then pair UseUiAtlas
 * with UnuseUiAtlas. Cleanup drops the atlas dictionary only after every entry has fully cleaned.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class TallenorDressIconPackBundleRefData : TallenorAssetBundleRefData {
    private int mId;
    private TallenorDressIconPackInfo mInfo;
    /// <summary>
    /// Keyed by the atlas name exactly as callers pass it; stays null until IsUiAtlasLoaded runs
    /// after the pack download.
    /// </summary>
    private Dictionary<string, TallenorAssetBundleAssetRefData<UIAtlas>> mLoadedUiAtlasBundleDatas;

    public TallenorDressIconPackBundleRefData(string pUrl, int pVersion, int pPackId) : base(pUrl, pVersion) {
        mId = pPackId;
        mInfo = null;
    }

    protected override void ObtainDatasFromWWW(WWW pWWW) {
        base.ObtainDatasFromWWW(pWWW);
        mInfo = (TallenorDressIconPackInfo)mAssetBundle.mainAsset;
    }

    protected override bool HasUsingDatas {
        get {
            if (mInfo != null) {
                return true;
            }
            if (mLoadedUiAtlasBundleDatas != null) {
                foreach (TallenorAssetBundleAssetRefData<UIAtlas> lUiAtlasRefData in mLoadedUiAtlasBundleDatas.Values) {
                    if (!lUiAtlasRefData.IsCleaned) {
                        return true;
                    }
                }
            }
            return base.HasUsingDatas;
        }
    }

    protected override void CleanUnusedDatas() {
        if (mLoadedUiAtlasBundleDatas != null) {
            bool lCleanComplete = true;
            foreach (TallenorAssetBundleAssetRefData<UIAtlas> lUiAtlasRefData in mLoadedUiAtlasBundleDatas.Values) {
                // Uses &= rather than && so every atlas is still cleaned after one reports it
                // cannot finish yet.
                lCleanComplete &= lUiAtlasRefData.CleanAllUnusedDatas();
            }
            if (lCleanComplete) {
                mLoadedUiAtlasBundleDatas.Clear();
                mLoadedUiAtlasBundleDatas = null;
            }
        }
        base.CleanUnusedDatas();
    }

    //=============================================
    // Interface
    //=============================================

    public int PackId {
        get {return mId;}
    }

    public TallenorDressIconPackInfo PackInfo {
        get {return mInfo;}
    }

    public bool IsUiAtlasLoaded(string pName) {
        // Checked first because mInfo is read on the next step.
        if (!IsDownloaded) {
            return false;
        }
        // A pack with no atlas list never creates any atlas entries.
        if (mInfo.iconAtlases == null) {
            return false;
        }
        if (mLoadedUiAtlasBundleDatas == null) {
            mLoadedUiAtlasBundleDatas = new Dictionary<string, TallenorAssetBundleAssetRefData<UIAtlas>>();
        }
        TallenorAssetBundleAssetRefData<UIAtlas> lUiAtlasRefData = null;
        // The first call for a name creates its entry and later calls reuse it. If mUrl has no
        // '/', LastIndexOf gives -1, so the prefix is empty and only the derived file name
        // remains.
        if (!mLoadedUiAtlasBundleDatas.ContainsKey(pName)) {
            // Builds the sibling URL from the pack URL, e.g. ".../style_01.info" with name "icons"
            // becomes ".../style_01_icons" plus the atlas extension.
            string lUiAtlasBundleUrl = mUrl.Substring(0, mUrl.LastIndexOf('/') + 1) + Path.GetFileNameWithoutExtension(mUrl) + "_" + pName + TallenorDressAssetHelper.DressBundleUiAtlasExtension;
            // The atlas bundle reuses the pack's version number.
            lUiAtlasRefData = new TallenorAssetBundleUiAtlasAssetRefData(lUiAtlasBundleUrl, mVersion);
            mLoadedUiAtlasBundleDatas.Add(pName, lUiAtlasRefData);
        } else {
            lUiAtlasRefData = mLoadedUiAtlasBundleDatas[pName];
        }
        return lUiAtlasRefData.IsDownloaded;
    }

    public UIAtlas UseUiAtlas(string pName) {
        // Returns null until IsUiAtlasLoaded has registered the name. It does not itself check
        // whether the atlas has downloaded.
        if (mLoadedUiAtlasBundleDatas == null) {
            return null;
        }
        if (!mLoadedUiAtlasBundleDatas.ContainsKey(pName)) {
            return null;
        }
        return mLoadedUiAtlasBundleDatas[pName].UseAsset();
    }

    public void UnuseUiAtlas(string pName) {
        if (mLoadedUiAtlasBundleDatas == null) {
            return;
        }
        // Unknown names are ignored.
        if (!mLoadedUiAtlasBundleDatas.ContainsKey(pName)) {
            return;
        }
        mLoadedUiAtlasBundleDatas[pName].UnuseAsset();
    }
}
