/*
 * Describes a pack of wedding contents. The base class holds the content infos keyed by name, and
 * the role subclass adds placement and animation data for showing the role in a scene and in
 * photos. All properties are set only in the constructors. The dictionary is stored by reference,
 * so lock changes made through it are visible to every holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameWeddingContentPackInfo
{
  public GameWeddingContentPackInfo(Dictionary<string, GameWeddingContentInfoBase> pContents)
  {
    ContentInfos = pContents;
  }

  public Dictionary<string, GameWeddingContentInfoBase> ContentInfos { get; private set; }
}

public class GameWeddingRolePackInfo : GameWeddingContentPackInfo
{
  /// <summary>
  /// pPhotoIdlePos defaults to Vector3.zero when it is omitted. The idle animation list is stored
  /// as passed, without a copy or a null check.
  /// </summary>
  public GameWeddingRolePackInfo(Dictionary<string, GameWeddingContentInfoBase> pContents,
      string pRootBoneName,
      TallenorRoleIdleAnimData pBasicIdleAnimData, List<TallenorRoleIdleAnimData> pAvailableIdleAnimDatas,
      Vector3 pIdlePos, Vector3 pIdleAngle,
      GameWeddingContentIdleFollowType pFollowType,
      Vector3 pPhotoIdlePos = default(Vector3))
      : base(pContents)
  {
    RootBoneName = pRootBoneName;
    SceneBasicIdleAnimationData = pBasicIdleAnimData;
    SceneAvailableIdleAnimationDatas = pAvailableIdleAnimDatas;
    SceneIdlePosition = pIdlePos;
    SceneIdleEulerAngles = pIdleAngle;
    SceneIdleFollowType = pFollowType;
    PhotoIdlePosition = pPhotoIdlePos;
  }

  /// <summary>
  /// Name of the bone the role's skeleton is rooted at.
  /// </summary>
  public string RootBoneName { get; private set; }
  public TallenorRoleIdleAnimData SceneBasicIdleAnimationData { get; private set; }
  public List<TallenorRoleIdleAnimData> SceneAvailableIdleAnimationDatas { get; private set; }
  public Vector3 SceneIdlePosition { get; private set; }
  public Vector3 SceneIdleEulerAngles { get; private set; }
  /// <summary>
  /// Chooses how the idle role follows in the scene; its meaning depends on the
  /// GameWeddingContentIdleFollowType values.
  /// </summary>
  public GameWeddingContentIdleFollowType SceneIdleFollowType { get; private set; }
  public Vector3 PhotoIdlePosition { get; private set; }
}
