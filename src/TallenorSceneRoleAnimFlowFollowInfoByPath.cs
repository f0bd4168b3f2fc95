using UnityEngine;

/// <summary>
/// Moves along a named iTween path with an ease type, such as the "camera_motion_*" paths of the
/// camera and the "camera_focus_*" paths of its focus.
/// </summary>
public class TallenorSceneRoleAnimFlowFollowInfoByPath : TallenorSceneRoleAnimFlowFollowInfoBase
{
    // read by the flow controller (later, issue 8)
    private string mPathName;
    private iTween.EaseType mEaseType;

    public TallenorSceneRoleAnimFlowFollowInfoByPath(string pPathName, iTween.EaseType pEaseType)
    {
        mPathName = pPathName;
        mEaseType = pEaseType;
    }
}
