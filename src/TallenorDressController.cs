/*
 * Runs a persistent dress-up controller for a single character. Its Update loop first steps
 * through asset preparation stages and publishes a combined 0-to-1 progress. Callers then queue
 * style items to add or remove, or a skin to switch to. UpdateStyleItems and UpdateDressSkin apply
 * those queues. They resolve slot conflicts, rebuild skinned meshes and materials against the
 * character's bones, and release bundle references. Both clean unused bundle data only after the
 * new items have taken their references. Applying items also drives suit and item effects, the
 * shadow, and the choice of idle animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Tallenor Common/Dress Organization/Dress Controller")]
public class TallenorDressController : MonoBehaviour
{
	//--------
	// 类型定义
	//--------
	private enum DressPrepareStatus
	{
		/// <summary>
		/// The stages run in order: global data, then icon packs, then models for the initial and
		/// queued items, then all ready.
		/// </summary>
		Non = 0,
		GlobalDataPrepare,
		IconDataPrepare,
		ModelDataPrepare,
		AllReady
	}
	

	//--------
	// 状态数据
	//--------	
	private DressPrepareStatus mPrepareStatus = DressPrepareStatus.GlobalDataPrepare;
	/// <summary>
	/// Overall preparation progress from 0 to 1. It is recomputed as the base of the finished
	/// stages plus the weighted progress of the current stage.
	/// </summary>
	private float mPrepareTotalProgress;
	/// <summary>
	/// Progress already earned by finished stages: 0.1 after global data, 0.2 after skins, 0.6
	/// after styles, and 1 when all is ready.
	/// </summary>
	private float mReadyStepProgress;
		
	private TallenorDressAssetManager mAssetManager;
	private Transform mCharacterTrans;
	private Transform mCharacterRootBoneTrans;
	private TallenorRoleIdleAnimationPlayer mCharacterAnimPlayer;
	
	public GameObject DressLightEffectObjectPrefab;
	public GameObject CharacterShadowObjectPrefab;
    private TallenorSceneObjectShadow mCharacterShadow;
	
	private ParticleSystem mCharacterSuitEffect;
    /// <summary>
    /// Token that counts suit effect requests. A delayed stop in DressShowSuitEffect only acts if
    /// no newer request has changed this value.
    /// </summary>
    private int mCharacterSuitEffectId;
	
	/// <summary>
	/// Items dressed at random at start. UpdateStyleItems restores them into any slot that no
	/// longer holds a compatible item.
	/// </summary>
	private Dictionary<string, TallenorDressCategoryStyleItemData> mInitStyleItemDatas;
	private Dictionary<string, TallenorDressCategoryStyleItemData> mCurrStyleItemDatas;
	/// <summary>
	/// The pending add and remove queues are filled by the Prepare methods and emptied at the end
	/// of UpdateStyleItems.
	/// </summary>
	private Dictionary<string, TallenorDressCategoryStyleItemData> mWillAddedStyleItemDatas;
	private Dictionary<string, TallenorDressCategoryStyleItemData> mWillRemovedStyleItemDatas;
	private TallenorDressCategorySkinItemData mCurrSkinItemData;
	private string mWillSwitchedSkinName;
	/// <summary>
	/// Dressed items that have a material variant for the pending skin. Only these are rebuilt by
	/// UpdateDressSkin.
	/// </summary>
	private Dictionary<string, TallenorDressCategoryStyleItemData> mWillSwitchedSkinStyleItemDatas;
	
	
	//------------
	// 全局服务接口
	//------------
	private static TallenorDressController mSharedController = null;
	
	private void Awake()
	{
		// A second instance removes only this component and keeps the first one as the shared
		// controller.
		if (mSharedController != null)
		{
			Destroy(this);
			return;
		}
		
		DontDestroyOnLoad(this);
		mSharedController = this;
		
		// Set here and set again in PrepareBasicDress, so Update can poll the asset manager even
		// if preparation was never requested.
		mAssetManager = TallenorDressAssetManager.SharedManager;
	}
	
	private void Update()
	{
		// Each frame advances at most one stage. The weights are 0.1 for global data, 0.1 for
		// skins, 0.4 for styles and 0.4 for models. For example, style progress of 0.5 gives 0.2 +
		// 0.5 × 0.4 = 0.4 total.
		switch (mPrepareStatus)
		{
		case DressPrepareStatus.GlobalDataPrepare:
			// Nothing is reported until the asset manager has initialised its data, so progress
			// stays at 0 until then.
			if (!mAssetManager.AllAssetDataInited) break;
			
			float globalProgress = mAssetManager.GlobalDataProgress;
			UpdateBasicDressPrepareStepProgress(globalProgress * 0.1f);
			if (globalProgress < 1) break;
			
			Debug.Log(Time.frameCount + "- TallenorDressMainController: Global Data is Ready.");
			mReadyStepProgress = 0.1f;
			mPrepareStatus = DressPrepareStatus.IconDataPrepare;
			break;
			
		case DressPrepareStatus.IconDataPrepare:
			float skinProgress = mAssetManager.SkinPackDatasProgress;
			if (skinProgress < 1)
			{
				UpdateBasicDressPrepareStepProgress(skinProgress * 0.1f);
				break;
			}
			
			// Skins are done, so the base moves to 0.2 before style progress is added on top.
			mReadyStepProgress = 0.2f;
			float styleProgress = mAssetManager.StylePackDatasProgress;
			UpdateBasicDressPrepareStepProgress(styleProgress * 0.4f);
			if (styleProgress < 1) break;
			
			Debug.Log(Time.frameCount + "- TallenorDressMainController: Icon Pack Data is Ready.");
			// The dress dictionaries only exist from this point on. The style and skin methods
			// below need this stage to have passed.
			mCurrStyleItemDatas = new Dictionary<string, TallenorDressCategoryStyleItemData>();
			mWillAddedStyleItemDatas = new Dictionary<string, TallenorDressCategoryStyleItemData>();
			mWillRemovedStyleItemDatas = new Dictionary<string, TallenorDressCategoryStyleItemData>();
			mWillSwitchedSkinStyleItemDatas = new Dictionary<string, TallenorDressCategoryStyleItemData>();
			mInitStyleItemDatas = mAssetManager.DressRandomInitStyleItemDatas;
			mCurrSkinItemData = mAssetManager.DressRandomInitSkinItemData;
			mReadyStepProgress = 0.6f;
			mPrepareStatus = DressPrepareStatus.ModelDataPrepare;
			break;
			
		case DressPrepareStatus.ModelDataPrepare:
			// Averages load progress over the initial items and the queued items. For example,
			// three items at 1, 1 and 0.5 plus one item at 0 give 2.5 / 4 = 0.625.
			float modelProgress = AllWillAddedStyleItemsProgress;
			UpdateBasicDressPrepareStepProgress(modelProgress * 0.4f);
			if (modelProgress < 1) break;
			
			Debug.Log(Time.frameCount + "- TallenorDressMainController: Basic Model Data is Ready.");
			mReadyStepProgress = 1;
			mPrepareTotalProgress = 1;
			mPrepareStatus = DressPrepareStatus.AllReady;
			break;
		}
	}
	
	public static TallenorDressController SharedController
	{
		get { return mSharedController; }
	}
	
	
	//------------
	// 配置角色接口
	//------------

	public void SetDressCharacter(Transform pCharacterTrans, string pRootBoneName)
	{
		mCharacterTrans = pCharacterTrans;
        mCharacterRootBoneTrans = null;
		
		if (mCharacterTrans != null)
		{
			// Iterating a Transform visits only its direct children. The root bone must be an
			// immediate child without a renderer, and the first child with a matching name is
			// used.
			foreach (Transform trans in mCharacterTrans)
			{
				if (trans.renderer != null) continue;
				if (trans.name == pRootBoneName)
				{
					mCharacterRootBoneTrans = trans;
					break;
				}
			}
			
			// The idle animation player is reused if present and added otherwise, so later
			// animation calls can rely on it.
			mCharacterAnimPlayer = mCharacterTrans.GetComponent<TallenorRoleIdleAnimationPlayer>();
			if (mCharacterAnimPlayer == null)
			{
				mCharacterAnimPlayer = mCharacterTrans.gameObject.AddComponent<TallenorRoleIdleAnimationPlayer>();
			}
			
			if (CharacterShadowObjectPrefab != null)
			{
				GameObject shadowObj = Instantiate(CharacterShadowObjectPrefab) as GameObject;
				if (shadowObj != null)
				{
					shadowObj.transform.parent = mCharacterTrans.transform;
					
					mCharacterShadow = shadowObj.GetComponent<TallenorSceneObjectShadow>();
					if (mCharacterShadow == null)
					{
						mCharacterShadow = shadowObj.AddComponent<TallenorSceneObjectShadow>();
					}
					if (mCharacterShadow != null)
					{
						// The shadow stays hidden until the first UpdateStyleItems turns it on.
						mCharacterShadow.renderer.enabled = false;
                        if (mCharacterRootBoneTrans != null)
                        {
                            // The shadow follows the root bone only when one was found. Otherwise
                            // it keeps whatever target the prefab gives it.
                            mCharacterShadow.followingRootTrans = mCharacterRootBoneTrans;
                        }
					}
				}
			}
			else
			{
				Debug.LogWarning("TallenorDressMainController->MainCharacter: shadow prefab is null, will not show character shadow.");
			}
		}
	}
	
	public ParticleSystem MainCharacterSuitEffect
	{
		// Resetting the token to -1 means the next Play request gets id 0.
		set { mCharacterSuitEffect = value; mCharacterSuitEffectId = -1; }
	}
	
	
	//------------
	// 音频开关接口
	//------------
	
	public bool DressSoundEffectDisabled { get; set; }
	
	
	//------------
	// 基础服饰配置
	//------------	
	
	public void PrepareBasicDress()
	{
		// Preparation needs the character and initialised asset data. Without them the current
		// preparation state is left unchanged.
		if (mCharacterTrans == null)
		{
			Debug.LogError("TallenorDressMainController->PrepareBasicDress: main character not be set !");
			return;
		}
		
		mAssetManager = TallenorDressAssetManager.SharedManager;
		if (!mAssetManager.AllAssetDataInited)
		{
			Debug.LogError("TallenorDressMainController->PrepareBasicDress: asset data not inited !!!");
			return;
		}
		
		// 状态重置
		mPrepareStatus = DressPrepareStatus.GlobalDataPrepare;
		mPrepareTotalProgress = 0;
		mReadyStepProgress = 0;
	}
	
	private void UpdateBasicDressPrepareStepProgress(float pStepValue)
	{
		// Replaces rather than adds, so calling this repeatedly within a stage never double
		// counts.
		mPrepareTotalProgress = mReadyStepProgress + pStepValue;
	}
	
	public float BasicDressPrepareTotalProgress
	{
		get { return mPrepareTotalProgress; }
	}
	
	public bool AllBasicDressPrepareIsReady
	{
		get
		{
			return mPrepareStatus == DressPrepareStatus.AllReady;
		}
	}
	
	
	//------------
	// 服饰更换配置
	//------------
	
	public bool StyleItemIsDressed(string pName)
	{
		return mCurrStyleItemDatas.ContainsKey(pName);
	}
	
	public void PrepareAddStyleItem(string pName, TallenorDressCategoryStyleItemData pData)
	{
		// The first data queued under a name wins. Later calls with the same name are ignored
		// until the queue is cleared.
		if (!mWillAddedStyleItemDatas.ContainsKey(pName))
		{
			mWillAddedStyleItemDatas.Add(pName, pData);
		}
	}
	
	public void PrepareRemoveStyleItem(string pName, TallenorDressCategoryStyleItemData pData)
	{
		if (!mWillRemovedStyleItemDatas.ContainsKey(pName))
		{
			mWillRemovedStyleItemDatas.Add(pName, pData);
		}
	}
	
	public bool StyleItemIsSkinned(string pSkinName)
	{
		// Compares by skin name only, against the skin currently applied.
		return mCurrSkinItemData.SkinItemInfo.name == pSkinName;
	}
	
	public void PrepareSwitchSkin(string pSkinName)
	{
		// Only the name is stored here. The skin data itself is fetched later in UpdateDressSkin.
		mWillSwitchedSkinName = pSkinName;
		mWillSwitchedSkinStyleItemDatas.Clear();
		foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> pair in mCurrStyleItemDatas)
		{
			// Dressed items without a variant for the target skin are left out and keep their
			// current material.
			if (! pair.Value.ContainSkin(mWillSwitchedSkinName)) continue;
			mWillSwitchedSkinStyleItemDatas.Add(pair.Key, pair.Value);
		}
	}
	
	public void PrepareRandomStyleItems()
	{
		List<TallenorDressCategoryData> categotyDatas = mAssetManager.DressCategoryDatas;
		foreach (TallenorDressCategoryData cData in categotyDatas)
		{
			// Only style categories shown in the panel take part in the random outfit.
			if (!(cData is TallenorDressCategoryStyleData)) continue;
			if (!cData.ShouldShowInPanel) continue;
			
			Dictionary<string, Dictionary<string, TallenorDressCategoryStyleItemData>> categotyItems = ((TallenorDressCategoryStyleData)cData).categoryItems;
			foreach (KeyValuePair<string, Dictionary<string, TallenorDressCategoryStyleItemData>> categotyItemPair in categotyItems)
			{
				TallenorDressGlobalCatetoryInfo globalCategoryInfo = mAssetManager.GetDressCategoryInfo(categotyItemPair.Key);
				if (globalCategoryInfo == null) continue;
				
				if (globalCategoryInfo.isOptional)
				{
					// An optional category is left empty about half the time, since Random.value
					// is in the range 0 to 1.
					if (Random.value < 0.5f) continue;
				}
					
				Dictionary<string, TallenorDressCategoryStyleItemData> categoryItemDatasInPack = categotyItemPair.Value;
				List<string> keysInPack = new List<string>(categoryItemDatasInPack.Count);
				
				foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> categoryItemPairInPack in categoryItemDatasInPack)
				{
					// Items from locked model packs are not eligible. A category with no unlocked
					// item gets nothing.
					if (mAssetManager.DressModelPackIsLocked(categoryItemPairInPack.Value.StyleItemInfo.modelPack)) continue;
					keysInPack.Add(categoryItemPairInPack.Key);
				}
				if (keysInPack.Count == 0) continue;
				
				// Picks one unlocked item uniformly. Random.Range with int arguments excludes the
				// upper bound.
				string itemKey = keysInPack[Random.Range(0, keysInPack.Count)];
				TallenorDressCategoryStyleItemData styleItemData = categoryItemDatasInPack[itemKey];
				// A randomly chosen item counts as seen, so its new flag is cleared both in the
				// pack data and on its icon.
				mAssetManager.DressStylePackCancelNewUnlockFlag((TallenorDressStylePackInfo)styleItemData.linkedIconPackBundleData.PackInfo, styleItemData.StyleItemInfo.id);
				if (styleItemData.linkedUiIconItem != null)
				{
					styleItemData.linkedUiIconItem.IsNew = false;
				}
				PrepareAddStyleItem(itemKey, styleItemData);
			}
		}
		
		// Reconciles the pick with what is worn. Picked items already dressed are dropped from the
		// add queue, and every other dressed item is queued for removal. For example, if A and B
		// are worn and A and C are picked, only C is added and only B is removed.
		foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> pair in mCurrStyleItemDatas)
		{
			if (mWillAddedStyleItemDatas.ContainsKey(pair.Key))
			{
				mWillAddedStyleItemDatas.Remove(pair.Key);
			}
			else if (!mWillRemovedStyleItemDatas.ContainsKey(pair.Key))
			{
				mWillRemovedStyleItemDatas.Add(pair.Key, pair.Value);
			}
		}
	}
	
	public void CleanAllDressIconUiAtlases()
	{
        mAssetManager.StylePackCleanUiAtlases();
		mAssetManager.SkinPackCleanUiAtlases();
	}
	
	public bool AllWillAddedStyleItemsIsReady
	{
		get
		{
			// Uses the same average as the model stage of Update, counting the initial items as
			// well as the queued ones.
			return AllWillAddedStyleItemsProgress >= 1;
		}
	}
	
	private float AllWillAddedStyleItemsProgress
	{
		get
		{
			float totalReady = 0;
			string skinName = mCurrSkinItemData.SkinItemInfo.name;
			
			foreach (TallenorDressCategoryStyleItemData initData in mInitStyleItemDatas.Values)
			{
				totalReady += mAssetManager.StyleItemProgress(initData, skinName);
			}
			
			foreach (TallenorDressCategoryStyleItemData willAddData in mWillAddedStyleItemDatas.Values)
			{
				totalReady += mAssetManager.StyleItemProgress(willAddData, skinName);
			}
			
			return (totalReady / (mInitStyleItemDatas.Count + mWillAddedStyleItemDatas.Count));
		}
	}
	
	public bool AllWillSwitchSkinItemsIsReady
	{
		get
		{
			// True when nothing is queued for the switch, because the loop then never runs.
			bool ready = true;
			foreach (TallenorDressCategoryStyleItemData styleItemData in mWillSwitchedSkinStyleItemDatas.Values)
			{
				ready &= mAssetManager.StyleItemIsReady(styleItemData, mWillSwitchedSkinName); 
			}
			if (!ready) return false;
			return true;
		}
	}
	
	public void UpdateStyleItems()
	{
		// Compares every ordered pair of queued items. Compatibility is symmetric, so both items
		// of a clashing pair are dropped. Keys are collected first and removed afterwards because
		// a dictionary cannot change while it is being enumerated.
		if (mWillAddedStyleItemDatas.Count > 1)
		{
			List<string> removedAddingKeys = new List<string>(mWillAddedStyleItemDatas.Count);
			
			foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> firstPair in mWillAddedStyleItemDatas)
			{
				foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> secondPair in mWillAddedStyleItemDatas)
				{
					if (firstPair.Key == secondPair.Key) continue;
					if (!StyleItemIsCompatible(firstPair.Value, secondPair.Value))
					{
						removedAddingKeys.Add(secondPair.Key);
					}
				}
			}
			
			if (removedAddingKeys.Count > 0)
			{
				foreach (string key in removedAddingKeys)
				{
					mWillAddedStyleItemDatas.Remove(key);
				}
			}
		}
		
		// Any dressed item that clashes with an item still queued for adding is queued for
		// removal.
		foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> willAddPair in mWillAddedStyleItemDatas)
		{
			foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> currPair in mCurrStyleItemDatas)
			{
				if (!StyleItemIsCompatible(willAddPair.Value, currPair.Value))
				{
					if (!mWillRemovedStyleItemDatas.ContainsKey(currPair.Key))
					{
						mWillRemovedStyleItemDatas.Add(currPair.Key, currPair.Value);
					}
				}
			}
		}
		
		// Refills gaps with initial items. An initial item is considered only if it is not being
		// added and is not staying dressed. It must fit every queued item and every dressed item
		// that stays.
		foreach(KeyValuePair<string, TallenorDressCategoryStyleItemData> initPair in mInitStyleItemDatas)
		{
			if (mWillAddedStyleItemDatas.ContainsKey(initPair.Key)) continue;
			if (mCurrStyleItemDatas.ContainsKey(initPair.Key)
				&& (!mWillRemovedStyleItemDatas.ContainsKey(initPair.Key))) continue;
			
			bool isCompetiabel = true;
			// Items restored earlier in this loop are already in the add queue. Because of that,
			// two clashing initial items are never both restored.
			foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> willAddPair in mWillAddedStyleItemDatas)
			{
				if (!StyleItemIsCompatible(initPair.Value, willAddPair.Value))
				{
					isCompetiabel = false;
					break;
				}
			}
			if (!isCompetiabel) continue;
			
			foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> currPair in mCurrStyleItemDatas)
			{
				if (mWillRemovedStyleItemDatas.ContainsKey(currPair.Key)) continue;
				if (!StyleItemIsCompatible(initPair.Value, currPair.Value))
				{
					isCompetiabel = false;
					break;
				}
			}
			if (!isCompetiabel) continue;
			
			// If the item is still worn but queued for removal, cancelling the removal keeps its
			// existing model instead of rebuilding it.
			if (mWillRemovedStyleItemDatas.ContainsKey(initPair.Key))
			{
				mWillRemovedStyleItemDatas.Remove(initPair.Key);
				
				if (initPair.Value.linkedUiIconItem != null)
				{
					initPair.Value.linkedUiIconItem.Selected = true;
				}
			}
			else
			{
				mWillAddedStyleItemDatas.Add(initPair.Key, initPair.Value);
			}
		}
		
		string skinName = mCurrSkinItemData.SkinItemInfo.name;
		List<TallenorDressModelPackBundleRefData> bundleDataListToClean = new List<TallenorDressModelPackBundleRefData>();
		// Each key queued for removal must currently be dressed, because the indexer below throws
		// for a missing key.
		foreach (string willRemoveKey in mWillRemovedStyleItemDatas.Keys)
		{
			TallenorDressCategoryStyleItemData currStyleItemData = mCurrStyleItemDatas[willRemoveKey];
			if (currStyleItemData.linkedModelRenderer != null)
			{
				// Detaching first removes the model from the character at once. Destroy itself
				// only takes effect at the end of the frame.
				currStyleItemData.linkedModelRenderer.transform.parent = null;
				Destroy(currStyleItemData.linkedModelRenderer.gameObject);
				currStyleItemData.linkedModelRenderer = null;
				currStyleItemData.LinkedSuitsDressed(false);
				Debug.Log("remove dress item:" + currStyleItemData.linkedAssetItemInfo.name);
			}
			
			// Releases the model, material and texture references this item took in its bundle.
			// Textures are named for the current skin, the same skin they were loaded for.
			TallenorDressModelPackBundleRefData bundleData = currStyleItemData.linkedModelPackBundleData;
			// 清理 本部分模型
			bundleData.UnuseModel(currStyleItemData.linkedAssetItemInfo.name);
			// 清理 本部分使用的材质
			bundleData.UnuseMaterial(currStyleItemData.linkedModelItemInfo.materialInfo.shaderName);
			// 清理 本部分材质使用的纹理						
			List<string> texNames = mAssetManager.StyleItemMaterialTextureNames(currStyleItemData.linkedModelItemInfo.materialInfo, skinName);				
			foreach (string texName in texNames)
			{
				bundleData.UnuseTexture(texName);
			}
			// The bundle is only queued here. Freeing is deferred until the adds below have taken
			// their references, so assets shared with a new item are not freed and then loaded
			// again.
			bundleDataListToClean.Add(bundleData);
			
			if (currStyleItemData.linkedUiIconItem != null)
			{
				currStyleItemData.linkedUiIconItem.Selected = false;
			}
			
			// 清理 该部分使用的皮肤
			mCurrSkinItemData.UnuseByStyleItem(willRemoveKey);
			
			mCurrStyleItemDatas.Remove(willRemoveKey);
		}
		
		foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> willAddPair in mWillAddedStyleItemDatas)
		{
			TallenorDressCategoryStyleItemData willAddData = willAddPair.Value;
			
			// 开始新的 bundle 数据记录
			TallenorDressModelPackBundleRefData bundleData = willAddData.linkedModelPackBundleData;
			TallenorDressMaterialInfo materialInfo = willAddData.linkedModelItemInfo.materialInfo;
			// 开始 本部分使用材质 的话
			Material newMaterial = StyleItemGenerateMaterial(materialInfo, skinName, bundleData);
			// 开始 本部分使用模型 的话
			TallenorDressModelHolder modelHolder = bundleData.UseModel(willAddData.linkedAssetItemInfo.name);
			
			Debug.Log(willAddData.linkedAssetItemInfo + ":" + modelHolder);
			GameObject newModelObj = Instantiate(modelHolder.model) as GameObject;
			newModelObj.name = willAddData.linkedAssetItemInfo.name;
			SkinnedMeshRenderer newModelRenderer = newModelObj.GetComponent<SkinnedMeshRenderer>();
			
			List<Transform> bones = new List<Transform>();
			// The new mesh is rebound to the character's own skeleton. Each bone name in the model
			// holder is looked up in every transform under the character, and the first match
			// wins.
			Transform[] mainCharacterBoneTrans = mCharacterTrans.GetComponentsInChildren<Transform>();
			foreach (string boneName in modelHolder.boneNames)
			{				
				foreach (Transform trans in mainCharacterBoneTrans)
				{					
					if (trans.name == boneName)
					{					
						bones.Add(trans);
						break;
					}
				}
			}
			newModelRenderer.bones = bones.ToArray();
			newModelRenderer.material = newMaterial;
			newModelRenderer.updateWhenOffscreen = true;
			newModelObj.transform.parent = mCharacterTrans.transform;
			// Local position, rotation and scale are copied from the prefab after parenting, so
			// the placement is relative to the character.
			newModelObj.transform.localPosition = modelHolder.model.transform.localPosition;
			newModelObj.transform.localRotation = modelHolder.model.transform.localRotation;
			newModelObj.transform.localScale = modelHolder.model.transform.localScale;
			
			willAddData.linkedModelRenderer = newModelRenderer;
			willAddData.LinkedSuitsDressed(true);
					
			if (willAddData.linkedUiIconItem != null)
			{
				willAddData.linkedUiIconItem.Selected = true;
			}
						
			mCurrStyleItemDatas.Add(willAddPair.Key, willAddData);
						
			mCurrSkinItemData.UseByStyleItem(willAddPair.Key, willAddData);
										
			Debug.Log("add dress item: [" + willAddPair.Key + "] " + willAddData.linkedModelItemInfo.name);
			
			// All dressed items get their offsets again after each add, because the new item may
			// be the link target that another item's offset depends on.
			foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> currStylePair in mCurrStyleItemDatas)
			{
				DressUpdateItemPositionOffset(currStylePair.Value);
			}
		}
		
		if (mCharacterShadow != null && mCharacterShadow.renderer != null)
		{
			mCharacterShadow.renderer.enabled = true;
		}
		
		TallenorDressSuitData fullSuitData = null;
        // Looks for a suit whose items are all dressed. The inner break stops only at the first
        // complete suit of each item, so any complete suit found sets the flag.
        foreach (TallenorDressCategoryStyleItemData itemData in mCurrStyleItemDatas.Values)
		{
			if (itemData.linkedSuitDatas == null) continue;
			
			foreach (TallenorDressSuitData suitData in itemData.linkedSuitDatas)
			{
				if (suitData.AllItemIsDressed)
				{
					fullSuitData = suitData;
					break;
				}
			}
		}

		// Starts the suit effect when a suit is complete and stops it otherwise.
		StartCoroutine(DressShowSuitEffect(fullSuitData != null, 10.0f));

		// Only the first item effect plays a sound, and only when no suit is complete, so at most
		// one dressed sound plays per update.
		bool showEffectSound = fullSuitData == null;
		foreach (TallenorDressCategoryStyleItemData willAddData in mWillAddedStyleItemDatas.Values)
		{
			bool isLooped;
			if (mAssetManager.ShouldShowDressedEffect(willAddData.StyleItemInfo.category, out isLooped))
			{
				// Looped item effects emit at 4 times the normal ratio. One-shot effects emit at 1
				// times.
				DressShowDressedEffect(willAddData, isLooped ? 4 : 1, isLooped, showEffectSound);
				showEffectSound = false;
			}
		}
		
		mWillAddedStyleItemDatas.Clear();
		mWillRemovedStyleItemDatas.Clear();
		
		// Frees bundle data whose reference counts dropped to zero, now that every add has claimed
		// what it needs.
		foreach (TallenorDressModelPackBundleRefData bundleData in bundleDataListToClean)
		{
			bundleData.CleanAllUnusedDatas();
		}

		UpdateCharacterIdleAnimations();
	}
	
	private void DressUpdateItemPositionOffset(TallenorDressCategoryStyleItemData pItemData)
	{
		if (pItemData == null) return;
	
		// Uses the offset for the first name in the link list, in array order, that matches a
		// dressed asset. If none matches, the material keeps its current offset.
		if (pItemData.linkedAssetItemInfo.OffsetLinkAsset != null)
		{
			for (int i = 0; i < pItemData.linkedAssetItemInfo.OffsetLinkAsset.Length; i++)
			{
				string linkAssetName = pItemData.linkedAssetItemInfo.OffsetLinkAsset[i];
				bool Linked = false;
				foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> keyValPair in mCurrStyleItemDatas)
				{
					if (linkAssetName == keyValPair.Value.linkedAssetItemInfo.name)
					{										
						pItemData.linkedModelRenderer.material.SetVector("_PosOffset", pItemData.linkedAssetItemInfo.Offsets[i]);
						Linked = true;
						break;
					}
				}
				
				if(Linked)
					break;
			}
		}
	}
	
	public void UpdateDressSkin()
	{
		List<TallenorDressModelPackBundleRefData> bundleDataListToClean = new List<TallenorDressModelPackBundleRefData>();
		
		// Holds the name of the skin still applied, which is the skin whose textures are released
		// below.
		string willChangeSkinName = mCurrSkinItemData.SkinItemInfo.name;
		foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> pair in mWillSwitchedSkinStyleItemDatas)
		{
			TallenorDressCategoryStyleItemData itemData = pair.Value;
			if (itemData.linkedModelRenderer == null) continue;
			
			TallenorDressModelPackBundleRefData bundleData = itemData.linkedModelPackBundleData;
			TallenorDressMaterialInfo materialInfo = itemData.linkedModelItemInfo.materialInfo;
			
			// The old shader reference is released before StyleItemGenerateMaterial takes a new
			// one on the same bundle. The new skin's textures are also claimed before the old ones
			// are released, so a texture used by both skins keeps a count above zero.
			bundleData.UnuseMaterial(materialInfo.shaderName);
			// The material made for the old skin goes with it.
			Destroy(itemData.linkedModelRenderer.material);
			itemData.linkedModelRenderer.material = StyleItemGenerateMaterial(materialInfo, mWillSwitchedSkinName, bundleData);
			List<string> usedTexNames = mAssetManager.StyleItemMaterialTextureNames(itemData.linkedModelItemInfo.materialInfo, willChangeSkinName);				
			foreach (string texName in usedTexNames)
			{
				bundleData.UnuseTexture(texName);
			}
			bundleDataListToClean.Add(bundleData);
			
			Debug.Log("switch dress item skin: " + itemData.linkedAssetItemInfo.name + " --> " + mWillSwitchedSkinName);
		}
		
		if (mCurrSkinItemData.linkedUiIconItem != null)
		{
			mCurrSkinItemData.linkedUiIconItem.Selected = false;
		}
		// The skin data is swapped only after the materials, because the loop above still needs
		// the old skin's name.
		mCurrSkinItemData = mAssetManager.GetDressCategorySkinItemData(mWillSwitchedSkinName);
		mWillSwitchedSkinName = null;
		if (mCurrSkinItemData.linkedUiIconItem != null)
		{
			mCurrSkinItemData.linkedUiIconItem.Selected = true;
		}
		
		foreach (TallenorDressModelPackBundleRefData bundleData in bundleDataListToClean)
		{
			bundleData.CleanAllUnusedDatas();
		}
	}
	
	private bool StyleItemIsCompatible(TallenorDressCategoryStyleItemData pItemData, TallenorDressCategoryStyleItemData pOtherItemData)
	{
        TallenorDressModelAssetInfo itemInfo = pItemData.linkedAssetItemInfo;
        TallenorDressModelAssetInfo otherInfo = pOtherItemData.linkedAssetItemInfo;
		
		// Two items clash only if they share a slot and their layer masks overlap in that slot.
		// For example, slot masks 0b0110 and 0b0100 share bit 2. Layer masks 0b01 and 0b10 in slot
		// 2 give 0, so the items are compatible.
		int sharedSlotMaskCode = itemInfo.slotMaskCode & otherInfo.slotMaskCode;
        if (sharedSlotMaskCode == 0)
        {
            return true;
        }
		
		// Walks all 32 bits of the shared slot mask. Each layer mask array must have an entry for
		// every set slot bit.
		for (int i = 0, offset = 1; i < 32; i++, offset <<= 1)
		{
			if ((sharedSlotMaskCode & offset) == 0) continue;
			if ((itemInfo.slotLayerMaskCodes[i] & otherInfo.slotLayerMaskCodes[i]) != 0)
			{
				return false;
			}
		}
		
		return true;
	}
	
	private Material StyleItemGenerateMaterial(TallenorDressMaterialInfo pMaterialInfo, string pSkinName, TallenorDressModelPackBundleRefData pBundleData)
	{
		// Each item gets its own Material copied from the bundle's shared one, so property changes
		// stay on this item.
		Material material = new Material(pBundleData.UseMaterial(pMaterialInfo.shaderName));
		
		if (pMaterialInfo.commonPropertyInfo != null)
		{
			StyleItemSetMaterialPropertyInfo(material, pMaterialInfo.commonPropertyInfo, pBundleData);
		}
		
		// Skin properties are applied after the common ones, so a property set in both takes the
		// skin value. Only the first entry whose name matches the skin is used, through the
		// parallel skinPropertyInfos array.
		if (pMaterialInfo.skinNames != null)
		{
			for (int i = 0; i < pMaterialInfo.skinNames.Length; i++)
			{
				if (pMaterialInfo.skinNames[i] == pSkinName)
				{
					StyleItemSetMaterialPropertyInfo(material, pMaterialInfo.skinPropertyInfos[i], pBundleData);
					break;
				}
			}
		}
		
		return material;
	}
	
	private void StyleItemSetMaterialPropertyInfo(Material pMaterial, TallenorDressMaterialPropertyInfo pPropertyInfo, TallenorDressModelPackBundleRefData pBundleData)
	{
		if (pPropertyInfo.texturePropertys != null)
		{
			for (int i = 0; i < pPropertyInfo.texturePropertys.Length; i++)
			{
				// Each texture is claimed through the bundle, which is what the matching release
				// calls in the remove and skin paths balance. Names, textures and aniso levels are
				// parallel arrays.
				Texture texture = pBundleData.UseTexture(pPropertyInfo.textures[i]);
				texture.anisoLevel = pPropertyInfo.textureAnisoLevels[i];
				pMaterial.SetTexture(pPropertyInfo.texturePropertys[i], texture);
			}
		}
		if (pPropertyInfo.colorePropertys != null)
		{
			for (int i = 0; i < pPropertyInfo.colorePropertys.Length; i++)
			{
				pMaterial.SetColor(pPropertyInfo.colorePropertys[i], pPropertyInfo.coloreValues[i]);
			}
		}
		if (pPropertyInfo.floatPropertys != null)
		{
			for (int i = 0; i < pPropertyInfo.floatPropertys.Length; i++)
			{
				pMaterial.SetFloat(pPropertyInfo.floatPropertys[i], pPropertyInfo.floatValues[i]);
			}
		}
	}

	
	//---------------------
	// 加载时试衣通用接口
	//---------------------
	
	public string[] DressPriorityBackgroundNames
	{
		get
		{
			// Sums category weights per style pack over the dressed items. For example, a hat of
			// weight 3 and shoes of weight 2 from pack A give 5, against 4 for a top from pack B,
			// so A's backgrounds are returned.
			Dictionary<TallenorDressStylePackInfo, int> packWeights = new Dictionary<TallenorDressStylePackInfo, int>();
			
			foreach (TallenorDressCategoryStyleItemData itemData in mCurrStyleItemDatas.Values)
			{
                TallenorDressStylePackInfo styleInfo = (TallenorDressStylePackInfo)itemData.linkedIconPackBundleData.PackInfo;
                TallenorDressStyleItemInfo itemInfo = itemData.StyleItemInfo;
                TallenorDressGlobalCatetoryInfo categoryInfo = mAssetManager.GetDressCategoryInfo(itemInfo.category);
				if (categoryInfo != null)
				{
					if (!packWeights.ContainsKey(styleInfo))
					{
						packWeights.Add(styleInfo, categoryInfo.weight);
					}
					else
					{
						packWeights[styleInfo] += categoryInfo.weight;
					}
				}
                else
                {
                    Debug.LogWarning("MainController->DressPriorityBackgroundNames: can NOT found weight for style pack [" + itemInfo.category + "].");
                }
			}
			
            TallenorDressStylePackInfo prioStyleInfo = null;
			// Starting at -1 lets a pack with total weight 0 still be chosen. With the strict
			// comparison, the first pack in enumeration order wins a tie.
			int weightMax = -1;
			foreach (KeyValuePair<TallenorDressStylePackInfo, int> packWeight in packWeights)
			{
				if (packWeight.Value > weightMax)
				{
					prioStyleInfo = packWeight.Key;
					weightMax = packWeight.Value;
				}
			}
			
			// Null when nothing is dressed or no dressed item's category is known.
			if (prioStyleInfo == null) return null;			
			return prioStyleInfo.prioBgs;
		}
	}
	

	//---------------------
	// 试衣动效
	//---------------------
	
	private void DressShowDressedEffect(TallenorDressCategoryStyleItemData pItemData, float pFactor = 1.0f, bool pIsLooped = false, bool pSoundEnabled = true)
    {
		if (DressLightEffectObjectPrefab == null) 
		{
			Debug.LogWarning("TallenorDressMainController->DressShowDressedEffect: dress light effect prefab is null, will not show any effect.");
			return;
		}
		if (pItemData.linkedModelRenderer == null) return;
		
		// Existing effects under the item are destroyed first, so repeated calls replace the
		// effect rather than stack it.
		TallenorSkinnedMeshParticleEffect[] meshEffects = pItemData.linkedModelRenderer.GetComponentsInChildren<TallenorSkinnedMeshParticleEffect>(); 
		if(meshEffects != null)
		{			
			foreach(TallenorSkinnedMeshParticleEffect meshEffect in meshEffects)
			{
				Destroy(meshEffect.gameObject);
			}
		}
			
        GameObject effectObj = Instantiate(DressLightEffectObjectPrefab) as GameObject;
        if (effectObj != null)
        {
            effectObj.transform.parent = pItemData.linkedModelRenderer.transform;
            effectObj.transform.localPosition = Vector3.zero;
            effectObj.transform.localRotation = Quaternion.identity;
            effectObj.transform.localScale = Vector3.one;
                        
            TallenorSkinnedMeshParticleEffect meshEffect = effectObj.GetComponent<TallenorSkinnedMeshParticleEffect>();
			// The prefab must carry the particle effect component. The factor scales both emit
			// ratio bounds, so 4 quadruples the range.
			meshEffect.isLooped = pIsLooped;
            meshEffect.emitCountRatioMin *= pFactor;
            meshEffect.emitCountRatioMax *= pFactor;
            if (pSoundEnabled && !DressSoundEffectDisabled && meshEffect.audio != null)
            {
                meshEffect.audio.Play();
            }
        }
    }
	
	private IEnumerator DressShowSuitEffect(bool pIsShowed, float pDuration = 10.0f)
	{
		if (mCharacterSuitEffect == null)
		{
			Debug.LogWarning("TallenorDressMainController->DressShowSuitEffect: main character suit effect object not be set, will not show any effect.");
			yield break;
		}
		
		if (!pIsShowed)
		{
			mCharacterSuitEffect.Stop();
            // Bumping the token also stops any pending delayed stop from acting on a later play.
            ++mCharacterSuitEffectId;
            if (mCharacterSuitEffect.audio != null)
            {
                mCharacterSuitEffect.audio.Stop();
            }
		}
		else
		{
            if (GameMainController.SharedController.MusicIsOn && !DressSoundEffectDisabled && mCharacterSuitEffect.audio != null)
            {
                mCharacterSuitEffect.audio.Play();
            }
            // For example, a play at t=0 takes id 0 and another at t=4 takes id 1. At t=10 the
            // first coroutine sees 1 rather than 0 and leaves the effect running.
            int effectId = ++mCharacterSuitEffectId;
    		mCharacterSuitEffect.Play();			
			yield return new WaitForSeconds(pDuration);
            if (mCharacterSuitEffectId == effectId)
            {
    		    mCharacterSuitEffect.Stop();
                mCharacterSuitEffectId = -1;
            }
        }
	}
	
	public void DressShowPhotoSuitEffect()
	{
		// Photo mode shows the suit effect for 5 seconds, whether or not a suit is complete.
		StartCoroutine(DressShowSuitEffect(true, 5f));
	}
	
	public void DressShowPhotoDressedEffect()
	{	
		foreach(TallenorDressCategoryStyleItemData itemData in mCurrStyleItemDatas.Values)
		{
			if (mAssetManager.ShouldShowPhotoDressedEffect(itemData.StyleItemInfo.category))
			{
				// Every dressed item whose category allows it gets a one-shot effect at 4 times
				// the normal ratio, and sound may play for each one.
				DressShowDressedEffect(itemData, 4f, false, true);
			}
		}
	}
	
	
	//----------------------
	// 更换服装时，动作选择
	//----------------------
	
	private void UpdateCharacterIdleAnimations()
	{
		List<string> animNames = null;
		// Takes the intersection of the special idle animation names over dressed items. Items
		// with none impose no limit. For example, ["a","b"] and ["b","c"] leave ["b"].
		foreach (TallenorDressCategoryStyleItemData itemData in mCurrStyleItemDatas.Values)
		{
			string[] specIdleAnims = GetStyleItemSpecialAnimationNames(itemData);
			
			if (specIdleAnims == null) continue;
			if (animNames == null)
			{
				animNames = new List<string>(specIdleAnims);
				continue;
			}
			
			// 添加循环中的新动作（集合求交）
			List<string> removedAnimNames = new List<string>();
			foreach (string animName in animNames)
			{
				bool animNameIsFoud = false;
				foreach (string newAnimName in specIdleAnims)
				{
					if (newAnimName == animName)
					{
						animNameIsFoud = true;
						break;
					}
				}
				
				if (!animNameIsFoud)
				{
					removedAnimNames.Add(animName);
				}
			}
			foreach (string removedAnimName in removedAnimNames)
			{
				Debug.LogWarning("remove " + removedAnimName);
				animNames.Remove(removedAnimName);
			}
			
			// An empty intersection cannot grow again, so the scan stops.
			if (animNames.Count <= 0) break;
		}
		
		List<TallenorRoleIdleAnimData> specAnimDatas = null;
		// Null means no item asks for special animations, so every available idle animation is
		// allowed. An empty list leaves specAnimDatas null.
		if (animNames == null)
		{
			specAnimDatas = mAssetManager.RoleAvailableIdleAnimDatas;
		}
		else if (animNames.Count > 0)
		{
			specAnimDatas = new List<TallenorRoleIdleAnimData>();
			
			List<TallenorRoleIdleAnimData> availabelAnimDatas = mAssetManager.RoleAvailableIdleAnimDatas;
			// Adds every available animation data whose name matches, in the order of the
			// remaining names.
			foreach (string animName in animNames)
			{
				foreach (TallenorRoleIdleAnimData animData in availabelAnimDatas)
				{
					if (animData.AnimName == animName)
					{
						specAnimDatas.Add(animData);
					}
				}
			}
		}
					
		mCharacterAnimPlayer.UpdateAnimationDatas(mAssetManager.RoleBasicIdleAnimData, specAnimDatas, 0.5f);
	}
	
	private string[] GetStyleItemSpecialAnimationNames(TallenorDressCategoryStyleItemData pItemData)
	{
		TallenorDressStyleItemInfo itemInfo = pItemData.StyleItemInfo;
		// The item's own list takes precedence over its category's list. An empty array counts the
		// same as none.
		if (itemInfo.specAnims != null && itemInfo.specAnims.Length > 0)
		{
			return itemInfo.specAnims;
		}
		TallenorDressGlobalCatetoryInfo globalCateInfo = mAssetManager.GetDressCategoryInfo(itemInfo.category);
		if (globalCateInfo != null && globalCateInfo.specAnims != null && globalCateInfo.specAnims.Length > 0)
		{
			return globalCateInfo.specAnims;
		}
		return null;
	}
	
    public void SwitchCharacterIdleAnimation()
    {
        // This needs SetDressCharacter to have run, because the player is not checked for null
        // here.
        mCharacterAnimPlayer.SwitchAnimation(true);
    }

    public void StopCharacterIdleAnimation(bool pIsStoped)
    {
		// This also needs an Animation component on the character, which is stopped or played
		// together with the idle player.
		if (mCharacterAnimPlayer == null) return;
		
        mCharacterAnimPlayer.enabled = !pIsStoped;
        if (pIsStoped)
        {
            mCharacterAnimPlayer.StopAnimation();
            mCharacterTrans.animation.Stop();
        }
        else
        {
            mCharacterTrans.animation.Play();
			mCharacterAnimPlayer.SwitchAnimation(true);
        }
    }
}
