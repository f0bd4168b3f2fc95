using UnityEngine;

/// <summary>
/// One clip of an animation flow: the role clips played one after another, and how the camera
/// follows meanwhile. A flow is an array of these.
/// </summary>
public class TallenorSceneRoleAnimFlowClipInfo
{
    private TallenorSceneRoleAnimClipInfo[] mClipInfos;
    private TallenorSceneRoleAnimFlowFollowInfoBase[] mCameraFollowInfos;

    public TallenorSceneRoleAnimFlowClipInfo(TallenorSceneRoleAnimClipInfo[] clipInfos, TallenorSceneRoleAnimFlowFollowInfoBase[] cameraFollowInfos)
    {
        mClipInfos = clipInfos;
        mCameraFollowInfos = cameraFollowInfos;
    }

    /// <summary>
    /// The role clips, in the order they play.
    /// </summary>
    public TallenorSceneRoleAnimClipInfo[] ClipInfos
    {
        get { return mClipInfos; }
    }

    /// <summary>
    /// How the camera moves while the role clip of the same index plays.
    /// </summary>
    public TallenorSceneRoleAnimFlowFollowInfoBase CameraFollowInfo(int pClipIndex)
    {
        return mCameraFollowInfos[pClipIndex];
    }
}
