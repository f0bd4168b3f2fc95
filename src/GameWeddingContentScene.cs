/*
 * Wedding content entries that can be locked and selected. Each carries UI data and starts
 * unselected. Roles add a resource name and default to unlocked, while scenes add a scene id and
 * default to locked.
 */
using UnityEngine;

public abstract class GameWeddingContentInfoBase
{
  public GameWeddingContentInfoBase(TallenorUIWidgetData pUiData, bool pIsLocked)
  {
    UiData = pUiData;
    IsLocked = pIsLocked;
    IsSelected = false;
  }

  public TallenorUIWidgetData UiData { get; private set; }
  /// <summary>
  /// Public setter so that store content can unlock an entry in place.
  /// </summary>
  public bool IsLocked { get; set; }
  public bool IsSelected { get; set; }
}

public class GameWeddingRoleInfo : GameWeddingContentInfoBase
{
  /// <summary>
  /// Defaults make a role unlocked and without UI data unless told otherwise.
  /// </summary>
  public GameWeddingRoleInfo(string pResName,
      TallenorUIWidgetData pUiData = null, bool pIsLocked = false)
      : base(pUiData, pIsLocked)
  {
    ResourceName = pResName;
  }

  public string ResourceName { get; private set; }
}

public class GameWeddingSceneInfo : GameWeddingContentInfoBase
{
  /// <summary>
  /// Unlike roles, scenes start locked unless the caller passes false.
  /// </summary>
  public GameWeddingSceneInfo(GameSceneId pSceneId,
      TallenorUIWidgetData pUiData = null, bool pIsLocked = true)
      : base(pUiData, pIsLocked)
  {
    SceneId = pSceneId;
  }

  public GameSceneId SceneId { get; private set; }
}
