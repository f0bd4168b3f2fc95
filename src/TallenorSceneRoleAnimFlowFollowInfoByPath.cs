using UnityEngine;

/// <summary>
/// Moves along a named iTween path with an ease type, such as the "camera_motion_*" paths of the
/// camera and the "camera_focus_*" paths of its focus.
/// </summary>
public class TallenorSceneRoleAnimFlowFollowInfoByPath : TallenorSceneRoleAnimFlowFollowInfoBase
{
    private string mPathName;
    private iTween.EaseType mEaseType;

    public TallenorSceneRoleAnimFlowFollowInfoByPath(string pPathName, iTween.EaseType pEaseType)
    {
        mPathName = pPathName;
        mEaseType = pEaseType;
    }

    /// <summary>
    /// The path is one the loaded level holds (an iTweenPath of that name); a level without it
    /// leaves the object where it is.
    /// </summary>
    public override bool StartFollow(GameObject pFollowerObj, float pTime)
    {
        Vector3[] nodes = iTweenPath.GetPath(mPathName);
        if (pFollowerObj == null || nodes == null || nodes.Length <= 0)
        {
            return false;
        }
        
        iTween.MoveTo(pFollowerObj, iTween.Hash("path", nodes, "time", pTime, "easetype", mEaseType, "movetopath", false));
        return true;
    }
}
