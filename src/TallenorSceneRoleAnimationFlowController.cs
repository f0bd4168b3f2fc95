using UnityEngine;
using System;

/// <summary>
/// Plays an animation flow (such as a wedding ceremony) clip by clip on its roles and camera.
/// </summary>
public class TallenorSceneRoleAnimationFlowController : MonoBehaviour
{
    private TallenorAnimationFlowRole[] mRoles;
    private Camera mCamera;
    private TallenorSceneRoleAnimFlowClipInfo[] mFlowClipInfos;
    private bool mIsLooped;
    private bool mIsCameraFixed;
    private Action mOnFlowEnd;
    private Action<bool> mOnClipChanged;

    /// <summary>
    /// The only caller passes false for both flags; they are read as "play the flow once" and
    /// "the camera follows the clips' camera paths".
    /// </summary>
    public void AnimFlowPlay(TallenorAnimationFlowRole[] pRoles, Camera pCamera, TallenorSceneRoleAnimFlowClipInfo[] pFlowClipInfos, bool pIsLooped, bool pIsCameraFixed, Action pOnFlowEnd, Action<bool> pOnClipChanged)
    {
        mRoles = pRoles;
        mCamera = pCamera;
        mFlowClipInfos = pFlowClipInfos;
        mIsLooped = pIsLooped;
        mIsCameraFixed = pIsCameraFixed;
        mOnFlowEnd = pOnFlowEnd;
        mOnClipChanged = pOnClipChanged;
        // later (issue 8): play the flow clip by clip: each role's clip, the focus and camera
        // follow by path name, the delay to the next clip; call mOnClipChanged(whether the camera
        // may switch) at each clip and mOnFlowEnd when the last one ends.
    }

    public void AnimFlowPause(bool pIsPaused)
    {
        // later (issue 8): pause or resume the role clips, the paths and the delays.
    }

    public void AnimFlowStop()
    {
        // later (issue 8): stop the flow without calling its callbacks.
    }
}
