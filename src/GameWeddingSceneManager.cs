/*
 * Loads the wedding level and adds the extra wedding role models under the character root. It then
 * runs two play modes: a scripted animation flow, and a free walk where taps steer the character
 * with a NavMeshAgent and trigger scene interactions. InitContent starts the
 * SwitchToWeddingFlowMode coroutine, and OnAnimFlowEnd chains the clip types, pausing at a
 * ring-choice panel until OnRingPanelClosed resumes it. After the last clip, SwitchToFreeWalkMode
 * binds roles to bones. mPlayStatus gates buttons, touch and callbacks, while PlayUpdate, the tap
 * handler and OnSceneInteractionFnished share the expected-interaction fields to queue taps.
 * CleanContent undoes the setup and restores the character objects taken from the main controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Game/Global/Scene Manager - Wedding")]
public class GameWeddingSceneManager : GameSceneManagerBase
{
	/// <summary>
	/// None before play and after PlayEnd or CleanContent; SwitchMode while a mode-switch coroutine
	/// runs. Buttons, back events and scene touch only act in WeddingFlow or FreeWalk, so input is
	/// ignored during a switch.
	/// </summary>
	private enum PlayStatus
	{
		None,
		WeddingFlow,
		FreeWalk,
		SwitchMode
	}
	private PlayStatus mPlayStatus;
	
	private GameData mData;
	private GameMainController mGameMainController;
	
	private Transform mCharacterRootTrans;
	private Transform mCharacterTrans;
	private TallenorSceneObjectShadow mCharacterShadow;
	private TallenorRoleIdleAnimationPlayer mCharacterAnimationPlayer;
	private Transform mCharacterPetTrans;
	
	private UIDressPanel mReplayPanel;
	
	/// <summary>
	/// Set on the first flow start after InitContent, so a replay from free walk does not decrement
	/// the invitation count again.
	/// </summary>
	private bool mWeddingFlowIsPlayed;
	
	/// <summary>
	/// Caches the main controller's character, root and pet transforms, but only when the
	/// controller is a GameMainController. InitContent and RecordInitSceneInfos dereference these
	/// fields without checks, so they rely on this setter having run first.
	/// </summary>
	public override ITallenorSceneManagerController MainController
	{
		set
		{
			base.MainController = value;
			
			if(mMainController != null && mMainController is GameMainController)
			{
				mGameMainController = (GameMainController)mMainController;
				mCharacterRootTrans = mGameMainController.SceneCharacterRootTrans;
				mCharacterTrans = mGameMainController.SceneCharacterTrans;
				
				// Reuses an existing idle player on the character or adds one; InitContent
				// disables it for the flow and SwitchToFreeWalkMode enables it again.
				mCharacterAnimationPlayer = mCharacterTrans.GetComponent<TallenorRoleIdleAnimationPlayer>();
				if(mCharacterAnimationPlayer == null)
				{
					mCharacterAnimationPlayer = mCharacterTrans.gameObject.AddComponent<TallenorRoleIdleAnimationPlayer>();
				}
				
				mCharacterPetTrans = mGameMainController.SceneCharacterPetTrans;
			}
		}
	}

	/// <summary>
	/// Level loaded by Init; Clean replaces it by loading the level named Empty.
	/// </summary>
	public string weddingLevelName = "Church";

	protected override void Init ()
	{
		base.Init();
		
		mData = GameData.SharedData;
		
		// A non-additive LoadLevel replaces the currently loaded level with the church level.
		Application.LoadLevel(weddingLevelName);
	}
	
	protected override void Clean ()
	{
		// The level is swapped out before base.Clean runs, so the church objects are dropped as
		// this scene cleans up.
		Application.LoadLevel("Empty");
		
		base.Clean();
	}
	
	protected override void InitSceneElementTypes()
	{
		base.InitSceneElementTypes();
		
		// Adds UI and Content to whatever element types the base already claims, so InitUI and
		// InitContent take part.
		mOwnedSceneElementTypes |= SceneElementType.UI | SceneElementType.Content;
	}
	
	/// <summary>
	/// Filled by RecordInitSceneInfos and written back by ResumeInitSceneInfos, because the flow
	/// controller and the follow camera both move the camera and character root.
	/// </summary>
	private Vector3 mMainCameraOriginPos;
	private Quaternion mMainCameraOriginRotation;
	private Vector3 mCharacterRootOriginPos;
	private Vector3 mCharacterRootOriginScale;
	
	// record the init scene objects informations.
	//************************
	protected override void RecordInitSceneInfos ()
	{
		base.RecordInitSceneInfos();
		
		mMainCameraOriginPos = mMainCamera.transform.localPosition;
		mMainCameraOriginRotation = mMainCamera.transform.localRotation;
		
		mCharacterRootOriginPos = mCharacterRootTrans.localPosition;
		mCharacterRootOriginScale = mCharacterRootTrans.localScale;
	}

	// resume the init scene objects informations.
	//************************
	protected override void ResumeInitSceneInfos ()
	{
		// Unlike the recording step, both transforms are null-checked here; camera scale is reset
		// to one since it was never recorded.
		if(mMainCamera != null)
		{
			mMainCamera.transform.localPosition = mMainCameraOriginPos;
			mMainCamera.transform.localRotation = mMainCameraOriginRotation;
			mMainCamera.transform.localScale = Vector3.one;
		}
		
		if(mCharacterRootTrans != null)
		{
			mCharacterRootTrans.localPosition = mCharacterRootOriginPos;
			mCharacterRootTrans.localScale = mCharacterRootOriginScale;
		}
		
		base.ResumeInitSceneInfos();
	}

	protected override bool IsSceneReadyForExit
	{
		get
		{
			// Exit waits while a scene interaction is running; PlayEnd interrupts it so this can
			// become false.
			if(mInteractionIsProcessing)
				return false;
			
			return base.IsSceneReadyForExit;
		}
	}

	/// <summary>
	/// Matched by exact Transform.name: the two hand names in the main character's hierarchy, the
	/// bridegroom name in the Bridegroom role object.
	/// </summary>
	public string roleFollowMainCharacterHandLeftBoneName = "doll L Hand";
	public string roleFollowMainCharacterHandRightBoneName = "doll R Hand";
	public string roleFollowBridegroomBoneName = "xinlang L Hand";
	/// <summary>
	/// Loaded once in ShowRingPanel and given to ring panel sprites that have no atlas.
	/// </summary>
	public string needMatchedUIAtlasResourceName = "uiatlas_wedding_ring";
	public string screenshotCaptureObjectPrefabName = "common_screenshot_capture";

	/// <summary>
	/// Runs the scripted flow; AnimFlowPlay also receives the main camera, so the camera follow
	/// stays disabled while it plays.
	/// </summary>
	private TallenorSceneRoleAnimationFlowController mAnimFlowController;
	private List<TallenorSceneRoleAnimFlowClipInfo[]> mCurrAnimFlowInfos;
	private GameWeddingFlowClipType mCurrFlowClipType;
	private TallenorAnimationFlowRole[] mAnimFlowRoles;
	
	private TallenorSceneObjectFollow mCameraFollow;
	private NavMeshAgent mCharacterRootAgent;
	/// <summary>
	/// Walking is set by MoveCharacterRootToPosition and cleared by PlayUpdate on arrival. Stopping
	/// is set when an expected interaction's trigger is reached mid-walk, so PlayUpdate waits for
	/// zero velocity before triggering it.
	/// </summary>
	private bool mCharacterIsWalking;
	private bool mCharacterIsStoping;

	/// <summary>
	/// Prepares the character, spawns roles, builds the flow role list, configures agent, camera
	/// follow and scene interactions, then starts the wedding flow. CleanContent reverses each of
	/// these steps.
	/// </summary>
	protected override void InitContent ()
	{
		base.InitContent();
		
		mCharacterRootTrans.gameObject.SetActive(true);
		
		mCharacterTrans.localPosition = Vector3.zero;
		mCharacterTrans.localRotation = Quaternion.identity;
		mCharacterTrans.localScale = Vector3.one;
		
		// Auto yaw is switched off here and back on in CleanContent, so the root's rotation is
		// left to the flow, the agent and the mode switches.
		mCharacterRootTrans.GetComponent<WindowAutoYaw>().enabled = false;
		
		mCharacterAnimationPlayer.enabled = false;
		mCharacterTrans.gameObject.SetActive(true);
		
		// The shadow is hidden for this scene and shown again in CleanContent.
		mCharacterShadow = mCharacterTrans.GetComponentInChildren<TallenorSceneObjectShadow>();
		mCharacterShadow.gameObject.SetActive(false);
		
		mCharacterPetTrans.GetComponent<TallenorRoleIdleAnimationPlayer>().enabled = true;
		
		// Must run before the flow roles are built, since it fills mRoleObjects, which the loop
		// below reads.
		InitWeddingRoles();
		
		mAnimFlowController = GetComponent<TallenorSceneRoleAnimationFlowController>();
		if(mAnimFlowController == null)
		{
			mAnimFlowController = gameObject.AddComponent<TallenorSceneRoleAnimationFlowController>();
		}
		
		// Index 0 is the main character and index i is the role of roleTypes[i-1]; with three role
		// types the array has four entries.
		mAnimFlowRoles = new TallenorAnimationFlowRole[roleTypes.Length + 1];
		
		mAnimFlowRoles[0] = new TallenorAnimationFlowRole(mCharacterTrans.gameObject, mData.CharacterRootBoneName);
		
		for(int i=1; i<mAnimFlowRoles.Length; i++)
		{
			GameWeddingContentType contentType = roleTypes[i-1];
			// Cast to GameWeddingRolePackInfo for every role type, the ring included, to get the
			// root bone name.
			GameWeddingRolePackInfo rolePackInfo = (GameWeddingRolePackInfo)mData.WeddingContentPackInfo(contentType);
			
			mAnimFlowRoles[i] = new TallenorAnimationFlowRole(mRoleObjects[contentType], rolePackInfo.RootBoneName);
		}
		
		mCurrFlowClipType = GameWeddingFlowClipType.None;
		
		mCharacterRootAgent = mCharacterRootTrans.GetComponent<NavMeshAgent>();
		if(mCharacterRootAgent == null)
		{
			mCharacterRootAgent = mCharacterRootTrans.gameObject.AddComponent<NavMeshAgent>();
		}
		
		// The agent is configured now but left disabled; while enabled it drives the root's
		// position, so it is only switched on in free walk.
		mCharacterRootAgent.radius = 1.6f;
		mCharacterRootAgent.speed = 4;
		mCharacterRootAgent.angularSpeed = 360;
		
		mCharacterRootAgent.enabled = false;
		
		mCameraFollow = mMainCamera.GetComponent<TallenorSceneObjectFollow>();
		if(mCameraFollow == null)
		{
			mCameraFollow = mMainCamera.gameObject.AddComponent<TallenorSceneObjectFollow>();
		}
		
		// Follows the root with a target offset 4 units up, keeps distance between 10 and 100 and
		// elevation between 0 and 85 degrees, and treats layer 12 as obstruction; taps raycast
		// against layer 12 too.
		mCameraFollow.SetFollowTarget(mCharacterRootTrans, new Vector3(0f, 4f, 0f));
		mCameraFollow.followDistanceMin = 10f;
		mCameraFollow.followDistanceMax = 100f;
		mCameraFollow.rotationElevationAngleMax = 85f;
		mCameraFollow.rotationElevationAngleMin = 0f;
		mCameraFollow.obstructionLayerMask = 1 << 12;
		
		// Disabled until free walk so it does not fight the flow controller for the camera.
		mCameraFollow.enabled = false;
		
		mWeddingFlowIsPlayed = false;
		
		mEnvironmentRootObj = GameObject.FindWithTag("Environment");
		// Interactions under the object tagged Environment report to OnSceneInteractionFnished and
		// get the character root as their target. Role-animation interactions look up their
		// targetRoleType in mRoleObjects, so that type must be listed in roleTypes or the lookup
		// throws.
		mSceneInteractions = mEnvironmentRootObj.GetComponentsInChildren<GameSceneContentInteraction>();
		foreach(GameSceneContentInteraction si in mSceneInteractions)
		{
			si.onInteractionFinished += OnSceneInteractionFnished;
			si.targetTrans = mCharacterRootTrans;
			
			if(si is GameSceneContentInteractionPlayRoleAnimation)
			{
				GameSceneContentInteractionPlayRoleAnimation anim = (GameSceneContentInteractionPlayRoleAnimation)si;
				anim.roleAnim = mRoleObjects[anim.targetRoleType].animation;
				anim.mainCharacterAnim = mCharacterTrans.animation;
			}
			else if(si is GameSceneContentInteractionPresentHiddenDress)
			{
				GameSceneContentInteractionPresentHiddenDress hd = (GameSceneContentInteractionPresentHiddenDress)si;
				// Requires a Bridegroom entry in roleTypes, as InitWeddingRoles does.
				hd.bridegroomObject = mRoleObjects[GameWeddingContentType.Bridegroom];
			}
		}
		
		// mPlayStatus is not FreeWalk at this point, so the coroutine skips the white fade.
		StartCoroutine(SwitchToWeddingFlowMode());
	}
	
	/// <summary>
	/// Parallel arrays: roleObjectPrefabs[i] is spawned for roleTypes[i]. A repeated type makes
	/// Dictionary.Add throw.
	/// </summary>
	public GameWeddingContentType[] roleTypes;
	public GameObject[] roleObjectPrefabs;
	private Dictionary<GameWeddingContentType, GameObject> mRoleObjects;
	private GameObject mRoleRingObj;
	private Transform mRoleFollowMainCharacterHandLeftBoneTrans;
	private Transform mRoleFollowMainCharacterHandRightBoneTrans;
	private Transform mRoleFollowBridegroomBoneTrans;
	
	/// <summary>
	/// Spawns one inactive object per role type under the character root and finds the three follow
	/// bones used later by BindRolesToCharacterBone.
	/// </summary>
	private void InitWeddingRoles()
	{
		mRoleObjects = new Dictionary<GameWeddingContentType, GameObject>();
		
		for(int i=0; i<roleTypes.Length; i++)
		{
			GameWeddingContentType roleType = roleTypes[i];
			
			GameObject roleObj = null;
			
			// Non-ring roles load their currently selected model now; the ring starts as the bare
			// prefab and gets its model in ShowRingPanel.
			if(roleType != GameWeddingContentType.Ring)
			{
				GameWeddingRoleInfo roleInfo = (GameWeddingRoleInfo)mData.WeddingSelectedContentInfo(roleType, true);
				
				roleObj = InstanceSceneRole(mCharacterRootTrans.gameObject, roleObjectPrefabs[i], roleInfo);
			}
			else
			{
				roleObj = InstanceSceneRole(mCharacterRootTrans.gameObject, roleObjectPrefabs[i], null);
				mRoleRingObj = roleObj;
			}
			
			mRoleObjects.Add(roleType, roleObj);
		}
		
		// Inactive transforms are searched too. The right-hand bone is only looked for after the
		// left one is found, so it is matched only among transforms later in traversal order; the
		// loop breaks once both are set.
		Transform[] transList = mCharacterTrans.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in transList)
		{
			if(mRoleFollowMainCharacterHandLeftBoneTrans == null)
			{
				if(t.name == roleFollowMainCharacterHandLeftBoneName)
				{
					mRoleFollowMainCharacterHandLeftBoneTrans = t;
				}
			}
			else if(mRoleFollowMainCharacterHandRightBoneTrans == null)
			{
				if(t.name == roleFollowMainCharacterHandRightBoneName)
				{
					mRoleFollowMainCharacterHandRightBoneTrans = t;
				}
			}
			else
			{
				break;
			}
		}
		
		
		// Takes the first transform with the bridegroom bone name; the bone stays null if none
		// matches.
		transList = mRoleObjects[GameWeddingContentType.Bridegroom].GetComponentsInChildren<Transform>(true);
		foreach(Transform t in transList)
		{
			if(t.name == roleFollowBridegroomBoneName)
			{
				mRoleFollowBridegroomBoneTrans = t;
				break;
			}
		}
		
		transList = null;
	}

	protected override void CleanContent ()
	{
		// Status is cleared first so handlers that check it do nothing during teardown, such as
		// OnRingPanelClosed below not restarting the flow.
		mPlayStatus = PlayStatus.None;
		
		if(mSceneInteractions != null)
		{
			foreach(GameSceneContentInteraction si in mSceneInteractions)
			{
				if(si != null)
				{
					si.onInteractionFinished -= OnSceneInteractionFnished;
				}
			}
		}
		mEnvironmentRootObj = null;
		
		// Closes and destroys an open ring panel; with no panel the call returns at once.
		OnRingPanelClosed(mRingPanel);
		
		if(mCharacterRootAgent != null)
		{
			Destroy(mCharacterRootAgent);
			mCharacterRootAgent = null;
		}
		if(mCameraFollow != null)
		{
			Destroy(mCameraFollow);
			mCameraFollow = null;
		}
		
		// Stops and unloads any flow clip on the character's audio source before the default
		// background music is restored.
		StopAnimFlowAudio();
		
		if(mGameMainController != null)
		{
			mGameMainController.PlayBgMusic(mData.BgMusicResourceName(GameBgMusicType.Default), true);
		}
		
		mCurrFlowClipType = GameWeddingFlowClipType.None;
		if(mAnimFlowController != null)
		{
			mAnimFlowController.AnimFlowStop();
			mAnimFlowController = null;
		}
		mAnimFlowRoles = null;
		
		// Destroys every spawned role wherever it is now parented: under the root, on a bone or
		// under the content root.
		if(mRoleObjects != null)
		{
			foreach(GameObject roleObj in mRoleObjects.Values)
			{
				if(roleObj != null)
				{
					Destroy(roleObj);
				}
			}
			mRoleObjects = null;
		}
		
		// Restores the shared character for other scenes: idle player and auto yaw on, root
		// hidden, character and shadow visible.
		if(mCharacterAnimationPlayer != null)
		{
			mCharacterAnimationPlayer.enabled = true;
		}
		if(mCharacterRootTrans != null)
		{
			mCharacterRootTrans.GetComponent<WindowAutoYaw>().enabled = true;
			mCharacterRootTrans.gameObject.SetActive(false);
		}
		if(mCharacterTrans != null)
		{
			mCharacterTrans.gameObject.SetActive(true);
		}
		if(mCharacterShadow != null)
		{
			mCharacterShadow.gameObject.SetActive(true);
		}
		
		base.CleanContent();
	}

	/// <summary>
	/// The replay panel is the first UIDressPanel under the UI root; every sprite ID button is
	/// routed to the click and press handlers, which dispatch on buttonId.
	/// </summary>
	protected override void InitUI ()
	{
		base.InitUI();
		
		mReplayPanel = mUiRootTrans.GetComponentInChildren<UIDressPanel>();
		
		GameUISpriteIDButton[] buttons = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
		foreach(GameUISpriteIDButton button in buttons)
		{
			button.onWidgetClicked += OnSpriteButtonClicked;
			button.onWidgetPressed += OnSpriteButtonPressed;
		}
		
		mGameScreenshotCapture = null;
		mIsScreenshotCapturing = false;
	}

	/// <summary>
	/// The capture object is non-null while a screenshot is in progress; the flag blocks buttons
	/// and scene touch and makes back events go to the capture instead.
	/// </summary>
	private GameScreenshotCapture mGameScreenshotCapture;
	private bool mIsScreenshotCapturing;

	private GameObject mEnvironmentRootObj;
	/// <summary>
	/// With music off, stops the environment's play-on-awake audio sources after the base call;
	/// other sources are left alone.
	/// </summary>
	public override void SwitchSceneSound(bool pEnabled)
	{
		base.SwitchSceneSound(pEnabled);
		
		if(mEnvironmentRootObj != null)
		{
			if(!mMainController.MusicIsOn)
			{
				AudioSource[] audios = mEnvironmentRootObj.GetComponentsInChildren<AudioSource>();
				if(audios != null)
				{
					foreach(AudioSource a in audios)
					{
						if(a.playOnAwake)
						{
							a.Stop();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Processing is true from ProcessSceneInteraction until mCurrInteraction reports finished. A
	/// tap during that time is stored in the waiting flag and move point; mExpectedInteraction is
	/// the interaction being walked to or the queued one.
	/// </summary>
	private bool mInteractionIsProcessing;
	private GameSceneContentInteraction[] mSceneInteractions;
	private GameSceneContentInteraction mCurrInteraction;
	private bool mHasWaitingContent;
	private Vector3 mExpectedMovePoint;
	private GameSceneContentInteraction mExpectedInteraction;
	
	// Play Status update
	//****************************
	protected override void PlayUpdate ()
	{
		base.PlayUpdate();
		
		switch (mPlayStatus)
		{
		case PlayStatus.FreeWalk:
		{
			// If the expected trigger is reached while idle it fires now; while walking the agent
			// is stopped first and the interaction fires once movement ends.
			if(!mInteractionIsProcessing && !mCharacterIsStoping)
			{
				if(mExpectedInteraction != null && mExpectedInteraction.IsTriggerLocationReached)
				{
					if(!mCharacterIsWalking)
					{
						ProcessSceneInteraction(mExpectedInteraction);
						mExpectedInteraction = null;
					}
					else
					{
						mCharacterIsStoping = true;
						mCharacterRootAgent.Stop();
					}
				}
			}
			
			if(mCharacterIsWalking)
			{
				if(!mCharacterRootAgent.pathPending)
				{
					// Arrival is either zero remaining distance or, after a requested stop, zero
					// velocity; either way idle animation resumes and any expected interaction is
					// triggered.
					if(mCharacterRootAgent.remainingDistance <= 0f || (mCharacterIsStoping && mCharacterRootAgent.velocity == Vector3.zero))
					{
						mCharacterAnimationPlayer.UpdateAnimationDatas(mData.CharacterFreeIdleAnimationData);
						mCharacterIsWalking = false;
						mCharacterIsStoping = false;
						
						if(mExpectedInteraction != null)
						{
							ProcessSceneInteraction(mExpectedInteraction);
							mExpectedInteraction = null;
						}
					}
				}
			}
		}
			break;
		}
	}
	
	// Play Status end, prepare for exit scene.
	//************************
	protected override void PlayEnd ()
	{
		// Status is set to None before interrupting, so OnSceneInteractionFnished, whenever it
		// runs, returns before showing the replay panel or replaying a waiting tap.
		mPlayStatus = PlayStatus.None;
		
		if(mInteractionIsProcessing)
		{
			mCurrInteraction.InterruptInteraction();
		}
		
		base.PlayEnd();
	}

	public override bool ProcessBackEvent ()
	{
		if(base.ProcessBackEvent())
			return true;
		
		// Outside WeddingFlow and FreeWalk the back event is not consumed, including during
		// SwitchMode. Inside them it is always consumed: forwarded to an active capture, otherwise
		// the scene switches to Dress.
		if(mSceneStatus != SceneStatus.ScenePlay)
			return false;
		
		if(mPlayStatus != PlayStatus.WeddingFlow && mPlayStatus != PlayStatus.FreeWalk)
			return false;
		
		if(mIsScreenshotCapturing)
		{
			if(mGameScreenshotCapture != null)
			{
				mGameScreenshotCapture.ProcessBackEvent();
			}
		}
		else
		{
			GameMainController.SharedController.WillSwitchNextScene(GameSceneId.Dress);
			
			PlayEnd();
		}
		
		return true;
	}

	private void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if(mPlayStatus != PlayStatus.WeddingFlow && mPlayStatus != PlayStatus.FreeWalk)
			return;
		if(mIsScreenshotCapturing)
			return;
		
		GameUISpriteIDButton button = (GameUISpriteIDButton)pButton;
		switch (button.buttonId)
		{
		case GameButtonId.Common_Back:
		{
			GameMainController.SharedController.WillSwitchNextScene(GameSceneId.Dress);
			
			PlayEnd();
		}
			break;
		// Only one capture exists at a time. The flow is paused while capturing and
		// OnScreenshotProcessFinished unpauses it.
		case GameButtonId.Common_Shoot:
		{
			if(mGameScreenshotCapture != null)
				break;
			
			GameObject o = Instantiate(Resources.Load(screenshotCaptureObjectPrefabName)) as GameObject;
			if(o != null)
			{
				mGameScreenshotCapture = o.GetComponent<GameScreenshotCapture>();
				mGameScreenshotCapture.onScreenshotProcessFinished += OnScreenshotProcessFinished;
				
				if(mPlayStatus == PlayStatus.WeddingFlow)
				{
					mAnimFlowController.AnimFlowPause(true);
				}
				
				mIsScreenshotCapturing = true;
			}
		}
			break;
		case GameButtonId.Wedding_Replay:
		{
			// Replay is accepted only in free walk while the replay panel is shown;
			// ProcessSceneInteraction hides that panel, so it cannot interrupt a running
			// interaction.
			if(mPlayStatus == PlayStatus.FreeWalk && mReplayPanel.IsShowed)
			{
				StartCoroutine(SwitchToWeddingFlowMode());
			}
		}
			break;
		}
	}
	
	private void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		if(mPlayStatus != PlayStatus.WeddingFlow && mPlayStatus != PlayStatus.FreeWalk)
			return;
		if(mIsScreenshotCapturing)
			return;
		
		pButton.Pressed = pIsDown;
	}
	
	protected override void InitSceneGestureTypes()
	{
		base.InitSceneGestureTypes();
		
		mValidGestureTypes |= TallenorGestureType.Tap | TallenorGestureType.Drag | TallenorGestureType.Pinch;
	}
	
	protected override bool AllowSceneTouch
	{
		get
		{
			// Touch is accepted only in free walk and not while a screenshot is being taken.
			if(mPlayStatus != PlayStatus.FreeWalk || mIsScreenshotCapturing)
				return false;
			return base.AllowSceneTouch;
		}
	}
	
	protected override bool ProcessSceneTapAfterBase (TapGesture pTapGesture)
	{
		if(base.ProcessSceneTapAfterBase(pTapGesture))
			return true;
		
		Ray ray = mMainCamera.ScreenPointToRay(pTapGesture.Position);
		RaycastHit hitInfo;
		
		// Casts up to the camera's far clip plane against layers 12 and 13;
		// BindRolesToCharacterBone puts free-standing roles on layer 13. Any hit consumes the tap;
		// a miss returns false.
		if(Physics.Raycast(ray, out hitInfo, mMainCamera.farClipPlane, (1 << 13) | (1 << 12)))
		{
			GameSceneContentInteraction hitInteraction = hitInfo.transform.GetComponent<GameSceneContentInteraction>();

			// A tap during an interaction is queued and the running one interrupted;
			// OnSceneInteractionFnished then replays the stored point and interaction.
			if(mInteractionIsProcessing)
			{
				mExpectedInteraction = hitInteraction;
				mExpectedMovePoint = hitInfo.point;
				mHasWaitingContent = true;
				
				mCurrInteraction.InterruptInteraction();
			}
			else
			{
				mExpectedInteraction = null;
				
				ProcessSceneHitContent(hitInfo.point, hitInteraction);
			}
			return true;
		}
		
		return false;
	}
	
	protected override bool ProcessSceneDragAfterBase (DragGesture pDragGesture)
	{
		if(base.ProcessSceneDragAfterBase(pDragGesture))
			return true;
		
		switch(pDragGesture.Phase)
		{
		case ContinuousGesturePhase.Updated:
		{
			// Halves the drag and flips its vertical part: a delta of (10, 4) rotates the camera
			// by (5, -2). Drags are consumed in every phase.
			Vector2 delta = pDragGesture.DeltaMove * 0.5f;
			delta.y = -delta.y;
			
			mCameraFollow.Rotate(delta);
		}
			break;
		}
		
		return true;
	}
	
	protected override bool ProcessScenePinchAfterBase(PinchGesture pPinchGesture)
	{
		if(base.ProcessScenePinchAfterBase(pPinchGesture))
			return true;
		
		switch(pPinchGesture.Phase)
		{
		case ContinuousGesturePhase.Updated:
		{
			// A pinch delta of 8 becomes a zoom of -4.
			mCameraFollow.Zoom(-pPinchGesture.Delta * 0.5f);
		}
			break;
		}
		
		return true;
	}

	/// <summary>
	/// Clears the capture state, asks the main controller to clean assets, and resumes the flow
	/// only if it is still playing.
	/// </summary>
	private void OnScreenshotProcessFinished()
	{
		mGameScreenshotCapture = null;
		
		mGameMainController.RequestCleanAssets();
		
		mIsScreenshotCapturing = false;
		
		if(mPlayStatus == PlayStatus.WeddingFlow)
		{
			mAnimFlowController.AnimFlowPause(false);
		}
	}

	/// <summary>
	/// Resets to the start of the flow. Coming from free walk (replay), it hides the replay panel,
	/// fades to white and waits for the fade, disables follow and agent, and moves roles back under
	/// the root. From InitContent there is no fade.
	/// </summary>
	private IEnumerator SwitchToWeddingFlowMode()
	{
		bool isFading = (mPlayStatus == PlayStatus.FreeWalk);
		
		mPlayStatus = PlayStatus.SwitchMode;
		
		if(isFading)
		{
			mReplayPanel.Disappear();
			
			yield return StartCoroutine(mGameMainController.MainScreenMask.FadeMask(Color.white, 1f));
			
			mCameraFollow.enabled = false;
			mCharacterRootAgent.enabled = false;
			
			UnbindRolesFromCharacterBone();
		}
		
		// The agent is already disabled here, so setting the root's pose directly is not
		// overridden by navigation.
		mCharacterRootTrans.localPosition = Vector3.zero;
		mCharacterRootTrans.localRotation = Quaternion.identity;
		mCharacterRootTrans.localScale = Vector3.one;
		
		mCharacterAnimationPlayer.enabled = false;
		// Every flow role and the pet are hidden before the first clip starts.
		foreach(TallenorAnimationFlowRole role in mAnimFlowRoles)
		{
			role.RoleObject.SetActive(false);
		}
		mCharacterPetTrans.gameObject.SetActive(false);
		
		
		if(isFading)
		{
			// The fade back to transparent white is not awaited, so the flow starts while the mask
			// clears.
			mGameMainController.ScreenFadeMask(new Color(1f, 1f, 1f, 0f), 1f);
		}
		
		AnimFlowStart(GameWeddingFlowClipType.HunLiQian);
		
		if(!mWeddingFlowIsPlayed)
		{
			// Uses up one invitation per InitContent, not per replay.
			mData.InvitationAddRemainingTimes(-1);
			mWeddingFlowIsPlayed = true;
		}
		
		mPlayStatus = PlayStatus.WeddingFlow;
	}

	/// <summary>
	/// Adds the prefab as a child of pParent, loads the role model when info is given, and returns
	/// the object stopped and inactive. AlwaysAnimate keeps it animating when off screen.
	/// </summary>
	private GameObject InstanceSceneRole(GameObject pParent, GameObject pBasicPrefab, GameWeddingRoleInfo pRoleInfo)
	{
		GameObject roleObj = TallenorGlobalDefs.AddChild(pParent, pBasicPrefab);
		
		if(pRoleInfo != null)
		{
			mGameMainController.LoadGameObjectModel(roleObj, pRoleInfo.ResourceName);
		}
		
		roleObj.animation.cullingType = AnimationCullingType.AlwaysAnimate;
		roleObj.animation.Stop();
		roleObj.SetActive(false);
		
		return roleObj;
	}

	/// <summary>
	/// Records the clip type, fetches its clip info sets from the data, and applies per-type audio
	/// and effects. It then plays one set picked at random; with three sets Random.Range(0, 3)
	/// gives 0, 1 or 2, so the list must hold at least one entry.
	/// </summary>
	private void AnimFlowStart(GameWeddingFlowClipType pAnimFlowClipType)
	{
		mCurrFlowClipType = pAnimFlowClipType;
		
		mCurrAnimFlowInfos = mData.AvailableRoleAnimFlowClipInfos(mCurrFlowClipType);
		
		switch (mCurrFlowClipType)
		{
		case GameWeddingFlowClipType.HunLiQian:
			// The first clip switches background music; CleanContent and SwitchToFreeWalkMode
			// switch it back to the default.
			mGameMainController.PlayBgMusic(mData.BgMusicResourceName(GameBgMusicType.WeddingFlow), true);
			break;
		case GameWeddingFlowClipType.ZouLu:
			PlayAnimFlowAudio(mData.WeddingFlowWalkAudioResourceName);
			break;
		case GameWeddingFlowClipType.HunLiHou_Huishou:
		{
			PlayAnimFlowAudio(mData.WeddingFlowHandclapAudioResourceName);
			
			// Picks one celebration effect at random, so celebrationParticleEffectResNames must be
			// non-empty. With music off its audio sources are stopped and prevented from playing
			// on awake.
			string resName = celebrationParticleEffectResNames[Random.Range(0, celebrationParticleEffectResNames.Length)];
			mCelebrationParticleEffectObj = Instantiate(Resources.Load(resName, typeof(GameObject))) as GameObject;
			
			if(!mMainController.MusicIsOn && mCelebrationParticleEffectObj != null)
			{
				AudioSource[] audios = mCelebrationParticleEffectObj.GetComponentsInChildren<AudioSource>();
				if(audios != null)
				{
					foreach(AudioSource a in audios)
					{
						a.playOnAwake = false;
						a.Stop();
					}
				}
			}
		}
			break;
		}
		
		mAnimFlowController.AnimFlowPlay(mAnimFlowRoles, mMainCamera, mCurrAnimFlowInfos[Random.Range(0, mCurrAnimFlowInfos.Count)], false, false, OnAnimFlowEnd, OnAnimFlowClipChanged);
	}

	/// <summary>
	/// Chains the flow: HunLiQian to ZouLu to HunLiHou_JieZhiQian, then the ring panel, whose
	/// closing starts HunLiHou_JieZhiHou, then HunLiHou_Huishou and free walk. Outside WeddingFlow
	/// it does nothing, so ends caused by stopping the flow are ignored.
	/// </summary>
	private void OnAnimFlowEnd()
	{
		if(mPlayStatus != PlayStatus.WeddingFlow)
			return;
		
		switch (mCurrFlowClipType)
		{
		case GameWeddingFlowClipType.HunLiQian:
			AnimFlowStart(GameWeddingFlowClipType.ZouLu);
			break;
		case GameWeddingFlowClipType.ZouLu:
			// The walking audio is stopped before the next clip, which plays none of its own.
			StopAnimFlowAudio();

			AnimFlowStart(GameWeddingFlowClipType.HunLiHou_JieZhiQian);
			break;
		case GameWeddingFlowClipType.HunLiHou_JieZhiQian:
			ShowRingPanel();
			break;
		case GameWeddingFlowClipType.HunLiHou_JieZhiHou:
			AnimFlowStart(GameWeddingFlowClipType.HunLiHou_Huishou);
			break;
		case GameWeddingFlowClipType.HunLiHou_Huishou:
		{
			StopAnimFlowAudio();

			// Cleared before switching modes so the finished flow holds no current clip type.
			mCurrFlowClipType = GameWeddingFlowClipType.None;
			
			StartCoroutine(SwitchToFreeWalkMode());
		}
			break;
		}
	}

	/// <summary>
	/// Plays a clip on the main character's AudioSource; it silently does nothing when music is
	/// off, the source is missing or the resource fails to load.
	/// </summary>
	private void PlayAnimFlowAudio(string pAudioResName, bool pIsLooped=false)
	{
		if(!mMainController.MusicIsOn)
			return;
		
		AudioSource audioSource = mCharacterTrans.audio;
		if(audioSource == null)
			return;
		
		AudioClip audioClip = Resources.Load(pAudioResName, typeof(AudioClip)) as AudioClip;
		if(audioClip == null)
			return;
		
		audioSource.clip = audioClip;
		audioSource.loop = pIsLooped;
		audioSource.Play();
	}

	/// <summary>
	/// Stops, resets looping and unloads the current clip; without a clip it returns early, so
	/// extra calls do nothing.
	/// </summary>
	private void StopAnimFlowAudio()
	{
		if(mCharacterTrans == null)
			return;
		
		AudioSource audioSource = mCharacterTrans.audio;
		if(audioSource == null)
			return;
		
		if(audioSource.clip == null)
			return;
		
		audioSource.Stop();
		audioSource.loop = false;
		
		Resources.UnloadAsset(audioSource.clip);
		audioSource.clip = null;
	}
	
	/// <summary>
	/// Passed to AnimFlowPlay as the clip-change callback; the camera-switch flag is ignored.
	/// </summary>
	private void OnAnimFlowClipChanged(bool pCanSwitchCamera)
	{
		
	}
	
	/// <summary>
	/// Reverses the binding: stops each role's idle player, moves it back under the character root
	/// with an identity local pose, and stops its animation.
	/// </summary>
	private void UnbindRolesFromCharacterBone()
	{
		foreach(GameObject roleObj in mRoleObjects.Values)
		{
			TallenorRoleIdleAnimationPlayer roleAnimPlayer = roleObj.GetComponent<TallenorRoleIdleAnimationPlayer>();
			if(roleAnimPlayer != null)
			{
				roleAnimPlayer.StopAnimation();
				roleAnimPlayer.enabled = false;
			}
			
			roleObj.transform.parent = mCharacterRootTrans;
			roleObj.transform.localPosition = Vector3.zero;
			roleObj.transform.localRotation = Quaternion.identity;
			roleObj.transform.localScale = Vector3.one;
			
			roleObj.animation.Stop();
		}
	}

	public string[] celebrationParticleEffectResNames;
	private GameObject mCelebrationParticleEffectObj;
	
	/// <summary>
	/// Coming from the flow, fades to white and waits, stops the flow, hides its roles and removes
	/// the celebration effect. It then binds roles to the character and enables free-walk control.
	/// </summary>
	private IEnumerator SwitchToFreeWalkMode()
	{
		bool isFading = (mPlayStatus == PlayStatus.WeddingFlow);
		
		mPlayStatus = PlayStatus.SwitchMode;
		
		if(isFading)
		{
			yield return StartCoroutine(mGameMainController.MainScreenMask.FadeMask(Color.white, 1f));
			
			mAnimFlowController.AnimFlowStop();
			
			foreach(TallenorAnimationFlowRole role in mAnimFlowRoles)
			{
				role.RoleObject.SetActive(false);
			}
			
			
			
			if(mCelebrationParticleEffectObj != null)
			{
				Destroy(mCelebrationParticleEffectObj);
				mCelebrationParticleEffectObj = null;
			}
		}
		
		// Waits for binding, which itself waits a frame, so roles are attached before the agent
		// and camera follow start.
		yield return StartCoroutine(BindRolesToCharacterBone());
		
		mCharacterRootAgent.enabled = true;
		
		mCharacterAnimationPlayer.UpdateAnimationDatas(mData.CharacterFreeIdleAnimationData);
		mCharacterAnimationPlayer.enabled = true;
		
		// The camera is put at a fixed local pose before the follow component is enabled and takes
		// over.
		mMainCamera.transform.localPosition = new Vector3(9f, 10f, 22f);
		mMainCamera.transform.localRotation = Quaternion.identity;
		mMainCamera.transform.localScale = Vector3.one;
		
		mCameraFollow.enabled = true;
		
		mCharacterPetTrans.gameObject.SetActive(true);
		
		mReplayPanel.Appear();
		
		if(isFading)
		{
			mGameMainController.ScreenFadeMask(new Color(1f, 1f, 1f, 0f), 1f);
		}
		
		mGameMainController.PlayBgMusic(mData.BgMusicResourceName(GameBgMusicType.Default), true);
		
		// Status changes to FreeWalk only at the end, so touch and buttons stay ignored during the
		// whole switch.
		mPlayStatus = PlayStatus.FreeWalk;
	}
	
	/// <summary>
	/// Retargets the agent every call but only switches to walk animation on the idle-to-walk
	/// transition, so a new tap mid-walk does not reapply the walk data. PlayUpdate detects
	/// arrival.
	/// </summary>
	private void MoveCharacterRootToPosition(Vector3 pPos)
	{
		mCharacterRootAgent.destination = pPos;
		
		if(!mCharacterIsWalking)
		{
			mCharacterIsWalking = true;
			
			mCharacterAnimationPlayer.UpdateAnimationDatas(mData.CharacterFreeWalkAnimationData);
		}
	}

	/// <summary>
	/// Plays the idle clips for one frame so the bones take that pose, then rewinds and stops them
	/// before roles are attached. Roles without a basic idle animation stay inactive and are
	/// skipped.
	/// </summary>
	private IEnumerator BindRolesToCharacterBone()
	{
		mCharacterTrans.gameObject.SetActive(true);
		mCharacterTrans.animation.Play(mData.CharacterFreeIdleAnimationData.AnimName);

		foreach(KeyValuePair<GameWeddingContentType, GameObject> kvpRoleObj in mRoleObjects)
		{
			GameWeddingRolePackInfo rolePackInfo = (GameWeddingRolePackInfo)mData.WeddingContentPackInfo(kvpRoleObj.Key);
			GameObject roleObj = kvpRoleObj.Value;
			
			if(rolePackInfo.SceneBasicIdleAnimationData != null)
			{
				roleObj.SetActive(true);
				roleObj.animation.Play(rolePackInfo.SceneBasicIdleAnimationData.AnimName);
			}
			else
			{
				roleObj.SetActive(false);
			}
		}
		yield return new WaitForEndOfFrame();
		
		mCharacterTrans.animation.Rewind();
		mCharacterTrans.animation.Stop();
		
		foreach(KeyValuePair<GameWeddingContentType, GameObject> kvpRoleObj in mRoleObjects)
		{
			GameObject roleObj = kvpRoleObj.Value;
			
			if(!roleObj.activeInHierarchy)
				continue;
			
			roleObj.animation.Rewind();
			roleObj.animation.Stop();
			
			GameWeddingRolePackInfo rolePackInfo = (GameWeddingRolePackInfo)mData.WeddingContentPackInfo(kvpRoleObj.Key);
			// Roles following a hand or the bridegroom are parented to the bone found in
			// InitWeddingRoles.
			switch (rolePackInfo.SceneIdleFollowType)
			{
			case GameWeddingContentIdleFollowType.MainCharacter_HandLeft:
				roleObj.transform.parent = mRoleFollowMainCharacterHandLeftBoneTrans;
				break;
			case GameWeddingContentIdleFollowType.MainCharacter_HandRight:
				roleObj.transform.parent = mRoleFollowMainCharacterHandRightBoneTrans;
				break;
			case GameWeddingContentIdleFollowType.Bridegroom:
				roleObj.transform.parent = mRoleFollowBridegroomBoneTrans;
				break;
			}
		}
		
		
		foreach(KeyValuePair<GameWeddingContentType, GameObject> kvpRoleObj in mRoleObjects)
		{
			GameWeddingRolePackInfo rolePackInfo = (GameWeddingRolePackInfo)mData.WeddingContentPackInfo(kvpRoleObj.Key);
			GameObject roleObj = kvpRoleObj.Value;
			
			if(!roleObj.activeInHierarchy)
				continue;
			
			switch (rolePackInfo.SceneIdleFollowType)
			{
			case GameWeddingContentIdleFollowType.None:
				// These roles are still children of the character root here, so the idle pose is
				// applied in its space. Assigning transform.parent keeps the world pose when they
				// move under the content root.
				roleObj.transform.localPosition = rolePackInfo.SceneIdlePosition;
				roleObj.transform.localEulerAngles = rolePackInfo.SceneIdleEulerAngles;
				roleObj.transform.parent = mContentRootTrans;
				
				// Layer 13 is in the tap raycast mask, so these free-standing roles can be tapped.
				roleObj.layer = 13;
				
				TallenorRoleIdleAnimationPlayer idlePlayer = roleObj.GetComponent<TallenorRoleIdleAnimationPlayer>();
				if(idlePlayer == null)
				{
					idlePlayer = roleObj.AddComponent<TallenorRoleIdleAnimationPlayer>();
				}
				
				idlePlayer.UpdateAnimationTargets();
				idlePlayer.UpdateAnimationDatas(rolePackInfo.SceneBasicIdleAnimationData, rolePackInfo.SceneAvailableIdleAnimationDatas, 0.3f);
				break;
			}
		}
	}

	private UIAtlas mNeedMatchedUIAtlas;
	public GameObject ringPanelRootObjectPrefab;
	public GameObject ringButtonObjectPrefab;
	private UIDressPanel mRingPanel;
	private TallenorUILockSwitchSpriteButtonWithStringID[] mRingButtons;
	private GameUISpriteIDButton mRingNextButton;

	/// <summary>
	/// Resets the ring selection to "ring_01" and reloads the ring model, then builds the panel
	/// under the UI root with one button per ring entry. A locked ring is never shown as on. Button
	/// sounds are disabled while music is off. The flow waits until the panel closes.
	/// </summary>
	private void ShowRingPanel()
	{
		mData.WeddingSelectContentInfo(GameWeddingContentType.Ring, "ring_01");
		
		mGameMainController.UnloadGameObjectModel(mRoleRingObj);

		GameWeddingRoleInfo roleInfo = (GameWeddingRoleInfo)mData.WeddingSelectedContentInfo(GameWeddingContentType.Ring, false);
		if(roleInfo != null)
		{
			mGameMainController.LoadGameObjectModel(mRoleRingObj, roleInfo.ResourceName);
		}
		
		GameObject o = TallenorGlobalDefs.AddChild(mMainController.SceneUIRootTrans.gameObject, ringPanelRootObjectPrefab);
		if(o == null)
			return;
		
		mRingPanel = o.GetComponent<UIDressPanel>();
		mRingPanel.onDressPanelDisappeared += OnRingPanelClosed;
		
		bool sndIsOn = mMainController.MusicIsOn;
		
		UIGrid grid = mRingPanel.GetComponentInChildren<UIGrid>();
		UIScrollView scrollView = mRingPanel.GetComponentInChildren<UIScrollView>();
		
		Dictionary<string, GameWeddingContentInfoBase> ringList = mData.WeddingContentInfos(GameWeddingContentType.Ring);
		foreach(KeyValuePair<string, GameWeddingContentInfoBase> kvpItem in ringList)
		{
			GameObject buttonObj = TallenorGlobalDefs.AddChild(grid.gameObject, ringButtonObjectPrefab);
			if(buttonObj == null)		continue;
			
			UIDragScrollView dragScrollView = buttonObj.GetComponent<UIDragScrollView>();
			if(dragScrollView != null)
			{
				dragScrollView.scrollView = scrollView;
			}
			
			string ringSN = kvpItem.Key;
			GameWeddingRoleInfo ringInfo = (GameWeddingRoleInfo)kvpItem.Value;
			
			TallenorUILockSwitchSpriteButtonWithStringID cb = buttonObj.GetComponent<TallenorUILockSwitchSpriteButtonWithStringID>();
			
			cb.contentData = (TallenorUISwitchSpriteButtonData)ringInfo.UiData;
			cb.StringIdentifier = ringSN;
			cb.IsLocked = ringInfo.IsLocked;
			cb.IsOn = (!ringInfo.IsLocked && ringInfo.IsSelected);
			
			// Unlocked rings get a leading underscore: a locked "ring_02" is named "button [ring]
			// - ring_02", an unlocked one "_button [ring] - ring_02".
			cb.name = ((cb.IsLocked ? string.Empty : "_") + "button [ring] - " + ringSN);
			
			cb.onWidgetClicked += OnRingButtonClicked;
			cb.onWidgetPressed += OnRingButtonPressed;
			
			if(!sndIsOn)
			{
				UIPlaySound ps = cb.GetComponent<UIPlaySound>();
				if(ps != null)
				{
					ps.enabled = false;
				}
			}
		}
		
		// Collected back from the grid so OnRingButtonClicked and OnRingPanelClosed can reach
		// every button.
		mRingButtons = grid.GetComponentsInChildren<TallenorUILockSwitchSpriteButtonWithStringID>();
		grid.repositionNow = true;
		
		mRingNextButton = mRingPanel.GetComponentInChildren<GameUISpriteIDButton>();
		mRingNextButton.onWidgetClicked += OnRingNextButtonClicked;
		mRingNextButton.onWidgetPressed += OnRingNextButtonPressed;
		
		if(!sndIsOn)
		{
			UIPlaySound ps = mRingNextButton.GetComponent<UIPlaySound>();
			if(ps != null)
			{
				ps.enabled = false;
			}
		}
		
		// The atlas is loaded once and cached across panels; only sprites with no atlas receive
		// it.
		if(mNeedMatchedUIAtlas == null)
		{
			mNeedMatchedUIAtlas = TallenorPlatformSpecialSettings.LoadResourceMatchDevice<UIAtlas>(needMatchedUIAtlasResourceName);
		}

		UISprite[] sprites = o.GetComponentsInChildren<UISprite>(true);
		if(sprites != null && sprites.Length > 0)
		{
			foreach(UISprite s in sprites)
			{
				if(s.atlas == null)
				{
					s.atlas = mNeedMatchedUIAtlas;
				}
			}
		}
		
		mRingPanel.Appear();
	}

	/// <summary>
	/// Called by the panel's disappeared event and by CleanContent. A panel other than the current
	/// one is only destroyed. The current panel's handlers are removed and the panel destroyed;
	/// during the flow the next clip then starts.
	/// </summary>
	private void OnRingPanelClosed(UIDressPanel pPanel)
	{
		if(pPanel == null)		return;
		
		if(pPanel != mRingPanel)
		{
			Destroy(pPanel.gameObject);
			return;
		}
		
		if(mRingButtons != null)
		{
			foreach(TallenorUILockSwitchSpriteButtonWithStringID rb in mRingButtons)
			{
				rb.onWidgetClicked -= OnRingButtonClicked;
				rb.onWidgetPressed -= OnRingButtonPressed;
			}
			mRingButtons = null;
		}
		
		if(mRingNextButton != null)
		{
			mRingNextButton.onWidgetClicked -= OnRingNextButtonClicked;
			mRingNextButton.onWidgetPressed -= OnRingNextButtonPressed;
		}
		
		Destroy(mRingPanel.gameObject);
		mRingPanel = null;
		
		if(mPlayStatus == PlayStatus.WeddingFlow)
		{
			AnimFlowStart(GameWeddingFlowClipType.HunLiHou_JieZhiHou);
		}
	}
	
	private void OnRingButtonClicked(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton)
	{
		if(mRingPanel == null || !mRingPanel.IsShowed)	return;
		
		TallenorUILockSwitchSpriteButtonWithStringID rb = (TallenorUILockSwitchSpriteButtonWithStringID)pButton;
		
		// Only when the data accepts the selection is exactly the clicked button turned on and the
		// ring model swapped.
		if(mData.WeddingSelectContentInfo(GameWeddingContentType.Ring, rb.StringIdentifier))
		{
			foreach(TallenorUILockSwitchSpriteButtonWithStringID b in mRingButtons)
			{
				b.IsOn = (b.StringIdentifier == rb.StringIdentifier);
			}
			
			mGameMainController.UnloadGameObjectModel(mRoleRingObj);
			
			GameWeddingRoleInfo roleInfo = (GameWeddingRoleInfo)mData.WeddingSelectedContentInfo(GameWeddingContentType.Ring, false);
			if(roleInfo != null)
			{
				mGameMainController.LoadGameObjectModel(mRoleRingObj, roleInfo.ResourceName);
			}
		}
	}
	
	private void OnRingButtonPressed(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton, bool pIsDown)
	{
		if(mRingPanel == null || !mRingPanel.IsShowed)	return;
		
		pButton.Pressed = pIsDown;
	}

	private void OnRingNextButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if(mRingPanel == null || !mRingPanel.IsShowed)	return;
		
		GameUISpriteIDButton nb = (GameUISpriteIDButton)pButton;
		// Only the Common_Next id closes the panel; the flow resumes from OnRingPanelClosed, which
		// is subscribed to onDressPanelDisappeared.
		if(nb.buttonId == GameButtonId.Common_Next)
		{
			mRingPanel.Disappear();
		}
	}

	private void OnRingNextButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		if(mRingPanel == null || !mRingPanel.IsShowed)	return;
		
		pButton.Pressed = pIsDown;
	}

	/// <summary>
	/// Finish reports from interactions other than mCurrInteraction are ignored. The processing
	/// state is cleared in every mode, but the replay panel and a queued tap are handled only in
	/// free walk.
	/// </summary>
	private void OnSceneInteractionFnished(GameSceneContentInteraction pInteraction, bool pInterrupted)
	{
		if(pInteraction != mCurrInteraction)
			return;
		
		mCurrInteraction = null;
		mInteractionIsProcessing = false;
		
		if(mPlayStatus != PlayStatus.FreeWalk)
		{
			return;
		}
		
		mReplayPanel.Appear();
		
		if(mHasWaitingContent)
		{
			mHasWaitingContent = false;
			
			// Cleared first, as a tap outside an interaction does, so an interaction out of reach
			// stays expected until the walk reaches it.
			GameSceneContentInteraction waitingInteraction = mExpectedInteraction;
			mExpectedInteraction = null;
			
			ProcessSceneHitContent(mExpectedMovePoint, waitingInteraction);
		}
	}

	/// <summary>
	/// An interaction whose trigger is already reached fires at once. Otherwise it becomes expected
	/// and the character walks to its trigger position. A hit without an interaction walks to the
	/// hit point.
	/// </summary>
	private void ProcessSceneHitContent(Vector3 pHitPoint, GameSceneContentInteraction pHitInteraction)
	{
		if(pHitInteraction != null)
		{
			if(pHitInteraction.IsTriggerLocationReached)
			{
				ProcessSceneInteraction(pHitInteraction);
			}
			else
			{
				mExpectedInteraction = pHitInteraction;
				
				MoveCharacterRootToPosition(mExpectedInteraction.TargetTriggerPosition);
			}
		}
		else
		{
			MoveCharacterRootToPosition(pHitPoint);
		}
	}

	/// <summary>
	/// mCurrInteraction is set before triggering so its finish report passes the check in
	/// OnSceneInteractionFnished; the replay panel stays hidden until then.
	/// </summary>
	private void ProcessSceneInteraction(GameSceneContentInteraction pHitInteraction)
	{
		mReplayPanel.Disappear();
		
		mInteractionIsProcessing = true;
		mCurrInteraction = pHitInteraction;
		
		mCurrInteraction.TriggerInteraction();
	}
}
