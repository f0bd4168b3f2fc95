using UnityEngine;

/// <summary>
/// Base of how a flow moves the camera or its focus while a clip plays.
/// </summary>
public abstract class TallenorSceneRoleAnimFlowFollowInfoBase
{
}
