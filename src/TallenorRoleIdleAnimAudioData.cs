using UnityEngine;

/// <summary>
/// The audio clip, by Resources name, played with an idle animation, and whether it loops (as the
/// steps of a walk do).
/// </summary>
public class TallenorRoleIdleAnimAudioData
{
    // read by the idle player (later, issue 4)
    private string mAudioResName;
    private bool mIsLooped;

    public TallenorRoleIdleAnimAudioData(string pAudioResName, bool pIsLooped)
    {
        mAudioResName = pAudioResName;
        mIsLooped = pIsLooped;
    }
}
