/*
 * Category containers that the asset manager fills while it builds the style and skin packs. A
 * shared base class holds the UI widget data. One subclass groups style items under a fixed set of
 * category names, and the other holds skin items by name. Both AddItemData methods return the
 * existing entry when a name repeats, so repeated builds reuse the same item objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class TallenorDressCategoryData
{
    public TallenorUIWidgetData uiItemData;

    protected TallenorDressCategoryData(TallenorUIWidgetData pUiItemData)
    {
        this.uiItemData = pUiItemData;
    }

    /// <summary>
    /// True only when widget data is present and reports HasContent.
    /// </summary>
    public bool ShouldShowInPanel
    {
        get
        {
            return (uiItemData != null && uiItemData.HasContent);
        }
    }

    public override string ToString()
    {
        // uiItemData may be null, as ShouldShowInPanel allows.
        return "[" + this.GetType() + "]: ui item data: {" + uiItemData + "}\n";
    }
}

public class TallenorDressCategoryStyleData : TallenorDressCategoryData
{
    /// <summary>
    /// Maps category name to item name to item data. The set of category names is fixed when the
    /// object is constructed.
    /// </summary>
    public Dictionary<string, Dictionary<string, TallenorDressCategoryStyleItemData>> categoryItems;

    /// <summary>
    /// A category name repeated in the categories array makes Dictionary.Add throw
    /// ArgumentException.
    /// </summary>
    public TallenorDressCategoryStyleData(TallenorUIWidgetData button, string[] categories) : base(button)
    {
        categoryItems = new Dictionary<string, Dictionary<string, TallenorDressCategoryStyleItemData>>(categories.Length);
        foreach (string category in categories)
        {
            categoryItems.Add(category, new Dictionary<string, TallenorDressCategoryStyleItemData>());
        }
    }

    public override string ToString()
    {
        string retStr = base.ToString();
        foreach (KeyValuePair<string, Dictionary<string, TallenorDressCategoryStyleItemData>> cateItemsKV in categoryItems)
        {
            if (cateItemsKV.Value.Count <= 0)
            {
                continue;
            }

            retStr += cateItemsKV.Key + ": ----------\n";
            foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> items in cateItemsKV.Value)
            {
                retStr += "<" + items.Key + " - " + items.Value;
            }
        }
        return retStr;
    }

    /// <summary>
    /// Returns null when the item's category is not one of this object's categories; the manager
    /// uses that null to move on to the next style category. When the name is already present, the
    /// existing data is returned and its pack link is left unchanged.
    /// </summary>
    public TallenorDressCategoryStyleItemData AddItemData(TallenorDressStyleItemInfo pStyletItemInfo, TallenorDressIconPackBundleRefData pStylePackBundleData, string pItemName)
    {
        if (!categoryItems.ContainsKey(pStyletItemInfo.category))
        {
            // can NOT found this item style category
            return null;
        }

        Dictionary<string, TallenorDressCategoryStyleItemData> cateItems = categoryItems[pStyletItemInfo.category];
        if (cateItems.ContainsKey(pItemName))
        {
            return cateItems[pItemName];
        }

        TallenorDressCategoryStyleItemData itemData = new TallenorDressCategoryStyleItemData();
        itemData.itemInfo = pStyletItemInfo;
        itemData.linkedIconPackBundleData = pStylePackBundleData;
        categoryItems[pStyletItemInfo.category].Add(pItemName, itemData);
        return itemData;
    }

    /// <summary>
    /// Searches every category in enumeration order and returns the first match, or null.
    /// </summary>
    public TallenorDressCategoryStyleItemData GetItemData(string pItemName)
    {
        foreach (Dictionary<string, TallenorDressCategoryStyleItemData> itemsMD in categoryItems.Values)
        {
            if (itemsMD.ContainsKey(pItemName))
            {
                return itemsMD[pItemName];
            }
        }
        return null;
    }
}

public class TallenorDressCategorySkinData : TallenorDressCategoryData
{
	/// <summary>
	/// Keyed by skin item name, with no category split.
	/// </summary>
	public Dictionary<string, TallenorDressCategorySkinItemData> skinItems;
	public TallenorDressCategorySkinData(TallenorUIWidgetData pUiItemData):base(pUiItemData){ 
		skinItems = new Dictionary<string, TallenorDressCategorySkinItemData>();
	}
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
	/// Never returns null, so the manager's search always stops at the first skin category. A name
	/// that is already present keeps its original data and pack link.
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
	/// Returns null for an unknown name, matching the style version, so the manager's lookup can
	/// move on to the next category.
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
