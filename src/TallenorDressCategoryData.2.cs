using UnityEngine;
using System.Collections.Generic;

public abstract class TallenorDressCategoryData
{
	public TallenorUIWidgetData linkedUiCategoryData;
	protected TallenorDressCategoryData(TallenorUIWidgetData pUiItemData){ linkedUiCategoryData = pUiItemData; }
}

public class TallenorDressCategorySkinData : TallenorDressCategoryData
{
	public Dictionary<string, TallenorDressCategorySkinItemData> skinItems;
	public TallenorDressCategorySkinData(TallenorUIWidgetData pUiItemData):base(pUiItemData){ 
		skinItems = new Dictionary<string, TallenorDressCategorySkinItemData>();
	}
	/// <summary>
	/// Each entry is prefixed with "&lt;" and the entries are concatenated without separators.
	/// </summary>
	public override string ToString()
	{
		string str = base.ToString();
		foreach (KeyValuePair<string, TallenorDressCategorySkinItemData> kvp in skinItems)
		{ 
			str += "<" + kvp.Key + " - " + kvp.Value;
		}
		return str;
	}
	/// <summary>
	/// Adding is idempotent by skin name: a second call with the same name returns the existing
	/// entry and ignores the new info and bundle.
	/// </summary>
	public TallenorDressCategorySkinItemData AddItemData(TallenorDressSkinItemInfo pSkinItemInfo, TallenorDressIconPackBundleRefData pSkinPackBundleData)
	{
		if(skinItems.ContainsKey(pSkinItemInfo.name))
		{
			return skinItems[pSkinItemInfo.name];
		}
		TallenorDressCategorySkinItemData skinData = new TallenorDressCategorySkinItemData();
		skinData.itemInfo = pSkinItemInfo;
		skinData.linkedIconPackBundleData = pSkinPackBundleData;
		skinItems.Add(pSkinItemInfo.name, skinData);
		return skinData;
	}

	/// <summary>
	/// Returns null rather than throwing when the name is unknown.
	/// </summary>
	public TallenorDressCategorySkinItemData GetItemData(string pItemName)
	{
		if(skinItems.ContainsKey(pItemName))
		{
			return skinItems[pItemName];
		}
		return null;
	}
}
