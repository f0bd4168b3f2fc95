/*
 * Manages a model pack bundle and three families of per-asset bundles: models, materials and
 * textures. Once the pack bundle downloads and its TallenorDressModelPackInfo is kept, each
 * IsXLoaded call lazily creates an entry for a name at a sibling URL derived from the pack URL and
 * returns its download state. Use and Unuse calls then go through that entry. Cleanup cleans each
 * family and drops its dictionary only when all its entries finish, and it releases the pack info
 * once all three dictionaries are gone.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class TallenorDressModelPackBundleRefData : TallenorAssetBundleRefData {
    private TallenorDressModelPackInfo mInfo;
    /// <summary>
    /// Each dictionary is keyed by the caller's name, null until its first IsXLoaded call after
    /// download, and reset to null by cleanup.
    /// </summary>
    private Dictionary<string, TallenorAssetBundleAssetRefData<TallenorDressModelHolder>> mLoadedModelBundleDatas;
    private Dictionary<string, TallenorAssetBundleAssetRefData<Material>> mLoadedMaterialBundleDatas;
    private Dictionary<string, TallenorAssetBundleAssetRefData<Texture>> mLoadedTextureBundleDatas;

    public TallenorDressModelPackBundleRefData(string pUrl, int pVersion) : base(pUrl, pVersion) {
        mInfo = null;
    }

    protected override void ObtainDatasFromWWW(WWW pWWW) {
        base.ObtainDatasFromWWW(pWWW);
        // A main asset of another type makes this cast throw InvalidCastException.
        mInfo = (TallenorDressModelPackInfo)mAssetBundle.mainAsset;
    }

    protected override bool HasUsingDatas {
        get {
            // Loaded pack info counts as in use; CleanUnusedDatas lets it go once all the pack's
            // assets are cleaned.
            if (mInfo != null) {
                return true;
            }
            // An entry that is not yet cleaned keeps the whole pack in use.
            if (mLoadedModelBundleDatas != null) {
                foreach (TallenorAssetBundleAssetRefData<TallenorDressModelHolder> lModelRefData in mLoadedModelBundleDatas.Values) {
                    if (!lModelRefData.IsCleaned) {
                        return true;
                    }
                }
            }
            if (mLoadedMaterialBundleDatas != null) {
                foreach (TallenorAssetBundleAssetRefData<Material> lMaterialRefData in mLoadedMaterialBundleDatas.Values) {
                    if (!lMaterialRefData.IsCleaned) {
                        return true;
                    }
                }
            }
            if (mLoadedTextureBundleDatas != null) {
                foreach (TallenorAssetBundleAssetRefData<Texture> lTextureRefData in mLoadedTextureBundleDatas.Values) {
                    if (!lTextureRefData.IsCleaned) {
                        return true;
                    }
                }
            }
            return base.HasUsingDatas;
        }
    }

    protected override void CleanUnusedDatas() {
        if (mLoadedModelBundleDatas != null) {
            bool lCleanComplete = true;
            foreach (TallenorAssetBundleAssetRefData<TallenorDressModelHolder> lModelRefData in mLoadedModelBundleDatas.Values) {
                // &= keeps going through every entry, so all are cleaned even after one reports
                // incomplete. The dictionary is dropped only if all succeed.
                lCleanComplete &= lModelRefData.CleanAllUnusedDatas();
            }
            if (lCleanComplete) {
                mLoadedModelBundleDatas.Clear();
                mLoadedModelBundleDatas = null;
            }
        }
        if (mLoadedMaterialBundleDatas != null) {
            bool lCleanComplete = true;
            foreach (TallenorAssetBundleAssetRefData<Material> lMaterialRefData in mLoadedMaterialBundleDatas.Values) {
                lCleanComplete &= lMaterialRefData.CleanAllUnusedDatas();
            }
            if (lCleanComplete) {
                mLoadedMaterialBundleDatas.Clear();
                mLoadedMaterialBundleDatas = null;
            }
        }
        if (mLoadedTextureBundleDatas != null) {
            bool lCleanComplete = true;
            foreach (TallenorAssetBundleAssetRefData<Texture> lTextureRefData in mLoadedTextureBundleDatas.Values) {
                lCleanComplete &= lTextureRefData.CleanAllUnusedDatas();
            }
            if (lCleanComplete) {
                mLoadedTextureBundleDatas.Clear();
                mLoadedTextureBundleDatas = null;
            }
        }
        // The info is released only when every family has fully cleaned. While any entry remains,
        // mInfo stays set and HasUsingDatas keeps returning true.
        if (mLoadedModelBundleDatas == null && mLoadedMaterialBundleDatas == null && mLoadedTextureBundleDatas == null) {
            mInfo = null;
        }
        base.CleanUnusedDatas();
    }

    //=============================================
    // Interface
    //=============================================

    public TallenorDressModelPackInfo ModelPackInfo {
        get {return mInfo;}
    }

    public bool IsModelLoaded(string pName) {
        // Before the pack downloads, no entry is created and false is returned.
        if (!IsDownloaded) {
            return false;
        }
        if (mLoadedModelBundleDatas == null) {
            mLoadedModelBundleDatas = new Dictionary<string, TallenorAssetBundleAssetRefData<TallenorDressModelHolder>>();
        }
        TallenorAssetBundleAssetRefData<TallenorDressModelHolder> lAssetRefData = null;
        // Registering here is what makes UseModel work; a name never passed to IsModelLoaded
        // yields null from UseModel.
        if (!mLoadedModelBundleDatas.ContainsKey(pName)) {
            // E.g. pack ".../dress_01.model" with name "dress_a" gives ".../dress_01_dress_a" plus
            // the model extension; the name is used as is, unlike materials.
            string lModelBundleUrl = mUrl.Substring(0, mUrl.LastIndexOf('/') + 1) + Path.GetFileNameWithoutExtension(mUrl) + "_" + pName + TallenorDressAssetHelper.DressBundleModelExtension;
            lAssetRefData = new TallenorAssetBundleAssetRefData<TallenorDressModelHolder>(lModelBundleUrl, mVersion);
            mLoadedModelBundleDatas.Add(pName, lAssetRefData);
        } else {
            lAssetRefData = mLoadedModelBundleDatas[pName];
        }
        return lAssetRefData.IsDownloaded;
    }

    public TallenorDressModelHolder UseModel(string pName) {
        // Does not check download state; it hands back whatever UseAsset gives for the registered
        // entry.
        if (mLoadedModelBundleDatas == null) {
            return null;
        }
        if (!mLoadedModelBundleDatas.ContainsKey(pName)) {
            return null;
        }
        return mLoadedModelBundleDatas[pName].UseAsset();
    }

    public void UnuseModel(string pName) {
        if (mLoadedModelBundleDatas == null) {
            return;
        }
        // Unregistered names are ignored.
        if (!mLoadedModelBundleDatas.ContainsKey(pName)) {
            return;
        }
        mLoadedModelBundleDatas[pName].UnuseAsset();
    }

    public bool IsMaterialLoaded(string pName) {
        if (!IsDownloaded) {
            return false;
        }
        if (mLoadedMaterialBundleDatas == null) {
            mLoadedMaterialBundleDatas = new Dictionary<string, TallenorAssetBundleAssetRefData<Material>>();
        }
        TallenorAssetBundleAssetRefData<Material> lAssetRefData = null;
        // Both '/' and ' ' become '_' in the URL only. The dictionary key stays the original name.
        if (!mLoadedMaterialBundleDatas.ContainsKey(pName)) {
            string lNoSepMaterialName = pName.Replace('/', '_');
            lNoSepMaterialName = lNoSepMaterialName.Replace(' ', '_');
            // E.g. pack ".../dress_01.model" with name "hair/Blond Mat" gives
            // ".../dress_01_hair_Blond_Mat" plus the material extension. With no '/' in mUrl the
            // prefix is empty.
            string lMaterialBundleUrl = mUrl.Substring(0, mUrl.LastIndexOf('/') + 1) + Path.GetFileNameWithoutExtension(mUrl) + "_" + lNoSepMaterialName + TallenorDressAssetHelper.DressBundleMaterialExtension;
            // Materials use the TallenorAssetBundleMaterialAssetRefData subtype, while models and
            // textures use the generic class.
            lAssetRefData = new TallenorAssetBundleMaterialAssetRefData(lMaterialBundleUrl, mVersion);
            // Names that differ only by '/', ' ' or '_' get separate entries that point at the
            // same URL.
            mLoadedMaterialBundleDatas.Add(pName, lAssetRefData);
        } else {
            lAssetRefData = mLoadedMaterialBundleDatas[pName];
        }
        return lAssetRefData.IsDownloaded;
    }

    public Material UseMaterial(string pName) {
        if (mLoadedMaterialBundleDatas == null) {
            return null;
        }
        if (!mLoadedMaterialBundleDatas.ContainsKey(pName)) {
            return null;
        }
        return mLoadedMaterialBundleDatas[pName].UseAsset();
    }

    public void UnuseMaterial(string pName) {
        if (mLoadedMaterialBundleDatas == null) {
            return;
        }
        if (!mLoadedMaterialBundleDatas.ContainsKey(pName)) {
            return;
        }
        mLoadedMaterialBundleDatas[pName].UnuseAsset();
    }

    public bool IsTextureLoaded(string pName) {
        if (!IsDownloaded) {
            return false;
        }
        // Same lazy creation as the model and material dictionaries.
        if (mLoadedTextureBundleDatas == null) {
            mLoadedTextureBundleDatas = new Dictionary<string, TallenorAssetBundleAssetRefData<Texture>>();
        }
        TallenorAssetBundleAssetRefData<Texture> lAssetRefData = null;
        if (!mLoadedTextureBundleDatas.ContainsKey(pName)) {
            // E.g. ".../dress_01.model" with "dress_a_d" gives ".../dress_01_dress_a_d" plus the
            // texture extension.
            string lTextureBundleUrl = mUrl.Substring(0, mUrl.LastIndexOf('/') + 1) + Path.GetFileNameWithoutExtension(mUrl) + "_" + pName + TallenorDressAssetHelper.DressBundleTextureExtension;
            lAssetRefData = new TallenorAssetBundleAssetRefData<Texture>(lTextureBundleUrl, mVersion);
            mLoadedTextureBundleDatas.Add(pName, lAssetRefData);
        } else {
            lAssetRefData = mLoadedTextureBundleDatas[pName];
        }
        // A later call for the same name returns the state of the entry that already exists and
        // creates no new one.
        return lAssetRefData.IsDownloaded;
    }

    public Texture UseTexture(string pName) {
        if (mLoadedTextureBundleDatas == null) {
            return null;
        }
        if (!mLoadedTextureBundleDatas.ContainsKey(pName)) {
            return null;
        }
        // Returns null if IsTextureLoaded was never called for this name.
        return mLoadedTextureBundleDatas[pName].UseAsset();
    }

    public void UnuseTexture(string pName) {
        if (mLoadedTextureBundleDatas == null) {
            return;
        }
        if (!mLoadedTextureBundleDatas.ContainsKey(pName)) {
            return;
        }
        // Releases one use of the texture entry. Cleanup can only finish it once its own data is
        // unused.
        mLoadedTextureBundleDatas[pName].UnuseAsset();
    }
}
