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
        get { return mClipInfos ?? new TallenorSceneRoleAnimClipInfo[0]; }
    }

    /// <summary>
    /// How the camera moves while the role clip of the same index plays; the last one also serves
    /// the role clips after it. Null when the camera is not moved.
    /// </summary>
    public TallenorSceneRoleAnimFlowFollowInfoBase CameraFollowInfo(int pClipIndex)
    {
        if (mCameraFollowInfos == null || mCameraFollowInfos.Length <= 0)
        {
            return null;
        }
        return mCameraFollowInfos[Mathf.Min(pClipIndex, mCameraFollowInfos.Length - 1)];
    }
}
