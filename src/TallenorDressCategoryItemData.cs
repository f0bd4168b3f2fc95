/*
 * Runtime wrappers pair an item's serialized info with its bundle data and its UI widget. Style
 * items also hold their model item, asset info, renderer and the suits they belong to. Skin items
 * record which style items use them, keyed by style item name. A skin is linked to a style item
 * only if that style's material lists the skin's name. Dressing a style item pushes its dressed
 * state to each suit it is linked to.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class TallenorDressCategoryIconItemData
{
	public TallenorDressIconItemInfo itemInfo;
	public TallenorDressIconPackBundleRefData linkedIconPackBundleData;
	public ITallenorUIDressIconWidget linkedUiIconItem;
	protected TallenorDressCategoryIconItemData(){}
	public override string ToString()
	{
		// itemInfo must be set before this is called, because its ToString is called directly.
		return "[DressCategoryIconItemData]: itemInfo: " + itemInfo.ToString();
	}
}

public class TallenorDressCategoryStyleItemData : TallenorDressCategoryIconItemData
{
	public TallenorDressModelPackBundleRefData linkedModelPackBundleData;
	public TallenorDressModelItemInfo linkedModelItemInfo;
	public TallenorDressModelAssetInfo linkedAssetItemInfo;
	public HashSet<TallenorDressSuitData> linkedSuitDatas;
	public SkinnedMeshRenderer linkedModelRenderer;
	public TallenorDressCategoryStyleItemData(){}
	
	public TallenorDressStyleItemInfo StyleItemInfo{
		get{
			// This is a direct cast, so it throws InvalidCastException when itemInfo holds another
			// subtype, such as skin item info.
			return (TallenorDressStyleItemInfo)itemInfo;
		}
	}
	
	public bool ContainSkin(string pSkinName)
	{
		if(linkedModelItemInfo == null)
			return false;
		
		// materialInfo is read without a null check, so a linked model item must carry material
		// info.
		TallenorDressMaterialInfo materialInfo = linkedModelItemInfo.materialInfo;
		if(materialInfo.skinNames == null)
			return false;
		
		// Matching is an exact, case-sensitive string comparison against each listed skin name.
		for(int i=0; i<materialInfo.skinNames.Length; i++)
			if(materialInfo.skinNames[i] == pSkinName)
			return true;
		
		return false;
	}
	
	public void LinkedSuitsDressed(bool pIsDressed)
	{
		if(linkedSuitDatas == null) return;
		foreach(TallenorDressSuitData sd in linkedSuitDatas)
			sd.ItemDressed(this, pIsDressed);
	}
}

public class TallenorDressCategorySkinItemData : TallenorDressCategoryIconItemData
{
	public Dictionary<string, TallenorDressCategoryStyleItemData> usedByStyleItems = new Dictionary<string, TallenorDressCategoryStyleItemData>();
	public TallenorDressCategorySkinItemData(){}
	
	public TallenorDressSkinItemInfo SkinItemInfo{
		get{
			return (TallenorDressSkinItemInfo)itemInfo;
		}
	}
	
	public bool IsUsedByStyleItem(string pStyleItemName)
	{
		return usedByStyleItems.ContainsKey(pStyleItemName);
	}
	
	public void UseByStyleItem(string pStyleItemName, TallenorDressCategoryStyleItemData pStyleItemData)
	{
		if(usedByStyleItems.ContainsKey(pStyleItemName)) return;
		// A name that is already registered returns early, so the first style data stored under a
		// name is kept. Otherwise the style is recorded only when its material lists this skin's
		// name.
		if(pStyleItemData.ContainSkin(SkinItemInfo.name))
			usedByStyleItems.Add(pStyleItemName, pStyleItemData);
	}
	
	public void UnuseByStyleItem(string pStyleItemName)
	{
		if(usedByStyleItems.ContainsKey(pStyleItemName))
			usedByStyleItems.Remove(pStyleItemName);
	}
}
