/*
 * Runs a subclass's interaction coroutine when triggered, then reports the end through
 * onInteractionFinished along with whether the run was interrupted. Trigger-area colliders call
 * OnTriggerAreaEnter and OnTriggerAreaExit to keep the in-area flag current. InterruptInteraction
 * only records a request while a run is active. A subclass has to poll mWantInterrputed itself and
 * set mIsInterrupted when it honours the request.
 */
using UnityEngine;
using System.Collections;

public abstract class GameSceneContentInteraction : MonoBehaviour {
	// public vars
	public GameSceneInteractTriggerType triggerType = GameSceneInteractTriggerType.InArea;
	public Vector3 triggerRelativePosition = Vector3.zero;
	
	public Transform targetTrans;
	public Collider triggerArea;
	
	// private vars
	private bool mIsInTriggerArea = false;
	private bool mIsProcessing = false;
	
	protected bool mWantInterrputed = false;
	protected bool mIsInterrupted = false;
	
	// callbacks
	public System.Action<GameSceneContentInteraction, bool> onInteractionFinished;
	
	// api
	public bool IsTriggerLocationReached
	{
		get
		{
			// triggerType is tested as bit flags, and the InArea bit takes precedence over the
			// exact-position test below.
			if ((triggerType & GameSceneInteractTriggerType.InArea) == GameSceneInteractTriggerType.InArea)
				return mIsInTriggerArea;
			
			// Unity's Vector3 == allows only tiny floating error, so the target must stand
			// essentially on the point.
			return (targetTrans.position == triggerArea.transform.TransformPoint(triggerRelativePosition));
		}
	}
	
	public virtual Vector3 TargetTriggerPosition
	{
		get
		{
			if ((triggerType & GameSceneInteractTriggerType.ReachLocation) == GameSceneInteractTriggerType.ReachLocation)
				return triggerArea.transform.TransformPoint(triggerRelativePosition);
			
			return triggerArea.transform.position;
		}
	}
	
	protected abstract IEnumerator ProcessInteraction();
	
	public void TriggerInteraction()
	{
		StartCoroutine(LaunchInteraction());
	}
	
	public void InterruptInteraction()
	{
		// A request is taken only once per run; later calls do nothing until LaunchInteraction
		// resets the flags.
		if (mIsProcessing && !mWantInterrputed && !mIsInterrupted)
		{
			mWantInterrputed = true;
		}
	}

	private IEnumerator LaunchInteraction()
	{
		// Reset per run so onInteractionFinished reports only this run's interrupt, and a request
		// that the last run never took does not interrupt this one.
		mIsInterrupted = false;
		mWantInterrputed = false;
		mIsProcessing = true;
		
		// The finished callback waits for the whole subclass coroutine, including any interrupt
		// handling it does.
		yield return StartCoroutine(ProcessInteraction());
		
		mIsProcessing = false;
		
		if (onInteractionFinished != null)
			onInteractionFinished(this, mIsInterrupted);
	}
	
	public virtual void OnTriggerAreaEnter()
	{
		mIsInTriggerArea = true;
	}
	
	public virtual void OnTriggerAreaExit()
	{
		mIsInTriggerArea = false;
	}
}
