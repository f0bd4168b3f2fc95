/*
 * Holds the dress feature's runtime asset state in one lazily created shared instance. It builds
 * download URLs for the global, style, model, skin and background bundles, reports their download
 * progress, and turns downloaded packs into category item, basic item and suit lookups. Callers
 * must first poll GlobalDataProgress until it reaches 1, because every pack list, category list
 * and remote base URL is read from the global bundle. InitCategoryDatas must run before the style
 * and skin progress properties finish, because their build passes walk mCategoryDatas. Per-item
 * "new unlock" bits are kept per style pack and persisted in PlayerPrefs as Base64 strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 这个 Manager 管理 dress 应用启动后运行时 Asset 数据
/// </summary>
public class TallenorDressAssetManager
{
    /// <summary>
    /// Each Init method ORs in its own bit. AllAssetDataInited tests for exact equality with
    /// AllDataInited, so it turns true only after all three Init methods have run, in any order.
    /// </summary>
    [Flags]
    private enum AssetDataInitFlag
    {
        NoneInited = 0,
        CategoryDataInited = 1,
        LightEffectDataInited = 2,
        AnimationDataInited = 4,
        AllDataInited = CategoryDataInited | LightEffectDataInited | AnimationDataInited,
    }

    #region - singleton
    /// <summary>
    /// Created on the first read of SharedManager and kept for the rest of the run; the getter
    /// takes no lock.
    /// </summary>
    private static TallenorDressAssetManager mSharedManager;

    /// <summary>
    /// Starts at NoneInited. Bits are only ever added, never cleared, so calling an Init method
    /// again leaves the flags unchanged.
    /// </summary>
    private AssetDataInitFlag mAssetDataInited;
    private TallenorDressAssetManager()
    {
        mAssetDataInited = AssetDataInitFlag.NoneInited;
    }

    public static TallenorDressAssetManager SharedManager
    {
        get
        {
            if (mSharedManager == null)
            {
                mSharedManager = new TallenorDressAssetManager();
            }
            return mSharedManager;
        }
    }

    /// <summary>
    /// Example: after InitCategoryDatas and InitLightEffectCategoryDatas the value is 3, which is
    /// not equal to 7, so this stays false until InitRoleAnimationDatas runs.
    /// </summary>
    public bool AllAssetDataInited
    {
        get
        {
            return (mAssetDataInited == AssetDataInitFlag.AllDataInited);
        }
    }
    #endregion

    #region - url and version

    /// <summary>
    /// Every call returns -1, and GlobalDataProgress passes this value as the version when it
    /// creates the global bundle ref data.
    /// </summary>
    public int GlobalInfoVersion
    {
        get
        {
            return -1;
        }
    }

    /// <summary>
    /// The global info bundle is always read from the embedded root, unlike the packs, which may
    /// also come from the base URLs held in the global data.
    /// </summary>
    public string GlobalInfoUrl
    {
        get
        {
            return TallenorPlatformSpecialSettings.AssetEmbeddedRootUrl + TallenorDressAssetHelper.DressBundleInfoDirectory + TallenorDressAssetHelper.DressBundleInfoName + TallenorDressAssetHelper.DressBundleInfoExtension;
        }
    }

    /// <summary>
    /// Embedded items report -1, the same value GlobalInfoVersion returns. Non-embedded items
    /// report the version listed in the global info.
    /// </summary>
    public int ItemInfoVersion(TallenorDressGlobalItemInfo pInfo)
    {
        if (pInfo.embedded)
        {
            return -1;
        }
        return pInfo.version;
    }

    /// <summary>
    /// Embedded packs resolve under the embedded root and the style pack directory. Other packs
    /// resolve under the base URL stored in the global bundle, so that branch needs the global data
    /// to be downloaded. Style and skin packs use the info extension, while model packs use the
    /// model extension.
    /// </summary>
    public string StylePackUrl(TallenorDressGlobalItemInfo pInfo)
    {
        if (pInfo.embedded)
        {
            return TallenorPlatformSpecialSettings.AssetEmbeddedRootUrl + TallenorDressAssetHelper.DressBundleStylePackDirectory + pInfo.path + TallenorDressAssetHelper.DressBundleInfoExtension;
        }
        else
        {
            return mGlobalBundleData.StylePackBaseUrl + pInfo.path + TallenorDressAssetHelper.DressBundleInfoExtension;
        }
    }

    public string ModelPackUrl(TallenorDressGlobalItemInfo pInfo)
    {
        if (pInfo.embedded)
        {
            return TallenorPlatformSpecialSettings.AssetEmbeddedRootUrl + TallenorDressAssetHelper.DressBundleModelPackDirectory + pInfo.path + TallenorDressAssetHelper.DressBundleModelExtension;
        }
        else
        {
            return mGlobalBundleData.ModelPackBaseUrl + pInfo.path + TallenorDressAssetHelper.DressBundleModelExtension;
        }
    }

    public string SkinPackUrl(TallenorDressGlobalItemInfo pInfo)
    {
        if (pInfo.embedded)
        {
            return TallenorPlatformSpecialSettings.AssetEmbeddedRootUrl + TallenorDressAssetHelper.DressBundleSkinPackDirectory + pInfo.path + TallenorDressAssetHelper.DressBundleInfoExtension;
        }
        else
        {
            return mGlobalBundleData.SkinPackBaseUrl + pInfo.path + TallenorDressAssetHelper.DressBundleInfoExtension;
        }
    }

    public string BackgroundUrl(TallenorDressGlobalItemInfo pInfo)
    {
        // The relative path is the item path, then the low-end suffix on low-end devices only,
        // then the texture extension. The same relative path is used for both the embedded and the
        // remote branch.
        string relativeFilePath = pInfo.path + (TallenorPlatformSpecialSettings.IsLowEndDevice ? TallenorPlatformSpecialSettings.LowEndDeviceAssetSuffix : string.Empty) + TallenorDressAssetHelper.DressBundleTextureExtension ;
        if (pInfo.embedded)
        {
            return TallenorPlatformSpecialSettings.AssetEmbeddedRootUrl + TallenorDressAssetHelper.DressBundleBackgroundDirectory + relativeFilePath;
        }
        else
        {
            return mGlobalBundleData.BackgroundBaseUrl + relativeFilePath;
        }
    }

    #endregion


    #region - download assets lifecycle

    /// <summary>
    /// Returns true as soon as any global, style, model or skin bundle reports IsDownloading.
    /// Collections that have not been created yet are skipped. Background bundles are not part of
    /// this check.
    /// </summary>
    public bool HasDatasIsDownloading
    {
        get
        {
            if (mGlobalBundleData != null && mGlobalBundleData.IsDownloading)
            {
                return true;
            }
            if (mStylePackBundleDatas != null)
            {
                foreach (TallenorDressIconPackBundleRefData bundleData in mStylePackBundleDatas.Values)
                {
                    if (bundleData.IsDownloading)
                    {
                        return true;
                    }
                }
            }
            if (mModelPackBundleDatas != null)
            {
                foreach (TallenorDressModelPackBundleRefData bundleData in mModelPackBundleDatas.Values)
                {
                    if (bundleData.IsDownloading)
                    {
                        return true;
                    }
                }
            }
            if (mSkinPackBundleDatas != null)
            {
                foreach (TallenorDressIconPackBundleRefData bundleData in mSkinPackBundleDatas.Values)
                {
                    if (bundleData.IsDownloading)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// This is the same as GlobalDataProgress reaching 1, so reading it also creates the global
    /// bundle ref data on first use.
    /// </summary>
    public bool GlobalDataIsReady
    {
        get
        {
            return (GlobalDataProgress >= 1.0f);
        }
    }

    /// <summary>
    /// The first read creates the global bundle ref data from GlobalInfoUrl and GlobalInfoVersion;
    /// this getter is the only place it is created. Later reads return 1 once IsDownloaded is set,
    /// and otherwise return the ref data's own DownloadProgress.
    /// </summary>
    public float GlobalDataProgress
    {
        get
        {
            if (mGlobalBundleData == null)
            {
                mGlobalBundleData = new TallenorDressGlobalBundleRefData(this.GlobalInfoUrl, this.GlobalInfoVersion);
            }
            if (mGlobalBundleData.IsDownloaded)
            {
                return 1.0f;
            }
            return mGlobalBundleData.DownloadProgress;
        }
    }

    public bool StylePackDatasIsReady
    {
        get
        {
            return (StylePackDatasProgress >= 1.0f);
        }
    }

    /// <summary>
    /// Needs the global data to be ready, because the pack list comes from mGlobalBundleData. The
    /// result is the mean of the pack progresses: three packs at 1.0, 0.5 and 0 sum to 1.5, which
    /// is less than 3, so it returns 0.5. Only when every pack reports full progress does it build
    /// the item and suit lookups and return 1.
    /// </summary>
    public float StylePackDatasProgress
    {
        get
        {
            if (mStylePackBundleDatas == null)
            {
                TallenorDressGlobalItemInfo[] packInfos = mGlobalBundleData.StylePackInfos;
                // Packs are keyed by pack name, so a name repeated in the global info makes
                // Dictionary.Add throw ArgumentException.
                mStylePackBundleDatas = new Dictionary<string, TallenorDressIconPackBundleRefData>(packInfos.Length);
                foreach (TallenorDressGlobalItemInfo packInfo in packInfos)
                {
                    TallenorDressIconPackBundleRefData bundleData = new TallenorDressIconPackBundleRefData(this.StylePackUrl(packInfo), this.ItemInfoVersion(packInfo), packInfo.id);
                    mStylePackBundleDatas.Add(packInfo.name, bundleData);
                }
            }

            float progress = 0.0f;
            foreach (TallenorDressIconPackBundleRefData bundleData in mStylePackBundleDatas.Values)
            {
                progress += bundleData.DownloadProgress;
            }
            // With zero packs the sum 0 is not less than the count 0, so control goes straight to
            // the build pass and the getter returns 1.
            if (progress < mStylePackBundleDatas.Count)
            {
                return progress / mStylePackBundleDatas.Count;
            }

            // A null mBasicCategoryStyleItemDatas means the build has not run. InitCategoryDatas
            // sets it back to null, so the next read rebuilds the lookups against the new
            // categories.
            if (mBasicCategoryStyleItemDatas == null)
            {
                // all packs downloaded
                mBasicCategoryStyleItemDatas = new Dictionary<string, Dictionary<string, TallenorDressCategoryStyleItemData>>();
                mSuitDatas = new Dictionary<TallenorDressStylePackInfo, Dictionary<string, TallenorDressSuitData>>();
                foreach (TallenorDressIconPackBundleRefData bundleData in mStylePackBundleDatas.Values)
                {
                    TallenorDressStylePackInfo crtPack = (TallenorDressStylePackInfo)(bundleData.PackInfo);
                    // Loads this pack's persisted new-unlock bits before its items are read.
                    DressStylePackLoadItemNewUnlockFlags(crtPack);
                    Dictionary<string, TallenorDressSuitData> crtPackSuitDatas = new Dictionary<string, TallenorDressSuitData>();
                    mSuitDatas.Add(crtPack, crtPackSuitDatas);
                    foreach (TallenorDressStyleItemInfo itemInfo in crtPack.items)
                    {
                        // Example: pack id 7 and item id 12 give "style 007 - item 012". This name
                        // is the key used in the category, basic item and suit lookups.
                        string itemName = GenerateDressCategoryStyleItemName(bundleData.PackId, itemInfo.id);
                        TallenorDressCategoryStyleItemData itemData = null;
                        // Each item goes to the first style category whose AddItemData accepts the
                        // item's category name. AddItemData returns the existing entry when the
                        // name is already present, so a rebuild reuses the same item data objects.
                        foreach (TallenorDressCategoryData categoryData in mCategoryDatas)
                        {
                            if (categoryData is TallenorDressCategoryStyleData)
                            {
                                TallenorDressCategoryStyleData styleCategoryData = (TallenorDressCategoryStyleData)categoryData;
                                itemData = styleCategoryData.AddItemData(itemInfo, bundleData, itemName);
                                if (itemData != null)
                                {
                                    break;
                                }
                            }
                        }

                        // An item whose category no style category owns gets null here and is left
                        // out of both the basic item lookup and the suit lookup.
                        if (itemData != null)
                        {
                            if (itemInfo.isBasic)
                            {
                                // Basic items are grouped by their category name. Within a
                                // category, the first item registered under a given name is kept
                                // and later duplicates are skipped.
                                Dictionary<string, TallenorDressCategoryStyleItemData> itemsInCategory = null;
                                if (mBasicCategoryStyleItemDatas.ContainsKey(itemInfo.category))
                                {
                                    itemsInCategory = mBasicCategoryStyleItemDatas[itemInfo.category];
                                    if (!itemsInCategory.ContainsKey(itemName))
                                    {
                                        itemsInCategory.Add(itemName, itemData);
                                    }
                                }
                                else
                                {
                                    itemsInCategory = new Dictionary<string, TallenorDressCategoryStyleItemData>();
                                    itemsInCategory.Add(itemName, itemData);
                                    mBasicCategoryStyleItemDatas.Add(itemInfo.category, itemsInCategory);
                                }
                            }

                            // Suits are kept per pack. The same suit name in two different packs
                            // gives two separate TallenorDressSuitData objects.
                            if (itemInfo.inSuits != null)
                            {
                                foreach (string suitName in itemInfo.inSuits)
                                {
                                    TallenorDressSuitData suitData = null;
                                    if (!crtPackSuitDatas.ContainsKey(suitName))
                                    {
                                        suitData = new TallenorDressSuitData(suitName);
                                        crtPackSuitDatas.Add(suitName, suitData);
                                    }
                                    else
                                    {
                                        suitData = crtPackSuitDatas[suitName];
                                    }
                                    suitData.AddItem(itemData);
                                }
                            }
                        }
                    }
                }
            }

            // Reached only after every pack has reported full progress and the lookups exist.
            return 1.0f;
        }
    }

    /// <summary>
    /// Reads mStylePackBundleDatas directly, so StylePackDatasProgress must have been read at least
    /// once before this is called, or the dictionary is still null.
    /// </summary>
    public void StylePackCleanUiAtlases()
    {
        foreach (TallenorDressIconPackBundleRefData packBundleData in mStylePackBundleDatas.Values)
        {
            packBundleData.CleanAllUnusedDatas();
        }
    }

    /// <summary>
    /// Creates ref data lazily and only for the model pack that is asked for, found by name in the
    /// global info. An unknown name is logged as an error; the dictionary indexer on the last line
    /// then throws KeyNotFoundException for that key. The mModelPackBundleDatas dictionary itself
    /// is created on the first call of this method.
    /// </summary>
    public bool ModelPackDataIsReady(string pModelPackName)
    {
        if (mModelPackBundleDatas == null)
        {
            mModelPackBundleDatas = new Dictionary<string, TallenorDressModelPackBundleRefData>(mGlobalBundleData.ModelPackInfos.Length);
        }

        if (!mModelPackBundleDatas.ContainsKey(pModelPackName))
        {
            foreach (TallenorDressGlobalItemInfo modelPack in mGlobalBundleData.ModelPackInfos)
            {
                if (modelPack.name == pModelPackName)
                {
                    TallenorDressModelPackBundleRefData bundleData = new TallenorDressModelPackBundleRefData(this.ModelPackUrl(modelPack), this.ItemInfoVersion(modelPack));
                    mModelPackBundleDatas.Add(modelPack.name, bundleData);
                    break;
                }
            }

            if (!mModelPackBundleDatas.ContainsKey(pModelPackName))
            {
                Debug.LogError("DressAssetManager->ModelPackDataIsReady: can NOT found model pack [" + pModelPackName + "]!");
            }
        }

        // Readiness here is just IsDownloaded; model packs do not report fractional progress
        // through this manager.
        return mModelPackBundleDatas[pModelPackName].IsDownloaded;
    }

    public bool SkinPackDatasIsReady
    {
        get
        {
            return (SkinPackDatasProgress >= 1.0f);
        }
    }

    /// <summary>
    /// Works like StylePackDatasProgress: the result is the mean of the pack progresses, and once
    /// every pack reports full progress the skin items are registered in a single pass. This pass
    /// also needs InitCategoryDatas to have run.
    /// </summary>
    public float SkinPackDatasProgress
    {
        get
        {
            if (mSkinPackBundleDatas == null)
            {
                TallenorDressGlobalItemInfo[] packInfos = mGlobalBundleData.SkinPackInfos;
                mSkinPackBundleDatas = new Dictionary<string, TallenorDressIconPackBundleRefData>(packInfos.Length);
                foreach (TallenorDressGlobalItemInfo packInfo in packInfos)
                {
                    TallenorDressIconPackBundleRefData bundleData = new TallenorDressIconPackBundleRefData(this.SkinPackUrl(packInfo), this.ItemInfoVersion(packInfo), packInfo.id);
                    mSkinPackBundleDatas.Add(packInfo.name, bundleData);
                }
            }

            float allDownloadProgress = 0.0f;
            foreach (TallenorDressIconPackBundleRefData bundleData in mSkinPackBundleDatas.Values)
            {
                allDownloadProgress += bundleData.DownloadProgress;
            }
            if (allDownloadProgress < mSkinPackBundleDatas.Count)
            {
                return (allDownloadProgress / mSkinPackBundleDatas.Count);
            }

            // all packs downloaded

            if (mBasicSkinItemDatas == null)
            {
                // A null list means the skin build has not run; InitCategoryDatas sets it back to
                // null so the build can run again.
                mBasicSkinItemDatas = new List<TallenorDressCategorySkinItemData>();
                foreach (TallenorDressIconPackBundleRefData bundleData in mSkinPackBundleDatas.Values)
                {
                    TallenorDressSkinPackInfo crtPack = (TallenorDressSkinPackInfo)(bundleData.PackInfo);
                    foreach (TallenorDressSkinItemInfo itemInfo in crtPack.items)
                    {
                        TallenorDressCategorySkinItemData itemData = null;
                        foreach (TallenorDressCategoryData categoryData in mCategoryDatas)
                        {
                            if (categoryData is TallenorDressCategorySkinData)
                            {
                                TallenorDressCategorySkinData skinCategoryData = (TallenorDressCategorySkinData)categoryData;
                                // The item goes to the first skin category whose AddItemData
                                // returns non-null. TallenorDressCategorySkinData accepts every
                                // item, so in practice the first skin category receives all skin
                                // items.
                                itemData = skinCategoryData.AddItemData(itemInfo, bundleData);
                                if (itemData != null)
                                {
                                    break;
                                }
                            }
                        }

                        // Non-basic skin items stay only in their category; basic ones feed
                        // DressRandomInitSkinItemData.
                        if (itemData != null && itemInfo.isBasic)
                        {
                            mBasicSkinItemDatas.Add(itemData);
                        }
                    }
                }
            }

            return 1.0f;
        }
    }

    /// <summary>
    /// Like StylePackCleanUiAtlases, this needs SkinPackDatasProgress to have created
    /// mSkinPackBundleDatas first.
    /// </summary>
    public void SkinPackCleanUiAtlases()
    {
        foreach (TallenorDressIconPackBundleRefData packBundleData in mSkinPackBundleDatas.Values)
        {
            packBundleData.CleanAllUnusedDatas();
        }
    }

    public bool StyleItemIsReady(TallenorDressCategoryStyleItemData pItemData, string pSkinName)
    {
        return (StyleItemProgress(pItemData, pSkinName) >= 1.0f);
    }

    /// <summary>
    /// Progress moves through stages: 0 while the model pack is missing, 0.1 once the links are
    /// found, up to 0.6 more in proportion to loaded textures, 0.1 for the material, and 1 once the
    /// model is loaded. Example: with 2 of 5 textures loaded it returns 0.1 + 0.6 * 2 / 5 = 0.34.
    /// With all textures but no material it returns 0.7, and with the material but no model it
    /// returns 0.8.
    /// </summary>
    public float StyleItemProgress(TallenorDressCategoryStyleItemData pItemData, string pSkinName)
    {
        // detail data

        TallenorDressStyleItemInfo itemInfo = (TallenorDressStyleItemInfo)(pItemData.itemInfo);
        // Nothing counts while the model pack itself is still missing.
        if (!ModelPackDataIsReady(itemInfo.modelPack))
        {
            return 0.0f;
        }

        // The link fields are cached on the item data, so the name searches below run only the
        // first time for each item.
        if (pItemData.linkedModelPackBundleData == null)
        {
            pItemData.linkedModelPackBundleData = mModelPackBundleDatas[itemInfo.modelPack];
        }

        if (pItemData.linkedModelItemInfo == null)
        {
            // Matches the model item by name inside the model pack's item list; the first match
            // wins.
            foreach (TallenorDressModelItemInfo modelItemInfo in pItemData.linkedModelPackBundleData.ModelPackInfo.items)
            {
                if (modelItemInfo.name == itemInfo.modelItem)
                {
                    pItemData.linkedModelItemInfo = modelItemInfo;
                    break;
                }
            }
            if (pItemData.linkedModelItemInfo == null)
            {
                Debug.LogError("DressAssetManager->ModelPackDataIsReady: can NOT found model item info [" + itemInfo.modelItem + "]!");
            }
        }

        // data exist checks

        float progress = 0.1f;

        {
            // Textures
            int loadedTexturesCount = 0;
            // The list depends on pSkinName, so the same item can be fully loaded for one skin and
            // not for another.
            List<string> textureNames = StyleItemMaterialTextureNames(pItemData.linkedModelItemInfo.materialInfo, pSkinName);
            foreach (string texName in textureNames)
            {
                if (pItemData.linkedModelPackBundleData.IsTextureLoaded(texName))
                {
                    loadedTexturesCount += 1;
                }
            }
            // Multiplying 0.6 by the integer count first keeps the division in float. With no
            // textures the whole stage is done.
            progress += (textureNames.Count > 0) ? 0.6f * loadedTexturesCount / textureNames.Count : 0.6f;
            // Any missing texture ends the check here; the material and the model are not looked
            // at until every texture is loaded.
            if (loadedTexturesCount < textureNames.Count)
            {
                return progress;
            }
        }

        {
            // Material
            if (!pItemData.linkedModelPackBundleData.IsMaterialLoaded(pItemData.linkedModelItemInfo.materialInfo.shaderName))
            {
                return progress;
            }
            progress += 0.1f;
        }

        {
            // Model
            if (pItemData.linkedAssetItemInfo == null)
            {
                // Matches the asset by name inside the model pack's asset list and caches it, like
                // the model item above.
                foreach (TallenorDressModelAssetInfo modelAssetInfo in pItemData.linkedModelPackBundleData.ModelPackInfo.assets)
                {
                    if (modelAssetInfo.name == pItemData.linkedModelItemInfo.assetName)
                    {
                        pItemData.linkedAssetItemInfo = modelAssetInfo;
                        break;
                    }
                }
                if (pItemData.linkedAssetItemInfo == null)
                {
                    Debug.LogError("DressAssetManager->ModelPackDataIsReady: can NOT found model asset info [" + pItemData.linkedModelItemInfo.assetName + "]!");
                }
            }
            // The model is checked by the asset's name, not by the name of the model item.
            if (!pItemData.linkedModelPackBundleData.IsModelLoaded(pItemData.linkedAssetItemInfo.name))
            {
                return progress;
            }
        }

        return 1.0f;
    }

    /// <summary>
    /// Returns the common textures first, then the textures of the first skin whose name equals
    /// pSkinName; skinNames[i] pairs with skinPropertyInfos[i]. When no skin name matches, only the
    /// common textures are returned. Repeated names are not removed, so a texture listed in both
    /// parts counts twice in StyleItemProgress.
    /// </summary>
    public List<string> StyleItemMaterialTextureNames(TallenorDressMaterialInfo pMateralInfo, string pSkinName)
    {
        List<string> textureNames = new List<string>();

        if (pMateralInfo.commonPropertyInfo != null)
        {
            textureNames.AddRange(pMateralInfo.commonPropertyInfo.textures);
        }
        if (pMateralInfo.skinPropertyInfos != null)
        {
            for (int i = 0; i < pMateralInfo.skinNames.Length; i++)
            {
                if (pMateralInfo.skinNames[i] == pSkinName)
                {
                    textureNames.AddRange(pMateralInfo.skinPropertyInfos[i].textures);
                    break;
                }
            }
        }

        return textureNames;
    }

    /// <summary>
    /// Needs the global data to be ready. Ref data for every background is created on the first
    /// read, keyed by background name, and the same dictionary is returned on every later read.
    /// </summary>
    public Dictionary<string, TallenorAssetBundleAssetRefData<Texture2D>> BackgroundBundleDatas
    {
        get
        {
            if (mBackgroundBundleDatas == null)
            {
                TallenorDressGlobalItemInfo[] packInfos = mGlobalBundleData.BackgroundInfos;
                mBackgroundBundleDatas = new Dictionary<string, TallenorAssetBundleAssetRefData<Texture2D>>(packInfos.Length);
                foreach (TallenorDressGlobalItemInfo packInfo in packInfos)
                {
                    TallenorAssetBundleAssetRefData<Texture2D> bundleData = new TallenorAssetBundleAssetRefData<Texture2D>(this.BackgroundUrl(packInfo), this.ItemInfoVersion(packInfo));
                    mBackgroundBundleDatas.Add(packInfo.name, bundleData);
                }
            }
            return mBackgroundBundleDatas;
        }
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing.
    /// </summary>
    public TallenorAssetBundleAssetRefData<Texture2D> BackgroundbundleData(string pBackgroundName)
    {
        if (!BackgroundBundleDatas.ContainsKey(pBackgroundName))
        {
            return null;
        }
        return BackgroundBundleDatas[pBackgroundName];
    }
    #endregion


    #region - dress category datas

    /// <summary>
    /// The name lookup is built from the global data on the first call and reused afterwards.
    /// Unknown names return null.
    /// </summary>
    public TallenorDressGlobalCatetoryInfo GetDressCategoryInfo(string pCategoryName)
    {
        if (mCategoryInfos == null)
        {
            TallenorDressGlobalCatetoryInfo[] categoryInfos = mGlobalBundleData.CategoryInfos;
            mCategoryInfos = new Dictionary<string, TallenorDressGlobalCatetoryInfo>(categoryInfos.Length);
            foreach (TallenorDressGlobalCatetoryInfo categoryInfo in categoryInfos)
            {
                mCategoryInfos.Add(categoryInfo.name, categoryInfo);
            }
        }

        if (mCategoryInfos.ContainsKey(pCategoryName))
        {
            return mCategoryInfos[pCategoryName];
        }
        return null;
    }

    /// <summary>
    /// Replaces the category list and the model pack configurations. The previous collections are
    /// emptied with Clear before the new ones are stored. Setting the basic item and suit lookups
    /// to null makes the next style and skin progress reads rebuild them against the new
    /// categories.
    /// </summary>
    public void InitCategoryDatas(List<TallenorDressCategoryData> pCategoryDatas, Dictionary<string, TallenorDressModelPackConfigurationData> pModelPackConfigurationDatas)
    {
        if (mCategoryDatas != null)
        {
            mCategoryDatas.Clear();
        }
        mCategoryDatas = pCategoryDatas;
        mBasicCategoryStyleItemDatas = null;
        mBasicSkinItemDatas = null;
        mSuitDatas = null;

        if (mModelPackConfigurationDatas != null)
        {
            mModelPackConfigurationDatas.Clear();
        }
        mModelPackConfigurationDatas = pModelPackConfigurationDatas;

        mAssetDataInited |= AssetDataInitFlag.CategoryDataInited;
    }

    public List<TallenorDressCategoryData> DressCategoryDatas
    {
        get
        {
            return mCategoryDatas;
        }
    }

    /// <summary>
    /// Builds a new dictionary on every read, holding one randomly chosen item name and its data
    /// for each basic category that has items. It needs the style build to have run. Example: with
    /// 3 items, Range(0, 3) returns 0, 1 or 2, and the loop counts down to pick that entry in
    /// enumeration order.
    /// </summary>
    public Dictionary<string, TallenorDressCategoryStyleItemData> DressRandomInitStyleItemDatas
    {
        get
        {
            Dictionary<string, TallenorDressCategoryStyleItemData> initDressItemDatas = new Dictionary<string, TallenorDressCategoryStyleItemData>();
            foreach (Dictionary<string, TallenorDressCategoryStyleItemData> cateItemsDict in mBasicCategoryStyleItemDatas.Values)
            {
                if (cateItemsDict.Count <= 0)
                {
                    continue;
                }

                int randomItemIndex = UnityEngine.Random.Range(0, cateItemsDict.Count);
                foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> cateItemKV in cateItemsDict)
                {
                    if (0 >= randomItemIndex)
                    {
                        initDressItemDatas.Add(cateItemKV.Key, cateItemKV.Value);
                        break;
                    }
                    randomItemIndex--;
                }
            }
            if (initDressItemDatas == null)
            {
                Debug.LogWarning("dress item datas is null:");
            }
            return initDressItemDatas;
        }
    }

    /// <summary>
    /// Needs at least one basic skin item, because the index comes from Range(0, Count) over
    /// mBasicSkinItemDatas.
    /// </summary>
    public TallenorDressCategorySkinItemData DressRandomInitSkinItemData
    {
        get
        {
            return mBasicSkinItemDatas[UnityEngine.Random.Range(0, mBasicSkinItemDatas.Count)];
        }
    }

    /// <summary>
    /// D3 pads to at least three digits but does not truncate: 5 becomes "005" and 1234 stays
    /// "1234".
    /// </summary>
    public string GenerateDressCategoryStyleItemName(int pStyleId, int pItemId)
    {
        return string.Format("style {0:D3} - item {1:D3}", pStyleId, pItemId);
    }

    #endregion

    #region - dress configurations

    /// <summary>
    /// A pack with no configuration entry counts as locked.
    /// </summary>
    public bool DressModelPackIsLocked(string pName)
    {
        if (mModelPackConfigurationDatas.ContainsKey(pName))
        {
            return mModelPackConfigurationDatas[pName].IsLocked;
        }
        return true;
    }

    /// <summary>
    /// A pack with no configuration entry counts as not hidden, the opposite default from
    /// DressModelPackIsLocked.
    /// </summary>
    public bool DressModelPackIsHidden(string pName)
    {
        if (mModelPackConfigurationDatas.ContainsKey(pName))
        {
            return mModelPackConfigurationDatas[pName].IsHidden;
        }
        return false;
    }

    /// <summary>
    /// For each name, a missing configuration is added as unlocked and visible, and an existing one
    /// has both flags cleared. New-unlock bits are set only when something actually changed and
    /// pUpdateNewFlags is true. That path reads mStylePackBundleDatas, so the style packs must
    /// already have been set up by StylePackDatasProgress.
    /// </summary>
    public void UnlockDressModelPack(string[] pPackNames, bool pUpdateNewFlags = true)
    {
        if (pPackNames == null)
        {
            return;
        }

        foreach (string modelPackName in pPackNames)
        {
            TallenorDressModelPackConfigurationData modelConfigData = null;
            bool needUpdateStyleNewFlags = false;
            if (!mModelPackConfigurationDatas.ContainsKey(modelPackName))
            {
                modelConfigData = new TallenorDressModelPackConfigurationData(false, false);
                mModelPackConfigurationDatas.Add(modelPackName, modelConfigData);
                needUpdateStyleNewFlags = true;
            }
            else
            {
                modelConfigData = mModelPackConfigurationDatas[modelPackName];
                if (modelConfigData.IsLocked)
                {
                    modelConfigData.IsLocked = false;
                    needUpdateStyleNewFlags = true;
                }
                if (modelConfigData.IsHidden)
                {
                    modelConfigData.IsHidden = false;
                    needUpdateStyleNewFlags = true;
                }
            }

            if (!needUpdateStyleNewFlags || !pUpdateNewFlags)
            {
                continue;
            }

            // Only style packs whose modelPacks list names this model pack get their items
            // flagged.
            foreach (TallenorDressIconPackBundleRefData bundleData in mStylePackBundleDatas.Values)
            {
                TallenorDressStylePackInfo stylePackInfo = (TallenorDressStylePackInfo)(bundleData.PackInfo);
                foreach (string stylePackModelName in stylePackInfo.modelPacks)
                {
                    if (stylePackModelName == modelPackName)
                    {
                        DressStylePackSetItemNewUnlockFlags(stylePackInfo, modelPackName);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each item id maps to one bit, eight per byte. The array length comes from the item count: 10
    /// items need (10 + 7) / 8 = 2 bytes. Item id 10 sets bit 10 % 8 = 2 of byte 10 / 8 = 1. The
    /// flags are saved to PlayerPrefs after every call.
    /// </summary>
    private void DressStylePackSetItemNewUnlockFlags(TallenorDressStylePackInfo pStylePackInfo, string pModelPackName)
    {
        int flagsLen = (pStylePackInfo.items.Length + 7) / 8;
        if (pStylePackInfo.itemNewFlags == null)
        {
            pStylePackInfo.itemNewFlags = new byte[flagsLen];
        }
        else if (pStylePackInfo.itemNewFlags.Length < flagsLen)
        {
            // Growing the array keeps the flags already set in the shorter one.
            Array.Resize(ref pStylePackInfo.itemNewFlags, flagsLen);
        }
        foreach (TallenorDressStyleItemInfo itemInfo in pStylePackInfo.items)
        {
            if (itemInfo.modelPack == pModelPackName)
            {
                pStylePackInfo.itemNewFlags[itemInfo.id / 8] |= (byte)(1 << (itemInfo.id % 8));
            }
        }
        DressStylePackSaveItemNewUnlockFlags(pStylePackInfo);
    }

    /// <summary>
    /// Stores one PlayerPrefs string per style pack, under a key built from the pack name.
    /// </summary>
    private void DressStylePackSaveItemNewUnlockFlags(TallenorDressStylePackInfo pStylePackInfo)
    {
        string bs64 = Convert.ToBase64String(pStylePackInfo.itemNewFlags);
        PlayerPrefs.SetString("new_unlock_flag_" + pStylePackInfo.name, bs64);
    }

    /// <summary>
    /// Reads the string written by DressStylePackSaveItemNewUnlockFlags under the same per-pack key
    /// and decodes it with Convert.FromBase64String.
    /// </summary>
    private void DressStylePackLoadItemNewUnlockFlags(TallenorDressStylePackInfo pStylePackInfo)
    {
        string bs64 = PlayerPrefs.GetString("new_unlock_flag_" + pStylePackInfo.name);
        if (string.IsNullOrEmpty(bs64))
        {
            pStylePackInfo.itemNewFlags = null;
        }
        pStylePackInfo.itemNewFlags = Convert.FromBase64String(bs64);
    }

    /// <summary>
    /// Returns false when the pack has no flag array or the item id lies past its end, so callers
    /// need no bounds check.
    /// </summary>
    public bool DressStylePackIsItemNewUnlocked(TallenorDressStylePackInfo pStylePackInfo, int pItemId)
    {
        if (pStylePackInfo.itemNewFlags == null)
        {
            return false;
        }
        if (pStylePackInfo.itemNewFlags.Length <= pItemId / 8)
        {
            return false;
        }

        return (((pStylePackInfo.itemNewFlags[pItemId / 8]) & (byte)(1 << (pItemId % 8))) != 0);
    }

    /// <summary>
    /// Returns early when there are no flags, the id is out of range or the bit is already clear,
    /// so PlayerPrefs is written only when a bit really changes. Example: for id 10 the mask is
    /// 0b00000100, and 0xff ^ mask is 0b11111011, which clears only that bit of byte 1.
    /// </summary>
    public void DressStylePackCancelNewUnlockFlag(TallenorDressStylePackInfo pStylePackInfo, int pItemId)
    {
        if (pStylePackInfo.itemNewFlags == null)
        {
            return;
        }

        int index = pItemId / 8;
        if (pStylePackInfo.itemNewFlags.Length <= index)
        {
            return;
        }

        byte mask = (byte)(1 << (pItemId % 8));
        if (((pStylePackInfo.itemNewFlags[index]) & mask) == 0)
        {
            return;
        }

        pStylePackInfo.itemNewFlags[index] &= (byte)(0xff ^ mask);
        DressStylePackSaveItemNewUnlockFlags(pStylePackInfo);
    }

    #endregion

    #region - dress datas utilities

    /// <summary>
    /// Checks the style categories in list order and returns the first category's match, or null
    /// when none has the name.
    /// </summary>
    public TallenorDressCategoryStyleItemData GetDressCategoryStyleItemData(string pItemName)
    {
        foreach (TallenorDressCategoryData categoryData in mCategoryDatas)
        {
            if (categoryData is TallenorDressCategoryStyleData)
            {
                TallenorDressCategoryStyleData styleCategoryData = (TallenorDressCategoryStyleData)categoryData;
                TallenorDressCategoryStyleItemData itemData = styleCategoryData.GetItemData(pItemName);
                if (itemData != null)
                {
                    return itemData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same search as GetDressCategoryStyleItemData, restricted to skin categories.
    /// </summary>
    public TallenorDressCategorySkinItemData GetDressCategorySkinItemData(string pItemName)
    {
        foreach (TallenorDressCategoryData categoryData in mCategoryDatas)
        {
            if (categoryData is TallenorDressCategorySkinData)
            {
                TallenorDressCategorySkinData skinCategoryData = (TallenorDressCategorySkinData)categoryData;
                TallenorDressCategorySkinItemData itemData = skinCategoryData.GetItemData(pItemName);
                if (itemData != null)
                {
                    return itemData;
                }
            }
        }
        return null;
    }

    #endregion

    #region - light effect utilities

    /// <summary>
    /// Replaces both light-effect lookups after emptying the previous collections. The bool stored
    /// for each dressed category is the looped value ShouldShowDressedEffect passes back.
    /// </summary>
    public void InitLightEffectCategoryDatas(Dictionary<string, bool> pLightEffectCategoriesByDressed, HashSet<string> pLightEffectCategoriesByPhoto)
    {
        if (mLightEffectCategoriesByDressed != null)
        {
            mLightEffectCategoriesByDressed.Clear();
        }
        mLightEffectCategoriesByDressed = pLightEffectCategoriesByDressed;

        if (mLightEffectCategoriesByPhoto != null)
        {
            mLightEffectCategoriesByPhoto.Clear();
        }
        mLightEffectCategoriesByPhoto = pLightEffectCategoriesByPhoto;

        mAssetDataInited |= AssetDataInitFlag.LightEffectDataInited;
    }

    /// <summary>
    /// Needs InitLightEffectCategoryDatas to have run. For an unknown category it returns false and
    /// sets pLooped to false.
    /// </summary>
    public bool ShouldShowDressedEffect(string pCategory, out bool pLooped)
    {
        if (!mLightEffectCategoriesByDressed.ContainsKey(pCategory))
        {
            pLooped = false;
            return false;
        }
        pLooped = mLightEffectCategoriesByDressed[pCategory];
        return true;
    }

    public bool ShouldShowPhotoDressedEffect(string pCategory)
    {
        return mLightEffectCategoriesByPhoto.Contains(pCategory);
    }

    #endregion

    #region - role animations

    /// <summary>
    /// Stores the basic idle animation and replaces the list of available ones, after emptying the
    /// previous list.
    /// </summary>
    public void InitRoleAnimationDatas(TallenorRoleIdleAnimData pBasicAnimData, List<TallenorRoleIdleAnimData> pAvailableAnimDatas)
    {
        mRoleBasicAnimData = pBasicAnimData;
        if (mRoleAvailableIdleAnimDatas != null)
        {
            mRoleAvailableIdleAnimDatas.Clear();
        }
        mRoleAvailableIdleAnimDatas = pAvailableAnimDatas;

        mAssetDataInited |= AssetDataInitFlag.AnimationDataInited;
    }

    public TallenorRoleIdleAnimData RoleBasicIdleAnimData
    {
        get
        {
            return mRoleBasicAnimData;
        }
    }

    public List<TallenorRoleIdleAnimData> RoleAvailableIdleAnimDatas
    {
        get
        {
            return mRoleAvailableIdleAnimDatas;
        }
    }

    #endregion

    #region - serialize datas from Assetbundles.

    /// <summary>
    /// Created by GlobalDataProgress. It supplies the pack lists, the category infos and the remote
    /// base URLs used by the URL methods.
    /// </summary>
    private TallenorDressGlobalBundleRefData mGlobalBundleData;

    private Dictionary<string, TallenorDressIconPackBundleRefData> mStylePackBundleDatas;
    private Dictionary<string, TallenorDressIconPackBundleRefData> mSkinPackBundleDatas;
    /// <summary>
    /// Filled one pack at a time by ModelPackDataIsReady, keyed by model pack name.
    /// </summary>
    private Dictionary<string, TallenorDressModelPackBundleRefData> mModelPackBundleDatas;
    private Dictionary<string, TallenorAssetBundleAssetRefData<Texture2D>> mBackgroundBundleDatas;

    private Dictionary<string, TallenorDressGlobalCatetoryInfo> mCategoryInfos;

    #endregion

    #region - game runtime datas

    private List<TallenorDressCategoryData> mCategoryDatas;
    /// <summary>
    /// Keyed by the style pack info object, so each pack has its own suits, built in the
    /// StylePackDatasProgress pass.
    /// </summary>
    private Dictionary<TallenorDressStylePackInfo, Dictionary<string, TallenorDressSuitData>> mSuitDatas;

    /// <summary>
    /// Maps category name to item name to item data, and holds basic style items only.
    /// </summary>
    private Dictionary<string, Dictionary<string, TallenorDressCategoryStyleItemData>> mBasicCategoryStyleItemDatas;
    private List<TallenorDressCategorySkinItemData> mBasicSkinItemDatas;

    private HashSet<string> mUnlockedModelPackNames;
    /// <summary>
    /// Supplied by InitCategoryDatas and extended by UnlockDressModelPack for packs it has not seen
    /// before.
    /// </summary>
    private Dictionary<string, TallenorDressModelPackConfigurationData> mModelPackConfigurationDatas;

    private Dictionary<string, bool> mLightEffectCategoriesByDressed;
    private HashSet<string> mLightEffectCategoriesByPhoto;

    private TallenorRoleIdleAnimData mRoleBasicAnimData;
    private List<TallenorRoleIdleAnimData> mRoleAvailableIdleAnimDatas;

    #endregion
}
