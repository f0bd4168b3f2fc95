/*
 * Store content whose ownership is the shared game data's invitation-limit release flag; obtaining
 * releases the remaining-times limit and ignores pIsPurchasedNew.
 */
using UnityEngine;

public class GameStoreProductItemContentInvitationLimitationData : TallenorStoreProductItemContentBaseData
{
  public GameStoreProductItemContentInvitationLimitationData()
  {
  }

  public override bool IsObtained()
  {
    return GameData.SharedData.InvitationTimesLimitationIsReleased;
  }

  public override void Obtain(bool pIsPurchasedNew)
  {
    GameData.SharedData.InvitationReleaseRemainingTimesLimitation();
  }
}
