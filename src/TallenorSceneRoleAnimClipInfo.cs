using UnityEngine;

/// <summary>
/// The clips the flow roles play together: one animation name per role slot (slot 0 is the main
/// character, an empty name plays nothing for that role), what the focus follows, and the delay
/// before the next clip.
/// </summary>
public class TallenorSceneRoleAnimClipInfo
{
    private string[] mRoleAnimationNames;
    private TallenorSceneRoleAnimFlowFollowInfoBase mRoleFollowInfo;
    private float mNextClipDelayTime;

    public TallenorSceneRoleAnimClipInfo(string[] roleAnimationNames, TallenorSceneRoleAnimFlowFollowInfoBase roleFollowInfo, float nextClipDelayTime)
    {
        mRoleAnimationNames = roleAnimationNames;
        mRoleFollowInfo = roleFollowInfo;
        mNextClipDelayTime = nextClipDelayTime;
    }

    /// <summary>
    /// The clip of the role in that slot.
    /// </summary>
    public string RoleAnimationName(int pRoleIndex)
    {
        return mRoleAnimationNames[pRoleIndex];
    }

    public TallenorSceneRoleAnimFlowFollowInfoBase RoleFollowInfo
    {
        get { return mRoleFollowInfo; }
    }

    /// <summary>
    /// Seconds to wait after the clips have ended before the next one starts.
    /// </summary>
    public float NextClipDelayTime
    {
        get { return mNextClipDelayTime; }
    }
}
