/*
 * Drives a panel through Hide, Appear, Show and Disappear using optional clips on the legacy
 * Animation component. Appear and Disappear start the matching clip and move to the in-between
 * state, while OnAppeared and OnDisappeared set the final state and raise the delegates. Without a
 * clip, the final state is reached at once. Once a clip starts, the status stays Appear or
 * Disappear until OnAppeared or OnDisappeared runs.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Dress Panel - (Base)")]
[ExecuteInEditMode]
public class UIDressPanel : MonoBehaviour
{
	#region UI Dress Panel Delegate
	// Delegate for panel is appeared
	public delegate void OnDressPanelAppeared(UIDressPanel pPanel);
	// Delegate for panel is disappeared
	public delegate void OnDressPanelDisappeared(UIDressPanel pPanel);
	#endregion
	
	#region Inspector Settings
	// Appear/Disappear Clip Names
	public string appearAnimationClip								= null;
	public string disappearAnimationClip							= null;
	
	// Appeared/Disappeared Event Handlers
	public OnDressPanelAppeared onDressPanelAppeared				= null;
	public OnDressPanelDisappeared onDressPanelDisappeared			= null;
	
	// Game UI Panel Status
	public enum GameUIPanelStatus : int
	{
		Hide = 0,
		Appear,
		Show,
		Disappear,
	}
	GameUIPanelStatus mPanelStatus									= GameUIPanelStatus.Hide;
	#endregion
	
	#region Inspector Handler
	private void OnAppeared()
	{
		mPanelStatus 												= GameUIPanelStatus.Show;
		
		if (null != onDressPanelAppeared)
		{
			onDressPanelAppeared(this);
		}
	}
	
	private void OnDisappeared()
	{
		mPanelStatus 												= GameUIPanelStatus.Hide;
		
		if (null != onDressPanelDisappeared)
		{
			onDressPanelDisappeared(this);
		}
	}
	#endregion
	
	#region Public Methods
	/// <summary>
	/// True only in Hide, so it is false while the disappear clip still plays.
	/// </summary>
	public bool IsHided
	{
		get { return mPanelStatus == GameUIPanelStatus.Hide; }
	}
	
	public bool IsShowed
	{
		get { return mPanelStatus == GameUIPanelStatus.Show; }
	}
	
	// Appear Method
	public void Appear()
	{
		// Null when there is no Animation component or no state with that name.
		AnimationState appearClipState												 = null != animation ? animation[appearAnimationClip] : null;
		switch (mPanelStatus)
		{
		case GameUIPanelStatus.Hide:
			if (null == appearClipState)
			{
				OnAppeared();
			}
			else
			{
				appearClipState.normalizedTime										 = 0.0f;
				mPanelStatus															 = GameUIPanelStatus.Appear;
				animation.Play(appearClipState.name);
				break;
			}
			
			break;
			
		// Already shown, so the appeared delegate is raised again; a call during Appear is
		// ignored.
		case GameUIPanelStatus.Show:
			OnAppeared();
			break;
			
		case GameUIPanelStatus.Disappear:
			if (null == appearClipState)
			{
				OnAppeared();
			}
			else
			{
				AnimationState disappearClipState										 = null != animation ? animation[disappearAnimationClip] : null;
				if (null != disappearClipState)
				{
					// Reverses mid-way: 0.3 into the disappear clip starts the appear clip at 0.7.
					appearClipState.normalizedTime									 = 1.0f - disappearClipState.normalizedTime;
				}
				mPanelStatus															 = GameUIPanelStatus.Appear;
				animation.Play(appearClipState.name);
				break;
			}
			
			break;
		}
	}
	
	// Disappear Method
	public void Disappear()
	{
		AnimationState disappearClipState											 = null != animation ? animation[disappearAnimationClip] : null;
		switch (mPanelStatus)
		{
		// Already hidden, so the disappeared delegate is raised again; a call during Disappear is
		// ignored.
		case GameUIPanelStatus.Hide:
			OnDisappeared();
			break;
			
		case GameUIPanelStatus.Appear:
			if (null == disappearClipState)
			{
				OnDisappeared();
			}
			else
			{
				AnimationState appearClipState											 = null != animation ? animation[appearAnimationClip] : null;
				if (null != appearClipState)
				{
					// Mirror of the reversal in Appear: 0.6 into the appear clip starts the
					// disappear clip at 0.4.
					disappearClipState.normalizedTime								 = 1.0f - appearClipState.normalizedTime;
				}
				mPanelStatus															 = GameUIPanelStatus.Disappear;
				animation.Play(disappearClipState.name);
				break;
			}
			
			break;
			
		case GameUIPanelStatus.Show:
			if (null == disappearClipState)
			{
				OnDisappeared();
			}
			else
			{
				disappearClipState.normalizedTime									 = 0.0f;
				mPanelStatus															 = GameUIPanelStatus.Disappear;
				animation.Play(disappearClipState.name);
				break;
			}
			
			break;
		}
	}
	#endregion
}
