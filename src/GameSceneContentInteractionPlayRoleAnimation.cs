/*
 * Plays a named animation on a role, optionally together with a main character who is moved to the
 * trigger position and turned to face away from this object's yaw, and waits until both animations
 * end. During the run the main character's NavMeshAgent and both idle players are disabled;
 * afterwards they are re-enabled and switched back on. An interrupt request is checked once per
 * frame; it stops both animations and the audio and marks the run as interrupted.
 */
using UnityEngine;
using System.Collections;

public class GameSceneContentInteractionPlayRoleAnimation : GameSceneContentInteraction {
	// public vars
	public GameWeddingContentType targetRoleType;
	
	public Animation roleAnim;
	public string roleAnimName;
	
	public bool playWithMainCharacter = false;
	public Animation mainCharacterAnim;
	public string mainCharacterAnimName;
	
	public AudioClip animAudioClip;
	
	// MonoBehaviour's funcs
	protected override IEnumerator ProcessInteraction()
	{
		// These early exits come before anything is disabled, so there is nothing to restore.
		if (roleAnim == null)
			yield break;
		
		AnimationClip animClip = roleAnim.GetClip(roleAnimName);
		if (animClip == null)
		{
			yield break;
		}
		
		// interrupt character's move if target is main character and main character can move
		NavMeshAgent mainCharacterAgent = (playWithMainCharacter ? TallenorGlobalDefs.FindInParents<NavMeshAgent>(mainCharacterAnim.gameObject) : null);
		if (mainCharacterAgent != null)
			mainCharacterAgent.enabled = false;
		
		// stop & disable idle player of target role
		TallenorRoleIdleAnimationPlayer mainCharacterAnimPlayer = (playWithMainCharacter ? mainCharacterAnim.GetComponent<TallenorRoleIdleAnimationPlayer>() : null);
		if (mainCharacterAnimPlayer != null)
		{
			mainCharacterAnimPlayer.StopAnimation();
			mainCharacterAnimPlayer.enabled = false;
		}
		
		TallenorRoleIdleAnimationPlayer animPlayer = roleAnim.GetComponent<TallenorRoleIdleAnimationPlayer>();
		if (animPlayer != null)
		{
			animPlayer.StopAnimation();
			animPlayer.enabled = false;
		}
		
		// set character to target position and direction
		if (playWithMainCharacter)
		{
			Vector3 targetPos = TargetTriggerPosition;
			// The character keeps its own height.
			targetPos.y = targetTrans.position.y;
			targetTrans.position = targetPos;
			
			Vector3 targetEulerAngles = transform.eulerAngles;
			// Turns the character 180 degrees from this object's yaw, for example 30 becomes 210
			// before WrapAngle is applied.
			targetEulerAngles.y = TallenorGlobalDefs.WrapAngle(targetEulerAngles.y + 180.0f);
			targetTrans.eulerAngles = targetEulerAngles;
			
			mainCharacterAnim.Play(mainCharacterAnimName);
		}
		
		// play process role's animation
		roleAnim.Play(roleAnimName);
		
		// audio is the AudioSource on this object, and the clip plays only while the music setting
		// is on.
		if (TallenorGlobalDefs.Settings_MusicIsOn && audio != null)
		{
			audio.clip = animAudioClip;
			audio.loop = false;
			audio.Play();
		}
		
		// wait role animations finished
		while (roleAnim.IsPlaying(roleAnimName) || (playWithMainCharacter && mainCharacterAnim.IsPlaying(mainCharacterAnimName)))
		{
			yield return new WaitForEndOfFrame();
			
			// The request is checked after each frame wait; Stop makes IsPlaying false, so the
			// loop ends at the next test.
			if (mWantInterrputed)
			{
				// The request is cleared here and mIsInterrupted is set, so InterruptInteraction
				// refuses further requests for the rest of this run.
				mWantInterrputed = false;
				
				if (playWithMainCharacter)
					mainCharacterAnim.Stop(mainCharacterAnimName);
				
				roleAnim.Stop(roleAnimName);
				
				if (audio != null && audio.isPlaying)
					audio.Stop();
				
				mIsInterrupted = true;
			}
		}
		
		// enable target character's move
		if (mainCharacterAgent != null)
			mainCharacterAgent.enabled = true;
		
		// enable idle player
		if (mainCharacterAnimPlayer != null)
		{
			mainCharacterAnimPlayer.enabled = true;
			mainCharacterAnimPlayer.SwitchAnimation(true);
		}
		
		if (animPlayer != null)
		{
			animPlayer.enabled = true;
			animPlayer.SwitchAnimation(true);
		}
	}
}
