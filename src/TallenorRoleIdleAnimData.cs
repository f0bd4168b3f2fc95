using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One idle animation of a role: the clip name, the audio played with it and the contents appended
/// to the role while it plays. Audio and appends may be null.
/// </summary>
public class TallenorRoleIdleAnimData
{
    private string mAnimName;
    private TallenorRoleIdleAnimAudioData mAudioData;
    private List<TallenorRoleIdleAnimAppendContentData> mAppends;

    public TallenorRoleIdleAnimData(string animationName, TallenorRoleIdleAnimAudioData audioData, List<TallenorRoleIdleAnimAppendContentData> appends)
    {
        mAnimName = animationName;
        mAudioData = audioData;
        mAppends = appends;
    }

    public string AnimName
    {
        get { return mAnimName; }
    }

    public TallenorRoleIdleAnimAudioData AudioData
    {
        get { return mAudioData; }
    }

    public List<TallenorRoleIdleAnimAppendContentData> Appends
    {
        get { return mAppends; }
    }
}
