using UnityEngine;

/// <summary>
/// Base of how a flow moves the camera or its focus while a clip plays.
/// </summary>
public abstract class TallenorSceneRoleAnimFlowFollowInfoBase
{
    /// <summary>
    /// Starts moving pFollowerObj over pTime seconds; false when there is nothing to follow, and
    /// the object stays where it is.
    /// </summary>
    public abstract bool StartFollow(GameObject pFollowerObj, float pTime);
}
