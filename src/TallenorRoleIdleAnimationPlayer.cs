using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a role's idle animations on the legacy Animations it targets: the basic idle in a loop
/// and, now and then, one of the others with its audio and appends. The targets are the Animation
/// of its own object, and after UpdateAnimationTargets also those of the roles below it.
/// </summary>
public class TallenorRoleIdleAnimationPlayer : MonoBehaviour
{
    private TallenorRoleIdleAnimData mBasicAnimData;
    private List<TallenorRoleIdleAnimData> mOtherAnimDatas;
    private float mOtherAnimRate;

    private Animation[] mAnimationTargets;

    // the idle that plays, and when its length has run
    private TallenorRoleIdleAnimData mCurrAnimData;
    private float mCurrAnimEndTime;
    private bool mCurrAudioIsPlaying;
    private List<GameObject> mCurrAppendObjs = new List<GameObject>();

    #region Mono Life Cycle
    private void Update()
    {
        // Each time an idle has run its length, the next one is chosen.
        if (mCurrAnimData == null || Time.time >= mCurrAnimEndTime)
        {
            SwitchAnimation(false);
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Sets the idles to play and starts the basic one at once (a disabled player starts it when it
    /// is enabled again). pOtherAnimRate is the chance, each time the basic idle has run once, that
    /// one of the others plays next instead of the basic idle going on: 0.5 for the bride, 0.3 for
    /// the pet and the wedding roles; without others (or with 0) the basic idle only loops.
    /// </summary>
    public void UpdateAnimationDatas(TallenorRoleIdleAnimData pBasicAnimData, List<TallenorRoleIdleAnimData> pOtherAnimDatas = null, float pOtherAnimRate = 0f)
    {
        mBasicAnimData = pBasicAnimData;
        mOtherAnimDatas = pOtherAnimDatas;
        mOtherAnimRate = pOtherAnimRate;

        StopCurrentContents(true);
        mCurrAnimData = null;
        if (isActiveAndEnabled)
        {
            SwitchAnimation(true);
        }
    }

    /// <summary>
    /// Collects the Animations below this object again, after roles were added under it.
    /// </summary>
    public void UpdateAnimationTargets()
    {
        // Roles that are hidden for now (such as the photo guests) are taken too.
        mAnimationTargets = GetComponentsInChildren<Animation>(true);
    }

    /// <summary>
    /// Starts the next idle now; unless pIsForced, only once the playing idle has run its length.
    /// After the basic idle, one of the others comes by the rate; after one of the others, or after
    /// a stop, the basic idle.
    /// </summary>
    public void SwitchAnimation(bool pIsForced)
    {
        if (!pIsForced && mCurrAnimData != null && Time.time < mCurrAnimEndTime)
        {
            return;
        }

        TallenorRoleIdleAnimData lNextAnimData = mBasicAnimData;
        if (mCurrAnimData == mBasicAnimData && mOtherAnimDatas != null && mOtherAnimDatas.Count > 0
            && Random.value < mOtherAnimRate)
        {
            lNextAnimData = mOtherAnimDatas[Random.Range(0, mOtherAnimDatas.Count)];
        }
        PlayAnimation(lNextAnimData, pIsForced);
    }

    public void StopAnimation()
    {
        if (mCurrAnimData != null)
        {
            foreach (Animation lAnim in AnimationTargets)
            {
                if (lAnim != null)
                {
                    lAnim.Stop(mCurrAnimData.AnimName);
                }
            }
        }
        StopCurrentContents(true);
        mCurrAnimData = null;
    }
    #endregion

    #region Playing
    private Animation[] AnimationTargets
    {
        get
        {
            if (mAnimationTargets == null)
            {
                Animation lOwnAnim = animation;
                mAnimationTargets = (lOwnAnim != null) ? new Animation[] { lOwnAnim } : new Animation[0];
            }
            return mAnimationTargets;
        }
    }

    /// <summary>
    /// The longest length of the clip among the targets that have it.
    /// </summary>
    private float AnimationLength(string pAnimName)
    {
        float lLength = 0f;
        foreach (Animation lAnim in AnimationTargets)
        {
            if (lAnim == null) continue;
            AnimationState lState = lAnim[pAnimName];
            if (lState != null && lState.length > lLength)
            {
                lLength = lState.length;
            }
        }
        return lLength;
    }

    private void PlayAnimation(TallenorRoleIdleAnimData pAnimData, bool pIsRestarted)
    {
        if (pAnimData == null)
        {
            return;
        }

        bool lIsBasic = (pAnimData == mBasicAnimData);
        float lLength = AnimationLength(pAnimData.AnimName);

        // The basic idle going on after itself keeps looping, with its audio, from where it is.
        if (!pIsRestarted && lIsBasic && pAnimData == mCurrAnimData)
        {
            mCurrAnimEndTime += lLength;
            if (mCurrAnimEndTime < Time.time)
            {
                mCurrAnimEndTime = Time.time + lLength;
            }
            return;
        }

        // A sound of the last idle that does not loop may finish; a looped one stops with it.
        StopCurrentContents(false);
        mCurrAnimData = pAnimData;
        mCurrAnimEndTime = Time.time + lLength;

        foreach (Animation lAnim in AnimationTargets)
        {
            if (lAnim == null) continue;
            AnimationState lState = lAnim[pAnimData.AnimName];
            if (lState == null) continue;
            lState.wrapMode = lIsBasic ? WrapMode.Loop : WrapMode.Once;
            lAnim.CrossFade(pAnimData.AnimName);
        }

        PlayAudio(pAnimData.AudioData);
        AttachAppends(pAnimData.Appends, lLength);
    }

    /// <summary>
    /// The clip (a Resources name) plays on this object's AudioSource, if it has one and the
    /// sound is on.
    /// </summary>
    private void PlayAudio(TallenorRoleIdleAnimAudioData pAudioData)
    {
        AudioSource lAudio = audio;
        if (pAudioData == null || lAudio == null || !TallenorGlobalDefs.Settings_MusicIsOn)
        {
            return;
        }
        AudioClip lClip = Resources.Load(pAudioData.AudioResName, typeof(AudioClip)) as AudioClip;
        if (lClip == null)
        {
            return;
        }
        lAudio.clip = lClip;
        lAudio.loop = pAudioData.IsLooped;
        lAudio.Play();
        mCurrAudioIsPlaying = true;
    }

    /// <summary>
    /// Each append (a Resources prefab) is put on every bone named for it below this object, for
    /// the length of the idle.
    /// </summary>
    private void AttachAppends(List<TallenorRoleIdleAnimAppendContentData> pAppends, float pDuration)
    {
        if (pAppends == null)
        {
            return;
        }
        Transform[] lTranses = GetComponentsInChildren<Transform>(true);
        foreach (TallenorRoleIdleAnimAppendContentData lAppend in pAppends)
        {
            GameObject lPrefab = Resources.Load(lAppend.AppendClassName, typeof(GameObject)) as GameObject;
            if (lPrefab == null || lAppend.Params == null) continue;

            foreach (KeyValuePair<string, string[]> lPair in lAppend.Params)
            {
                if (lPair.Value == null) continue;
                foreach (string lBoneName in lPair.Value)
                {
                    foreach (Transform lTrans in lTranses)
                    {
                        if (lTrans.name != lBoneName) continue;

                        GameObject lAppendObj = TallenorGlobalDefs.AddChild(lTrans.gameObject, lPrefab);
                        Destroy(lAppendObj, pDuration);
                        mCurrAppendObjs.Add(lAppendObj);
                        break;
                    }
                }
            }
        }
    }

    private void StopCurrentContents(bool pStopAudio)
    {
        if (mCurrAudioIsPlaying)
        {
            AudioSource lAudio = audio;
            if (lAudio != null && (pStopAudio || lAudio.loop))
            {
                lAudio.Stop();
            }
            mCurrAudioIsPlaying = false;
        }

        foreach (GameObject lAppendObj in mCurrAppendObjs)
        {
            if (lAppendObj != null)
            {
                Destroy(lAppendObj);
            }
        }
        mCurrAppendObjs.Clear();
    }
    #endregion
}
