using UnityEngine;

/// <summary>
/// One clip of an animation flow: the role clips played one after another, and how the camera
/// follows meanwhile. A flow is an array of these.
/// </summary>
public class TallenorSceneRoleAnimFlowClipInfo
{
    // read by the flow controller (later, issue 8)
    private TallenorSceneRoleAnimClipInfo[] mClipInfos;
    private TallenorSceneRoleAnimFlowFollowInfoBase[] mCameraFollowInfos;

    public TallenorSceneRoleAnimFlowClipInfo(TallenorSceneRoleAnimClipInfo[] clipInfos, TallenorSceneRoleAnimFlowFollowInfoBase[] cameraFollowInfos)
    {
        mClipInfos = clipInfos;
        mCameraFollowInfos = cameraFollowInfos;
    }
}
