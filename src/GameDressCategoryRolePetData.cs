/*
 * Holds one dress category's pet items, keyed by item name. AddItemData adds each name once: a
 * repeat name returns the existing entry and keeps its first info. GetItemData returns null for
 * unknown names. The item class reads its inherited item info back as the pet item type.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDressCategoryRolePetData : TallenorDressCategoryData
{
  public Dictionary<string, GameDressCategoryRolePetItemData> petItems;

  public GameDressCategoryRolePetData(TallenorUIWidgetData pUiItemData)
      : base(pUiItemData)
  {
    petItems = new Dictionary<string, GameDressCategoryRolePetItemData>();
  }

  public override string ToString()
  {
    string _str = base.ToString();
    foreach (KeyValuePair<string, GameDressCategoryRolePetItemData> pair in petItems)
    {
      // Each pair is appended with a leading "<" and no separator after it, in dictionary
      // enumeration order.
      _str += ("<" + pair.Key + " - " + pair.Value);
    }
    return _str;
  }

  public GameDressCategoryRolePetItemData AddItemData(GameDressRolePetItemInfo pPetItemInfo)
  {
    if (petItems.ContainsKey(pPetItemInfo.name))
    {
      return petItems[pPetItemInfo.name];
    }
    else
    {
      GameDressCategoryRolePetItemData _itemData = new GameDressCategoryRolePetItemData();
      _itemData.itemInfo = pPetItemInfo;
      petItems.Add(pPetItemInfo.name, _itemData);
      return _itemData;
    }
  }

  public GameDressCategoryRolePetItemData GetItemData(string pItemName)
  {
    if (petItems.ContainsKey(pItemName))
    {
      return petItems[pItemName];
    }
    else
    {
      return null;
    }
  }
}

public class GameDressCategoryRolePetItemData : TallenorDressCategoryIconItemData
{
  public GameDressCategoryRolePetItemData()
      : base()
  {
  }

  public GameDressRolePetItemInfo PetItemInfo
  {
    get
    {
      // The cast throws if itemInfo holds some other info type. Entries created through
      // AddItemData always hold a GameDressRolePetItemData info.
      return ((GameDressRolePetItemInfo)(this.itemInfo));
    }
  }
}
