using UnityEngine;

/// <summary>
/// The audio clip, by Resources name, played with an idle animation, and whether it loops (as the
/// steps of a walk do).
/// </summary>
public class TallenorRoleIdleAnimAudioData
{
    private string mAudioResName;
    private bool mIsLooped;

    public TallenorRoleIdleAnimAudioData(string pAudioResName, bool pIsLooped)
    {
        mAudioResName = pAudioResName;
        mIsLooped = pIsLooped;
    }

    public string AudioResName
    {
        get { return mAudioResName; }
    }

    public bool IsLooped
    {
        get { return mIsLooped; }
    }
}
