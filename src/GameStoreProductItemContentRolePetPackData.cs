/*
 * Store content mapped to the shared role pet pack unlock flag; obtaining sets it and ignores
 * pIsPurchasedNew.
 */
using UnityEngine;

public class GameStoreProductItemContentRolePetPackData : TallenorStoreProductItemContentBaseData
{
  public GameStoreProductItemContentRolePetPackData()
  {
  }

  public override bool IsObtained()
  {
    return GameData.SharedData.RolePetPackIsUnlocked;
  }

  public override void Obtain(bool pIsPurchasedNew)
  {
    GameData.SharedData.RolePetPackIsUnlocked = true;
  }
}
