using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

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

    // Each play and each stop takes a new serial; a flow coroutine whose serial is no longer the
    // current one ends at its next step, so a callback may start the next flow at once.
    private int mPlaySerial;
    private bool mIsPlaying;
    private bool mIsPaused;

    // The point the camera looks at: it moves along the clip's focus path, or else stays on the
    // root bone of the first role.
    private GameObject mFocusObj;
    private bool mFocusIsOnPath;

    // the clips of the step that plays, and the Animations they play on
    private List<AnimationState> mPlayingStates = new List<AnimationState>();
    private List<Animation> mPlayingAnims = new List<Animation>();

    #region Public Methods
    /// <summary>
    /// The only caller passes false for both flags; they are read as "play the flow once" and
    /// "the camera follows the clips' camera paths".
    /// </summary>
    public void AnimFlowPlay(TallenorAnimationFlowRole[] pRoles, Camera pCamera, TallenorSceneRoleAnimFlowClipInfo[] pFlowClipInfos, bool pIsLooped, bool pIsCameraFixed, Action pOnFlowEnd, Action<bool> pOnClipChanged)
    {
        AnimFlowStop();

        mRoles = pRoles;
        mCamera = pCamera;
        mFlowClipInfos = pFlowClipInfos;
        mIsLooped = pIsLooped;
        mIsCameraFixed = pIsCameraFixed;
        mOnFlowEnd = pOnFlowEnd;
        mOnClipChanged = pOnClipChanged;

        mIsPlaying = true;
        StartCoroutine(PlayFlow(mPlaySerial));
    }

    /// <summary>
    /// A paused flow holds its role clips, its paths and its delays where they are.
    /// </summary>
    public void AnimFlowPause(bool pIsPaused)
    {
        if (mIsPaused == pIsPaused)
            return;

        mIsPaused = pIsPaused;

        foreach (AnimationState state in mPlayingStates)
        {
            state.speed = (mIsPaused ? 0f : 1f);
        }

        foreach (GameObject followerObj in new GameObject[] { (mCamera != null ? mCamera.gameObject : null), mFocusObj })
        {
            if (followerObj == null)
                continue;

            if (mIsPaused)
                iTween.Pause(followerObj);
            else
                iTween.Resume(followerObj);
        }
    }

    /// <summary>
    /// Stops the flow without calling its callbacks.
    /// </summary>
    public void AnimFlowStop()
    {
        ++mPlaySerial;
        mIsPlaying = false;

        AnimFlowPause(false);
        StopRoleClips();

        if (mCamera != null)
            iTween.Stop(mCamera.gameObject);
        if (mFocusObj != null)
            iTween.Stop(mFocusObj);
    }
    #endregion

    #region Playing
    private IEnumerator PlayFlow(int pSerial)
    {
        do
        {
            for (int i = 0; i < mFlowClipInfos.Length; i++)
            {
                TallenorSceneRoleAnimFlowClipInfo flowClipInfo = mFlowClipInfos[i];

                if (mOnClipChanged != null)
                    mOnClipChanged(!mIsCameraFixed);
                if (pSerial != mPlaySerial)
                    yield break;

                TallenorSceneRoleAnimClipInfo[] clipInfos = flowClipInfo.ClipInfos;
                for (int j = 0; j < clipInfos.Length; j++)
                {
                    float clipTime = PlayRoleClips(clipInfos[j]);
                    FollowPaths(clipInfos[j].RoleFollowInfo, flowClipInfo.CameraFollowInfo(j), clipTime);

                    // Each clip takes one frame at least, so an empty flow cannot loop in place.
                    float waitTime = clipTime + clipInfos[j].NextClipDelayTime;
                    float passedTime = 0f;
                    do
                    {
                        yield return null;
                        if (pSerial != mPlaySerial)
                            yield break;

                        if (!mIsPaused)
                            passedTime += Time.deltaTime;
                    }
                    while (passedTime < waitTime);
                }
            }
        }
        while (mIsLooped);

        mIsPlaying = false;
        mPlayingStates.Clear();
        mPlayingAnims.Clear();

        if (mOnFlowEnd != null)
            mOnFlowEnd();
    }

    /// <summary>
    /// Shows each role that has a clip in this step and plays it; a role without one is left as it
    /// is. Returns the length of the longest clip.
    /// </summary>
    private float PlayRoleClips(TallenorSceneRoleAnimClipInfo pClipInfo)
    {
        mPlayingStates.Clear();
        mPlayingAnims.Clear();

        float clipTime = 0f;
        for (int i = 0; i < mRoles.Length; i++)
        {
            string animName = pClipInfo.RoleAnimationName(i);
            if (string.IsNullOrEmpty(animName) || mRoles[i] == null || mRoles[i].RoleObject == null)
                continue;

            GameObject roleObj = mRoles[i].RoleObject;
            roleObj.SetActive(true);

            Animation anim = roleObj.animation;
            if (anim == null || !anim.Play(animName))
                continue;

            AnimationState state = anim[animName];
            state.speed = 1f;
            mPlayingStates.Add(state);
            mPlayingAnims.Add(anim);

            clipTime = Mathf.Max(clipTime, state.length);
        }
        return clipTime;
    }

    private void StopRoleClips()
    {
        for (int i = 0; i < mPlayingStates.Count; i++)
        {
            mPlayingStates[i].speed = 1f;
            if (mPlayingAnims[i] != null)
                mPlayingAnims[i].Stop(mPlayingStates[i].name);
        }
        mPlayingStates.Clear();
        mPlayingAnims.Clear();
    }

    private void FollowPaths(TallenorSceneRoleAnimFlowFollowInfoBase pFocusFollowInfo, TallenorSceneRoleAnimFlowFollowInfoBase pCameraFollowInfo, float pTime)
    {
        if (mIsCameraFixed || mCamera == null)
            return;

        if (mFocusObj == null)
        {
            mFocusObj = new GameObject("Animation Flow Focus");
            mFocusObj.transform.parent = transform;
        }

        mFocusIsOnPath = pFocusFollowInfo.StartFollow(mFocusObj, pTime);
        pCameraFollowInfo.StartFollow(mCamera.gameObject, pTime);
    }

    void LateUpdate()
    {
        if (!mIsPlaying || mIsCameraFixed || mCamera == null || mFocusObj == null)
            return;

        if (!mFocusIsOnPath)
            mFocusObj.transform.position = mRoles[0].RootBoneTrans.position;

        mCamera.transform.LookAt(mFocusObj.transform.position);
    }
    #endregion
}
