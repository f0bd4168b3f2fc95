/*
 * Store product content made of dress model packs. It counts as obtained only when the shared
 * dress asset manager reports none of its packs as locked, and obtaining passes the whole list to
 * one unlock call.
 */
using UnityEngine;

public class GameStoreProductItemContentDressModelPackData : TallenorStoreProductItemContentBaseData
{
  private string[] mModelPacks;

  public GameStoreProductItemContentDressModelPackData(params string[] pModelPacks)
  {
    mModelPacks = pModelPacks;
  }

  public override bool IsObtained()
  {
    // A null pack list makes the content count as already obtained.
    if (mModelPacks != null)
    {
      TallenorDressAssetManager _assetManager = TallenorDressAssetManager.SharedManager;
      foreach (string _pack in mModelPacks)
      {
        if (_assetManager.DressModelPackIsLocked(_pack))
        {
          return false;
        }
      }
    }

    return true;
  }

  public override void Obtain(bool pIsPurchasedNew)
  {
      TallenorDressAssetManager.SharedManager.UnlockDressModelPack(mModelPacks, pIsPurchasedNew);
  }
}
