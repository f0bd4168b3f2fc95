/*
 * Drives a photo scene where the player's character can be dragged, pinched to scale and spun with
 * two fingers, shown either alone or among extra idle roles, with HUD buttons to go back, take a
 * screenshot and toggle a dress effect. Setting MainController caches the character root,
 * character and pet transforms. InitContent then builds a "multi_root" child under the character
 * root, moves the character into it, spawns the idle roles there and applies the saved mode;
 * CleanContent undoes this. The shared GameData flag PhotoIdleIsSingleMode picks single or multi
 * mode and is flipped by the switch button. While a screenshot capture is alive,
 * mScreenshotIsProcessing blocks scene touches and HUD buttons and sends back events to the
 * capture.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GamePhotoSceneManager : GameSceneManagerBase
{
	/// <summary>
	/// Resource name loaded with Resources.Load and instantiated when the Shoot button is clicked
	/// and no capture is alive.
	/// </summary>
	public string screenshotCaptureObjectPrefabName = "common_screenshot_capture";
	
	protected GameMainController mGameMainController;
	private GameData mData;
	
	private Transform mCharacterRootTrans;
	private Transform mCharacterTrans;
	/// <summary>
	/// Reset to true in PlayStart and flipped by each Photo_Effect click, so the first click shows
	/// the suit effect.
	/// </summary>
	private bool mIsDressedEffectIsShowed;
	private GameRolePetFollow mCharacterPetFollow;
	
	private GameUISpriteIDButton[] mHudButtons;
	
	private GameUISwitchSpriteIDButton mModeSwitchButton;
	
	private GameScreenshotCapture mGameScreenshotCapture;
	/// <summary>
	/// True from a successful capture instantiation until OnScreenshotProcessFinished; while set,
	/// AllowSceneTouch and AllowHudButtonTouch both return false.
	/// </summary>
	private bool mScreenshotIsProcessing;
	
	protected Vector3 mHitPointPos; // world point position of the finger
	protected Vector3 mHitPointOffset; // the offset between hit point position and character position(in world), to prevent the character from "jumping" when the user first clicks on it
	/// <summary>
	/// Set at drag start only when the picked object is the character root; later phases act on the
	/// character only while it is true, and it is the drag handler's return value.
	/// </summary>
	protected bool mIsDragCharacter;
	
	/// <summary>
	/// Created in InitContent; holds the character and the idle roles, so a two-finger drag rotates
	/// them as one group.
	/// </summary>
	private Transform mMultiRoleRootTrans;
	
	private CapsuleCollider mCharacterRootCollider;
	/// <summary>
	/// Original collider radius: restored in single mode and in CleanContent, doubled in multi mode
	/// so the wider group can be picked for dragging.
	/// </summary>
	private float mCharacterRootColliderRadius;
	
	private TallenorRoleIdleAnimationPlayer mSingleRoleIdleAnimPlayer;
	private TallenorRoleIdleAnimationPlayer mMultiRoleIdleAnimPlayer;
	/// <summary>
	/// Paired by index with multiModeIdleRolePrefabObjects; a prefab with no matching type entry
	/// keeps its own model and position and gets no shadow copy.
	/// </summary>
	public GameWeddingContentType[] multiModeIdleRoleTypes;
	public GameObject[] multiModeIdleRolePrefabObjects;
	
	private List<GameObject> mIdleRoleObjs;
	
	#region Member Functions
	
	protected GamePhotoSceneManager()
		: base()
	{	
	}
	
	/// <summary>
	/// When the controller is a GameMainController, the three transforms are cached here;
	/// InitContent uses them without null checks, so this must be set first.
	/// </summary>
	public override ITallenorSceneManagerController MainController
	{
		set
		{
			base.MainController = value;
			
			if (mMainController != null && mMainController is GameMainController)
			{
				mGameMainController = (GameMainController)mMainController;
				
				mCharacterRootTrans = mGameMainController.SceneCharacterRootTrans;
				mCharacterTrans = mGameMainController.SceneCharacterTrans;
				mCharacterPetFollow = mGameMainController.SceneCharacterPetTrans.GetComponent<GameRolePetFollow>();
			}
		}
	}
	
	protected override void InitSceneElementTypes()
	{
		base.InitSceneElementTypes();
		
		// Adds UI, Content and Background to whatever element types the base class already owns.
		mOwnedSceneElementTypes |= SceneElementType.UI | SceneElementType.Content | SceneElementType.Background;
	}
	
	protected override void Init()
	{
		base.Init();
		
		mData = GameData.SharedData;
	}
	
	protected override void InitContent()
	{
		base.InitContent();
		
		mCharacterRootTrans.gameObject.SetActive(true);
		
		mCharacterRootCollider = mCharacterRootTrans.GetComponent<CapsuleCollider>();
		mCharacterRootColliderRadius = mCharacterRootCollider.radius;
		
		// The pet's idle player is turned on, while the character's own player stays off until
		// SwitchPhotoIdleMode enables one of the two players.
		mCharacterPetFollow.GetComponent<TallenorRoleIdleAnimationPlayer>().enabled = true;
		
		mSingleRoleIdleAnimPlayer = mCharacterTrans.GetComponent<TallenorRoleIdleAnimationPlayer>();
		mSingleRoleIdleAnimPlayer.enabled = false;
		mCharacterTrans.animation.Stop();
		
		GameObject multiRootObj = TallenorGlobalDefs.AddChild(mCharacterRootTrans.gameObject, "multi_root");
		if (multiRootObj != null)
		{
			mMultiRoleRootTrans = multiRootObj.transform;
			
			mMultiRoleIdleAnimPlayer = multiRootObj.AddComponent<TallenorRoleIdleAnimationPlayer>();
			mMultiRoleIdleAnimPlayer.enabled = false;
			// The multi-role player uses the multi-role idle animation data from GameData instead
			// of the character's own data.
			mMultiRoleIdleAnimPlayer.UpdateAnimationDatas(mData.MultiRoleIdleBasicAnimationData, mData.MultiRoleIdleAvailableAnimationDatas, 0.5f);
		}
		
		// The character is moved under multi_root with an identity local transform, so it sits at
		// the group's origin and rotates with the group.
		mCharacterTrans.parent = multiRootObj.transform;
		mCharacterTrans.localPosition = Vector3.zero;
		mCharacterTrans.localRotation = Quaternion.identity;
		mCharacterTrans.localScale = Vector3.one;
		
		// The character's shadow is the template copied for each idle role below.
		TallenorSceneObjectShadow templateShadow = mCharacterTrans.GetComponentInChildren<TallenorSceneObjectShadow>();
		
		mIdleRoleObjs = new List<GameObject>(multiModeIdleRolePrefabObjects.Length);
		for (int i = 0; i < multiModeIdleRolePrefabObjects.Length; ++i)
		{
			GameObject prefabObj = multiModeIdleRolePrefabObjects[i];
			
			// Each prefab is instantiated as a child of multi_root; a null result is skipped and
			// never tracked in mIdleRoleObjs.
			GameObject instanceObj = TallenorGlobalDefs.AddChild(multiRootObj, prefabObj.name, prefabObj);
			if (instanceObj == null)
			{
				continue;
			}
			if (i < multiModeIdleRoleTypes.Length)
			{
				// A randomly selected wedding content for this role type supplies the model
				// resource loaded into the instance.
				GameWeddingRoleInfo roleInfo = (GameWeddingRoleInfo)mData.WeddingRandomSelectedContentInfo(multiModeIdleRoleTypes[i]);
				if (roleInfo != null)
				{
					mGameMainController.LoadGameObjectModel(instanceObj, roleInfo.ResourceName);
				}
				
				// Pack info supplies both the idle position and the root bone name the copied
				// shadow follows.
				GameWeddingRolePackInfo rolePackInfo = (GameWeddingRolePackInfo)mData.WeddingContentPackInfo(multiModeIdleRoleTypes[i]);
				if (rolePackInfo != null)
				{
					instanceObj.transform.localPosition = rolePackInfo.PhotoIdlePosition;
					
					GameObject shadowObj = Instantiate(templateShadow.gameObject) as GameObject;
					if (shadowObj != null)
					{
						shadowObj.name = instanceObj.name + "_shadow";
						shadowObj.transform.parent = instanceObj.transform;
						shadowObj.transform.localPosition = templateShadow.transform.localPosition;
						shadowObj.transform.localRotation = templateShadow.transform.localRotation;
						shadowObj.transform.localScale = templateShadow.transform.localScale;
						
						shadowObj.GetComponent<TallenorSceneObjectShadow>().followingRootTrans = instanceObj.transform.Find(rolePackInfo.RootBoneName);
					}
				}
			}
			// Every tracked role starts stopped and hidden; only multi mode shows them.
			instanceObj.animation.Stop();
			instanceObj.SetActive(false);
			mIdleRoleObjs.Add(instanceObj);
		}
		
		// Called after all roles are children of multi_root, so the multi-role player works on the
		// full group.
		mMultiRoleIdleAnimPlayer.UpdateAnimationTargets();
		
		// Applies the mode stored in GameData, which also enables the matching idle player.
		SwitchPhotoIdleMode(mData.PhotoIdleIsSingleMode);
	}
	
	protected override void CleanContent()
	{
		if (mIdleRoleObjs != null)
		{
			foreach (GameObject obj in mIdleRoleObjs)
			{
				if (obj != null)
				{
					GameObject.Destroy(obj);
				}
			}
		}
		
		if (mCharacterTrans != null && mCharacterRootTrans != null)
		{
			// The character must be moved back under the character root before multi_root is
			// destroyed below, or it would be destroyed along with its parent.
			mCharacterTrans.parent = mCharacterRootTrans;
			mCharacterTrans.localPosition = Vector3.zero;
			mCharacterTrans.localRotation = Quaternion.identity;
			mCharacterTrans.localScale = Vector3.one;
		}
		
		if (mCharacterRootCollider != null)
		{
			mCharacterRootCollider.radius = mCharacterRootColliderRadius;
		}
		
		if (mMultiRoleIdleAnimPlayer != null)
		{
			// Destroying the player's game object removes multi_root itself.
			GameObject.Destroy(mMultiRoleIdleAnimPlayer.gameObject);
			mMultiRoleIdleAnimPlayer = null;
		}
		
		if (mCharacterRootTrans != null)
		{
			mCharacterRootTrans.gameObject.SetActive(false);
		}
		
		base.CleanContent();
	}

    protected override void InitUI()
    {
        base.InitUI();

        // Every sprite button under the UI root gets the click and press handlers plus the
        // subclass's settings.
        mHudButtons = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
        foreach (GameUISpriteIDButton button in mHudButtons)
        {
            button.onWidgetClicked += OnSpriteButtonClicked;
            button.onWidgetPressed += OnSpriteButtonPressed;
            
            InitHudButtonSettings(button);
        }
        
        mModeSwitchButton = mUiRootTrans.GetComponentInChildren<GameUISwitchSpriteIDButton>();
        mModeSwitchButton.onWidgetClicked += OnSwitchSpriteButtonClicked;
        mModeSwitchButton.onWidgetPressed += OnSwitchSpriteButtonPressed;
		// The switch shows the saved mode, matching what InitContent applied.
		mModeSwitchButton.IsOn = mData.PhotoIdleIsSingleMode;
		
		// Resets the prompt icons for the three gestures this scene handles; each handler reports
		// its gesture as used when it ends.
		mGameMainController.GesturePromptResetIcons(SceneId, 
			TallenorGestureType.Drag,
			TallenorGestureType.TwoFingerDrag,
			TallenorGestureType.Pinch
			);
    }
	
	protected override void CleanUI()
	{
        if (mUiRootTrans != null)
        {
            if (mHudButtons != null)
            {
                // Buttons are fetched again from the UI root, so the handlers are removed from the
                // buttons present now.
                mHudButtons = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
                foreach (GameUISpriteIDButton button in mHudButtons)
                {
                    button.onWidgetClicked -= OnSpriteButtonClicked;
                    button.onWidgetPressed -= OnSpriteButtonPressed;
                }
                mHudButtons = null;
            }
            
            if (mModeSwitchButton != null)
            {
                mModeSwitchButton.onWidgetClicked -= OnSwitchSpriteButtonClicked;
                mModeSwitchButton.onWidgetPressed -= OnSwitchSpriteButtonPressed;
            }
        }
		
		base.CleanUI();
	}
	
	private Vector3 mCharacterRootOriginPos;
	private Vector3 mCharacterRootOriginScale;
	
	protected override void RecordInitSceneInfos()
	{
		base.RecordInitSceneInfos();
		
		// Position and scale after init are kept so ResumeInitSceneInfos can undo drags and
		// pinches.
		mCharacterRootOriginPos = mCharacterRootTrans.localPosition;
		mCharacterRootOriginScale = mCharacterRootTrans.localScale;
	}
	
	protected override void ResumeInitSceneInfos()
	{
		if (mCharacterRootTrans != null)
		{
			mCharacterRootTrans.localPosition = mCharacterRootOriginPos;
			mCharacterRootTrans.localScale = mCharacterRootOriginScale;
		}
		
		base.ResumeInitSceneInfos();
	}
	
	protected override void PlayStart()
	{
		base.PlayStart();
		
		mIsDressedEffectIsShowed = true;
	}
	
	#endregion
	
	#region Back Functions
	
	/// <summary>
	/// Outside ScenePlay the event is left unhandled; during a screenshot it goes to the capture,
	/// otherwise the scene is left as with the Back button, and both cases report it handled.
	/// </summary>
	public override bool ProcessBackEvent()
	{
		if (base.ProcessBackEvent())
		{
			return true;
		}
		
		if (mSceneStatus != SceneStatus.ScenePlay)
		{
			return false;
		}
		
		if (mScreenshotIsProcessing)
		{
			if (mGameScreenshotCapture != null)
			{
				mGameScreenshotCapture.ProcessBackEvent();
			}
		}
		else
		{
			mGameMainController.WillReturnPrevScene();
			PlayEnd();
		}
		return true;
	}
	
	#endregion
    
	#region Gesture Functions
	
	protected override void InitSceneGestureTypes()
	{
		base.InitSceneGestureTypes();
		
		mValidGestureTypes |= TallenorGestureType.Drag | TallenorGestureType.Pinch | TallenorGestureType.TwoFingerDrag;
	}
	
	protected override void InitSceneGestureMaps()
	{
		base.InitSceneGestureMaps();
		
		// pinch
		mInferiorityGestureMaps.Add(TallenorGestureType.Pinch, new TallenorGestureType[]
		{
			TallenorGestureType.TwoFingerDrag,
		});
	}
	
	protected override bool AllowSceneTouch
	{
		get
		{
			if (mSceneStatus != SceneStatus.ScenePlay || mScreenshotIsProcessing)
			{
				return false;
			}
			return base.AllowSceneTouch;
		}
	}
	
	protected override bool ProcessSceneDragAfterBase(DragGesture pDragGesture)
	{
		if (base.ProcessSceneDragAfterBase(pDragGesture))
		{
			return true;
		}
		
		switch (pDragGesture.Phase)
		{
		case ContinuousGesturePhase.Started:
			{
				// Only a hit on the character root's own object starts a character drag; any other
				// drag leaves mIsDragCharacter false and is not consumed here.
				GameObject obj = TallenorGlobalDefs.PickObject(mMainCamera, pDragGesture.Position, mMainCamera.cullingMask);
				mIsDragCharacter = obj == mCharacterRootTrans.gameObject;
				if (mIsDragCharacter)
				{
					// Example: root at (1,0,5), finger hit at (1.5,2,5) gives offset (0.5,2,0);
					// moving the finger to (3,2,5) then puts the root at (2.5,0,5), with no jump.
					mHitPointPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, pDragGesture.Position, mContentRootTrans.position.z);
					mHitPointOffset = mHitPointPos - mCharacterRootTrans.position;
				}
			}
			break;
		case ContinuousGesturePhase.Updated:
			{
				if (mIsDragCharacter)
				{
					// The finger is projected onto the plane at the content root's depth, the same
					// plane used at drag start.
					mCharacterRootTrans.position = TallenorGlobalDefs.GetWorldPos(mMainCamera, pDragGesture.Position, mContentRootTrans.position.z) - mHitPointOffset;
				}
			}
			break;
		case ContinuousGesturePhase.Ended:
			{
				if (mIsDragCharacter)
				{
					mGameMainController.GesturePromptGestureUsed(SceneId, TallenorGestureType.Drag);
				}
			}
			break;
		}
		
		return mIsDragCharacter;
	}
	
	protected override bool ProcessScenePinchAfterBase(PinchGesture pPinchGesture)
	{
		if (base.ProcessScenePinchAfterBase(pPinchGesture))
		{
			return true;
		}
		
		switch (pPinchGesture.Phase)
		{
		case ContinuousGesturePhase.Started:
			{
				// The anchor is the point under the pinch at the character's depth, with x forced
				// to the content root's x.
				mHitPointPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, pPinchGesture.Position, mCharacterRootTrans.position.z);
				mHitPointPos.x = mContentRootTrans.position.x;
				mHitPointOffset = mHitPointPos - mCharacterRootTrans.position;
			}
			break;
		case ContinuousGesturePhase.Updated:
			{
				// Example: scale 1 and Delta 50 give 1 × (1 + 50 × 0.008) = 1.4; the result is
				// clamped to 0.5–3 and applied uniformly, based on the x scale alone.
				float newScale = Mathf.Clamp(mCharacterRootTrans.localScale.x * (1 + pPinchGesture.Delta * 0.008f), 0.5f, 3f);
				// Scaling the offset by new/old scale keeps the anchor fixed: offset (0,2,0) at
				// scale 1→1.4 becomes (0,2.8,0), and the root is placed at anchor minus that
				// offset.
				mHitPointOffset *= newScale / mCharacterRootTrans.localScale.x;
				mCharacterRootTrans.localScale = Vector3.one * newScale;
				mCharacterRootTrans.position = mHitPointPos - mHitPointOffset;
			}
			break;
		case ContinuousGesturePhase.Ended:
			{
				mGameMainController.GesturePromptGestureUsed(SceneId, TallenorGestureType.Pinch);
			}
			break;
		}
		// Pinches are always consumed, even when Delta leaves the clamped scale unchanged.
		return true;
	}
	
	protected override bool ProcessSceneTwoFingerDragAfterBase(DragGesture pDragGesture)
	{
		if (base.ProcessSceneTwoFingerDragAfterBase(pDragGesture))
		{
			return true;
		}
		
		switch (pDragGesture.Phase)
		{
		case ContinuousGesturePhase.Updated:
			{
				// Horizontal finger movement spins the whole group around its local y axis, one
				// degree per unit of DeltaMove.x; the Started phase needs no setup.
				mMultiRoleRootTrans.Rotate(0, -pDragGesture.DeltaMove.x, 0);
			}
			break;
		case ContinuousGesturePhase.Ended:
			{
				mGameMainController.GesturePromptGestureUsed(SceneId, TallenorGestureType.TwoFingerDrag);
			}
			break;
		}
		return true;
	}
	
	#endregion
	
	#region UI Functions
	
	protected virtual bool AllowHudButtonTouch
	{
		get
		{
			return mSceneStatus == SceneStatus.ScenePlay &&
				!mScreenshotIsProcessing;
		}
	}
	
	/// <summary>
	/// Called once for each HUD button found in InitUI.
	/// </summary>
	protected abstract void InitHudButtonSettings(GameUISpriteIDButton pButton);
	
	private void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if (!AllowHudButtonTouch)
		{
			return;
		}
		
		ProcessHudButtonClick((GameUISpriteIDButton)pButton);
	}
	
	private void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		if (!AllowHudButtonTouch)
		{
			return;
		}
		
		// A press that starts while buttons are blocked never sets Pressed.
		pButton.Pressed = pIsDown;		
	}
	
	private void OnSwitchSpriteButtonClicked(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton)
    {
        if (!AllowHudButtonTouch)
        {
            return;
        }
        
        GameUISwitchSpriteIDButton button = (GameUISwitchSpriteIDButton)pButton;
        switch (button.buttonId)
        {
        case GameButtonId.Photo_ModeSwitch:
            {
				// The flag lives in the shared GameData, so the next InitContent and InitUI start
				// in the same mode.
				mData.PhotoIdleIsSingleMode = !mData.PhotoIdleIsSingleMode;
				SwitchPhotoIdleMode(mData.PhotoIdleIsSingleMode);
				
				mModeSwitchButton.IsOn = mData.PhotoIdleIsSingleMode;
            }
            break;
        }
    }
	
	private void OnSwitchSpriteButtonPressed(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton, bool pIsDown)
	{
		if (!AllowHudButtonTouch)
		{
			return;
		}
		
		pButton.Pressed = pIsDown;
	}
	
	/// <summary>
	/// Returns true when the id was handled, so an override can call this first and handle ids that
	/// return false.
	/// </summary>
	protected virtual bool ProcessHudButtonClick(GameUISpriteIDButton pButton)
	{
		switch (pButton.buttonId)
		{
		case GameButtonId.Common_Back:
			{
                mGameMainController.WillReturnPrevScene();
                PlayEnd();
            }
			break;
		case GameButtonId.Common_Shoot:
			{
				// Only one capture runs at a time; further Shoot clicks are ignored while one is
				// alive.
				if (mGameScreenshotCapture != null)
				{
					break;
				}
				GameObject captureObj = Instantiate(Resources.Load(screenshotCaptureObjectPrefabName)) as GameObject;
				if (captureObj != null)
				{
					mGameScreenshotCapture = captureObj.GetComponent<GameScreenshotCapture>();
					mGameScreenshotCapture.onScreenshotProcessFinished += OnScreenshotProcessFinished;
					
					// Set only when the prefab produced a GameObject, so a failed load leaves
					// touches enabled.
					mScreenshotIsProcessing = true;
				}
			}
			break;
		case GameButtonId.Photo_Effect:
			{
				if (mIsDressedEffectIsShowed)
				{
					TallenorDressController.SharedController.DressShowPhotoSuitEffect();
				}
				else
				{
					TallenorDressController.SharedController.DressShowPhotoDressedEffect();
				}
				mIsDressedEffectIsShowed = !mIsDressedEffectIsShowed;
			}
			break;
		default:
			return false;
		}
		return true;
	}
	
	private void OnScreenshotProcessFinished()
	{
		// Clearing the reference and flag allows a new capture and restores touches and HUD
		// buttons.
		mGameScreenshotCapture = null;
		mGameMainController.RequestCleanAssets();
		mScreenshotIsProcessing = false;
	}
	
	#endregion
    
	#region Photo Idle Functions
	
	/// <summary>
	/// Both branches stop the character's animation and the outgoing player before enabling the
	/// other player, so only one idle player drives animations at a time.
	/// </summary>
	private void SwitchPhotoIdleMode(bool pToSingleMode)
	{
		if (pToSingleMode)
		{
			mMultiRoleIdleAnimPlayer.StopAnimation();
			mMultiRoleIdleAnimPlayer.enabled = false;
			
			mCharacterTrans.animation.Stop();
			mCharacterTrans.localPosition = Vector3.zero;
			
			foreach (GameObject obj in mIdleRoleObjs)
			{
				obj.animation.Stop();
				obj.SetActive(false);
			}
			
			// Single mode restores the original radius and puts the character back at multi_root's
			// origin, undoing multi mode.
			mCharacterRootCollider.radius = mCharacterRootColliderRadius;
			
			mSingleRoleIdleAnimPlayer.enabled = true;
			mSingleRoleIdleAnimPlayer.SwitchAnimation(true);
			
			if (mCharacterPetFollow != null)
			{
				mCharacterPetFollow.followOffset = mData.RolePetFollowOffsetPosition;
			}
		}
		else
		{
			mSingleRoleIdleAnimPlayer.StopAnimation();
			mSingleRoleIdleAnimPlayer.enabled = false;
			
			mCharacterTrans.animation.Stop();
			// Multi mode doubles the radius and moves the character to the GameData multi-mode
			// position beside the idle roles.
			mCharacterRootCollider.radius = mCharacterRootColliderRadius * 2f;
			mCharacterTrans.localPosition = mData.CharacterPhotoMultiModeIdlePosition;
			
			foreach (GameObject obj in mIdleRoleObjs)
			{
				obj.SetActive(true);
			}
			
			mMultiRoleIdleAnimPlayer.enabled = true;
			mMultiRoleIdleAnimPlayer.SwitchAnimation(true);
			
			if (mCharacterPetFollow != null)
			{
				// The pet follows with a multi-mode offset while the extra roles are shown.
				mCharacterPetFollow.followOffset = mData.RolePetMultiModeFollowOffsetPosition;
			}
		}
	}
	
	#endregion
}
