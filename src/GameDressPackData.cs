/*
 * Describes a pet pack as an array of per-item infos, each carrying an asset name and a display
 * name, with ToString output built for logging.
 */
using UnityEngine;

public class GameDressRolePetPackInfo : TallenorDressIconPackInfo
{
  public GameDressRolePetItemInfo[] items;

  public GameDressRolePetPackInfo()
      : base()
  {
  }

  public override string ToString()
  {
    string _str = "[GameDressRolePetPackInfo]:\n base: " + base.ToString();
    // A null items array leaves out the item section entirely.
    if (items != null)
    {
      _str += "items: ---------------------\n";
      foreach (GameDressRolePetItemInfo _item in items)
      {
        _str += (_item + "\n");
      }
    }
    return _str;
  }
}

/// <summary>
/// Marked serializable so that Unity's serializer can fill these public fields.
/// </summary>
[System.Serializable]
public class GameDressRolePetItemInfo : TallenorDressIconItemInfo
{
  // name will be the char name of asset
  public string name;
  // display name
  public string modelName;

  public GameDressRolePetItemInfo()
      : base()
  {
  }

  public override string ToString()
  {
    return "[GameDressRolePetItemInfo]: \n + base: " + base.ToString() +
        "\nname-[" + this.name + "], modelName-[" + this.modelName + "]";
  }
}
