using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a role's idle animations on the legacy Animations it targets: the basic idle in a loop
/// and, now and then, one of the others with its audio and appends.
/// </summary>
public class TallenorRoleIdleAnimationPlayer : MonoBehaviour
{
    private TallenorRoleIdleAnimData mBasicAnimData;
    private List<TallenorRoleIdleAnimData> mOtherAnimDatas;
    private float mOtherAnimRate;

    /// <summary>
    /// Sets the idles to play. pOtherAnimRate (0.3 for the pet and the wedding roles, 0.5 for the
    /// bride) is read as the chance that one of the others plays instead of the basic idle; the
    /// callers do not show its meaning.
    /// </summary>
    public void UpdateAnimationDatas(TallenorRoleIdleAnimData pBasicAnimData, List<TallenorRoleIdleAnimData> pOtherAnimDatas = null, float pOtherAnimRate = 0f)
    {
        mBasicAnimData = pBasicAnimData;
        mOtherAnimDatas = pOtherAnimDatas;
        mOtherAnimRate = pOtherAnimRate;
        // later (issue 4): switch to the new basic idle at once.
    }

    /// <summary>
    /// Collects the Animations below this object again, after roles were added under it.
    /// </summary>
    public void UpdateAnimationTargets()
    {
        // later (issue 4): collect the Animation components of this object and its children.
    }

    /// <summary>
    /// Starts the next idle now.
    /// </summary>
    public void SwitchAnimation(bool pIsForced)
    {
        // later (issue 4): play the basic idle, or by mOtherAnimRate one of the others, with its
        // audio and appends, and go on when it ends.
    }

    public void StopAnimation()
    {
        // later (issue 4): stop the playing idle, its audio and its appends.
    }
}
