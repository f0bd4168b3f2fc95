/*
 * Tracks one named suit and a dressed flag for each style item in it. AddItem links both ways by
 * adding the suit to the item's linkedSuitDatas. That lets the item's LinkedSuitsDressed update
 * every suit it belongs to.
 */
using UnityEngine;
using System.Collections.Generic;

public class TallenorDressSuitData
{
	public string name;
	public Dictionary<TallenorDressCategoryStyleItemData, bool> containStyleItems = new Dictionary<TallenorDressCategoryStyleItemData, bool>();
	public TallenorDressSuitData(string pSuitName){
		name = pSuitName;
	}
	
	public override string ToString()
	{
		string str = "[DressSuitData]: " + name + "\n";
		foreach(KeyValuePair<TallenorDressCategoryStyleItemData, bool> kv in containStyleItems)
		{
			str += "[" + ((TallenorDressStyleItemInfo)kv.Key.itemInfo).modelItem + ", " + kv.Value + "], ";
		}
		return str;
	}
	
	public void AddItem(TallenorDressCategoryStyleItemData pItemData)
	{
		if(!containStyleItems.ContainsKey(pItemData))
		{
			// New items start undressed, so AllItemIsDressed stays false until each item is
			// reported dressed.
			containStyleItems.Add(pItemData, false);
			if(pItemData.linkedSuitDatas == null)
				pItemData.linkedSuitDatas = new HashSet<TallenorDressSuitData>();
			if(!pItemData.linkedSuitDatas.Contains(this))
				pItemData.linkedSuitDatas.Add(this);
		}
	}
	
	public void ItemDressed(TallenorDressCategoryStyleItemData pItemData, bool pIsDressed)
	{
		// Items that were never added to this suit are ignored.
		if(containStyleItems.ContainsKey(pItemData))
		{
			containStyleItems[pItemData] = pIsDressed;
		}
	}
	
	public bool AllItemIsDressed
	{
		get{
			// A suit with no items reports true, since no flag is false.
			foreach(bool value in containStyleItems.Values)
				if(!value) return false;
			return true;
		}
	}
}
