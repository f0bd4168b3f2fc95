using UnityEngine;

/// <summary>
/// The clips the flow roles play together: one animation name per role slot (slot 0 is the main
/// character, an empty name plays nothing for that role), what the focus follows, and the delay
/// before the next clip.
/// </summary>
public class TallenorSceneRoleAnimClipInfo
{
    // read by the flow controller (later, issue 8)
    private string[] mRoleAnimationNames;
    private TallenorSceneRoleAnimFlowFollowInfoBase mRoleFollowInfo;
    private float mNextClipDelayTime;

    public TallenorSceneRoleAnimClipInfo(string[] roleAnimationNames, TallenorSceneRoleAnimFlowFollowInfoBase roleFollowInfo, float nextClipDelayTime)
    {
        mRoleAnimationNames = roleAnimationNames;
        mRoleFollowInfo = roleFollowInfo;
        mNextClipDelayTime = nextClipDelayTime;
    }
}
