/*
 * Runs a photo scene whose backdrop is a horizontal carousel of background textures. The carousel
 * pages through a circular list of asset data, and an album pick can insert a texture into that
 * list. Only the centre background and a fixed number of preloaded neighbours on each side exist
 * as UI textures. When scrolling pushes one past an edge limit, MoveBackground moves it to the
 * other end and loads a new asset into it. Drags move the strip directly, while swipes and the
 * previous/next buttons set a target distance that PlayUpdate eases toward each frame. Init must
 * run before InitBackground, which lays out the neighbours around the centre background.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SwipeDirection = FingerGestures.SwipeDirection;

public class GameImagePhotoSceneManager : GamePhotoSceneManager
{
	#region class SceneBackground

	/// <summary>
	/// Binds one UITexture to one node of the asset list and loads that node's texture on a
	/// coroutine of the shared GameMainController, taking one use of the asset while it is shown
	/// and releasing that use on clean.
	/// </summary>
	class SceneBackground
	{
		private UITexture mUiBackground;
		private LinkedListNode<TallenorAssetRefData> mLinkedAssetDataNode;
		/// <summary>
		/// Set by CleanBackground once a shown texture has been released, and reset whenever a new
		/// node is loaded.
		/// </summary>
		private bool mIsCleaned;
		/// <summary>
		/// Bumped on every clean, so each load compares the value it captured at start against the
		/// current one.
		/// </summary>
		private int mCleanCount;

		/// <summary>
		/// The load starts here, so constructing a background is enough to have its texture
		/// assigned once the asset finishes downloading.
		/// </summary>
		public SceneBackground(	UITexture			pUiBackground,
								LinkedListNode<TallenorAssetRefData> pLinkedAssetDataNode)
		{
			mUiBackground = pUiBackground;
			mLinkedAssetDataNode = pLinkedAssetDataNode;
			mIsCleaned = false;

			// Load Texture
			GameMainController.SharedController.StartCoroutine(LoadBackgroundTexture());
		}

		/// <summary>
		/// Releases the use taken by UpdateBackgroundTexture: bundle assets and plain textures are
		/// unused through their own calls, and then unused data is purged. A background that has no
		/// texture yet only bumps the clean count.
		/// </summary>
		public void CleanBackground()
		{
			// Counted so that a load still downloading knows it was overtaken.
			++mCleanCount;
			if(mUiBackground.mainTexture == null)
			{
				return;
			}

			mUiBackground.mainTexture = null;

			TallenorAssetRefData assetData = mLinkedAssetDataNode.Value;
			if(assetData != null)
			{
				if(assetData is TallenorAssetBundleAssetRefData<Texture2D>)
				{
					TallenorAssetBundleAssetRefData<Texture2D>	assetBundleRefData = (TallenorAssetBundleAssetRefData<Texture2D>)assetData;
					assetBundleRefData.UnuseAsset();
				}
				else if(assetData is TallenorTextureRefData)
				{
					TallenorTextureRefData	textureRefData = (TallenorTextureRefData)assetData;
					textureRefData.UnuseTexture();
				}

				// Runs for either asset type once the texture has been dropped.
				assetData.CleanAllUnusedDatas();
			}

			mIsCleaned = true;
		}

		public UITexture UiBackground
		{
			get
			{
				return (mUiBackground);
			}
		}

		public LinkedListNode<TallenorAssetRefData> LinkedAssetDataNode
		{
			get
			{
				return (mLinkedAssetDataNode);
			}
		}

		/// <summary>
		/// True only after a load has completed and assigned a texture, which is what scene
		/// readiness waits on.
		/// </summary>
		public bool BackgroundIsUpdated
		{
			get
			{
				return (mUiBackground.mainTexture != null);
			}
		}

		/// <summary>
		/// Passing the node already held does nothing, so with a one-entry asset list a recycled
		/// background keeps its texture.
		/// </summary>
		public void SwitchLinkedAssetDataNode(LinkedListNode<TallenorAssetRefData> pAssetDataNode)
		{
			if(pAssetDataNode == mLinkedAssetDataNode)
			{
				return;
			}

			// Clean Background
			CleanBackground();
			// Cleared after the clean so that the load started below is not discarded by its own
			// check.
			mIsCleaned = false;

			// Update Asset Node
			mLinkedAssetDataNode = pAssetDataNode;

			// Load Texture
			GameMainController.SharedController.StartCoroutine(LoadBackgroundTexture());
		}

		/// <summary>
		/// StartCoroutine runs this body synchronously up to the first yield, so the clean count is
		/// captured when the load is requested. For example, two quick switches capture n and then
		/// n+1, and the first load, finding n+1 when its asset arrives, assigns nothing.
		/// </summary>
		private IEnumerator LoadBackgroundTexture()
		{
			if(mLinkedAssetDataNode == null)
			{
				yield break;
			}

			TallenorAssetRefData assetData = mLinkedAssetDataNode.Value;
			if(assetData == null)
			{
				yield break;
			}
			int cleanCount = mCleanCount;

			// Waiting until asset to be downloaded
			while(!assetData.IsDownloaded)
			{
				yield return (new WaitForEndOfFrame());
			}
			// A background cleaned or recycled while its asset was downloading takes nothing from
			// this stale load, which would hold an asset use that nothing releases.
			if(!mIsCleaned && cleanCount == mCleanCount)
			{
				UpdateBackgroundTexture();
			}
			
			// Requested whether or not the texture was applied.
			GameMainController.SharedController.RequestCleanAssets();
		}

		/// <summary>
		/// Takes one use of the node's asset and shows it. The texture's name is copied onto the
		/// UITexture and its UV rect is normalized. An asset of neither known type leaves the
		/// UITexture unchanged.
		/// </summary>
		private void UpdateBackgroundTexture()
		{
			// Get the texture
			Texture2D	textureObject = null;
			
			if(mLinkedAssetDataNode.Value is TallenorAssetBundleAssetRefData<Texture2D>)
			{
				TallenorAssetBundleAssetRefData<Texture2D>	assetBundleRefData = (TallenorAssetBundleAssetRefData<Texture2D>)mLinkedAssetDataNode.Value;
				textureObject = assetBundleRefData.UseAsset();
			}
			else if(mLinkedAssetDataNode.Value is TallenorTextureRefData)
			{
				TallenorTextureRefData	textureRefData = (TallenorTextureRefData)mLinkedAssetDataNode.Value;
				textureObject = textureRefData.UseTexture();
			}
			
			if(textureObject != null &&
			   mUiBackground != null)
			{
				mUiBackground.mainTexture = textureObject;
				mUiBackground.name = textureObject.name;
				TallenorGlobalDefs.NormalizeUITextureUVRect(mUiBackground, false);
			}
		}
	}

	#endregion

	/// <summary>
	/// Number of extra backgrounds kept on each side of the centre one. A negative value is raised
	/// to zero in Init.
	/// </summary>
	public int	backgroundPreloadedMaxCountPreSide = 1;

	// Background
	private LinkedList<TallenorAssetRefData>	mBackgroundAssetDatas;
	/// <summary>
	/// Kept in left-to-right x order, because MoveBackground only inspects its First and Last
	/// entries.
	/// </summary>
	private LinkedList<SceneBackground>		mShowedBackgrounds;
	/// <summary>
	/// Node of the centre background, which is the one album pictures replace and scene readiness
	/// waits for.
	/// </summary>
	private LinkedListNode<SceneBackground>	mCurrBackgroundNode;
	private Transform			mCurrBackgroundTrans;
	private float				mBackgroundSpacingX;
	/// <summary>
	/// Edge positions beyond which a background is recycled to the other end, set in
	/// InitBackground.
	/// </summary>
	private float				mFirstBackgroundLimitPosX;
	private float				mLastBackgroundLimitPosX;
	private float				mBackgroundScrollTotalTime;
	private float				mBackgroundScrollTime;
	/// <summary>
	/// Scroll target and progress, measured from the position where the strip last came to rest.
	/// Both are zeroed once it settles.
	/// </summary>
	private float				mBackgroundScrollTargetDistance;
	private float				mBackgroundScrollDistance;
	/// <summary>
	/// Net count of right swipes minus left swipes since the strip last settled, used to cap how
	/// far swipes may scroll.
	/// </summary>
	private int					mBackgroundMaxPageCount;
	private bool				mBackgroundIsMoving;

	// HUD
	private GameUISpriteIDButton	mUiDressHudPhotoAlbumButton;

	// Album Photo
	private bool	mAlbumPictureIsProcessing;

	#region Initialization

	/// <summary>
	/// Picks the start background: a random name from the dress priority list if one is given,
	/// otherwise a random position in the bundle dictionary. The dictionary is then copied, in
	/// enumeration order, into the linked asset list that the carousel cycles through.
	/// </summary>
	protected override void Init()
	{
		base.Init();

		// BackgroundDatas
		Dictionary<string, TallenorAssetBundleAssetRefData<Texture2D>> backgroundBundleDatas = TallenorDressAssetManager.SharedManager.BackgroundBundleDatas;
		
		string[] dressPriorityBackgroundNames = TallenorDressController.SharedController.DressPriorityBackgroundNames;
		string priorityBackgroundName = null;
		int randomIndex = 0;
		if(dressPriorityBackgroundNames != null &&
		   dressPriorityBackgroundNames.Length > 0)
		{
			priorityBackgroundName = dressPriorityBackgroundNames[UnityEngine.Random.Range(0, dressPriorityBackgroundNames.Length)];
		}
		if(priorityBackgroundName == null)
		{
			randomIndex	= UnityEngine.Random.Range(0, backgroundBundleDatas.Count);
		}

		// Background Assets
		LinkedListNode<TallenorAssetRefData> initBackgroundAssetDataNode = null;
		mBackgroundAssetDatas = new LinkedList<TallenorAssetRefData>();
		// The start node is found by counting randomIndex down. With randomIndex 2, the third
		// entry is chosen, when the counter reaches zero.
		foreach(KeyValuePair<string, TallenorAssetBundleAssetRefData<Texture2D>> backgroundBundleData in backgroundBundleDatas)
		{
			LinkedListNode<TallenorAssetRefData>	backgroundAssetDataNode = new LinkedListNode<TallenorAssetRefData>(backgroundBundleData.Value);
			mBackgroundAssetDatas.AddLast(backgroundAssetDataNode);

			if(priorityBackgroundName != null)
			{
				if(backgroundBundleData.Key == priorityBackgroundName)
				{
					initBackgroundAssetDataNode = backgroundAssetDataNode;
				}
			}
			else
			{
				if(randomIndex == 0)
				{
					initBackgroundAssetDataNode = backgroundAssetDataNode;
				}
				randomIndex--;
			}
		}

		// Current Background
		SceneBackground	startBackground = GenerateBackground(	sceneBackgroundObjectPrefab,
																initBackgroundAssetDataNode, 0, true);
		// The centre background stays hidden until InitBackground normalizes its UV rect and shows
		// it.
		mCurrBackgroundNode = new LinkedListNode<SceneBackground>(startBackground);
		mShowedBackgrounds = new LinkedList<SceneBackground>();
		mShowedBackgrounds.AddLast(mCurrBackgroundNode);
		mCurrBackgroundTrans = startBackground.UiBackground.transform;
		mCurrBackgroundTrans.gameObject.SetActive(false);

		// Background
		if(backgroundPreloadedMaxCountPreSide < 0)
		{
			backgroundPreloadedMaxCountPreSide = 0;
		}
		// Spacing between neighbouring backgrounds, in the background root's local units.
		mBackgroundSpacingX = 2.0f;
	}

	/// <summary>
	/// Builds the preloaded neighbours by walking the circular asset list backwards from the first
	/// shown background and forwards from the last one. Each neighbour is placed one spacing
	/// further out.
	/// </summary>
	protected override void InitBackground()
	{
		base.InitBackground();

		// Current Background
		TallenorGlobalDefs.NormalizeUITextureUVRect(mCurrBackgroundNode.Value.UiBackground, false);
		mCurrBackgroundTrans.gameObject.SetActive(true);

		Vector3 currBackgroundPos = mCurrBackgroundTrans.localPosition;
		// With one background per side, a spacing of 2 and the centre at x 0, the limits are
		// -3.9995 and 3.9995. A background that scrolls a full spacing past the outermost slot, to
		// about -4 or 4, therefore counts as beyond the limit despite float rounding.
		mFirstBackgroundLimitPosX = (currBackgroundPos.x - mBackgroundSpacingX * (backgroundPreloadedMaxCountPreSide + 1)) + 0.0005f;
		mLastBackgroundLimitPosX = (currBackgroundPos.x + mBackgroundSpacingX * (backgroundPreloadedMaxCountPreSide + 1)) - 0.0005f;

		// Previous Background
		for(int i = 0; i < backgroundPreloadedMaxCountPreSide; i++)
		{
			LinkedListNode<TallenorAssetRefData> prevBackgroundAssetDataNode = GetPrevAssetDataNode(mShowedBackgrounds.First.Value.LinkedAssetDataNode);
			SceneBackground	prevBackground = GenerateBackground(	sceneBackgroundObjectPrefab,
																	prevBackgroundAssetDataNode, -1, true);
			currBackgroundPos.x -= mBackgroundSpacingX;
			prevBackground.UiBackground.transform.localPosition = currBackgroundPos;
			mShowedBackgrounds.AddFirst(new LinkedListNode<SceneBackground>(prevBackground));
		}

		// Next Background
		currBackgroundPos = mCurrBackgroundTrans.localPosition;
		for(int i = 0; i < backgroundPreloadedMaxCountPreSide; i++)
		{
			LinkedListNode<TallenorAssetRefData> nextBackgroundAssetDataNode = GetNextAssetDataNode(mShowedBackgrounds.Last.Value.LinkedAssetDataNode);
			SceneBackground	nextBackground = GenerateBackground(	sceneBackgroundObjectPrefab,
																	nextBackgroundAssetDataNode, -1, true);
			currBackgroundPos.x += mBackgroundSpacingX;
			nextBackground.UiBackground.transform.localPosition = currBackgroundPos;
			mShowedBackgrounds.AddLast(new LinkedListNode<SceneBackground>(nextBackground));
		}

		// Movement Init
		mBackgroundScrollTime = 0;
		mBackgroundScrollTargetDistance = 0;
		mBackgroundScrollDistance = 0;
		mBackgroundMaxPageCount = 0;
	}

	/// <summary>
	/// Every shown background releases its texture use before its GameObject is destroyed. The list
	/// is then dropped, and the base cleanup runs last.
	/// </summary>
	protected override void CleanBackground()
	{
		// Showed Backgrounds
		if(mShowedBackgrounds != null)
		{
			for(LinkedListNode<SceneBackground> showedBackgroundNode = mShowedBackgrounds.First; showedBackgroundNode != null; showedBackgroundNode = showedBackgroundNode.Next)
			{
				SceneBackground	showedBackground = showedBackgroundNode.Value;
				showedBackground.CleanBackground();
				if(showedBackground.UiBackground != null)
				{
					UnityEngine.Object.Destroy(showedBackground.UiBackground.gameObject);
				}
			}
			mShowedBackgrounds.Clear();
			mShowedBackgrounds = null;
		}

		// Next
		base.CleanBackground();
	}

	/// <summary>
	/// Holds scene initialization until the centre background has its texture, on top of the base
	/// conditions.
	/// </summary>
	protected override bool IsSceneReadyForInitialization
	{
		get
		{
			if(mCurrBackgroundNode.Value.BackgroundIsUpdated == false)
			{
				return (false);
			}

			return (base.IsSceneReadyForInitialization);
		}
	}

	#endregion

	#region Update

	/// <summary>
	/// Eases the strip toward the target distance. The easing is suspended while a drag is active,
	/// since drags move the strip themselves.
	/// </summary>
	protected override void PlayUpdate()
	{
		base.PlayUpdate();

		// Move Background
		if(IsGestureActive(TallenorGestureType.Drag))
		{
			return;
		}
		if(mBackgroundIsMoving)
		{
			if(mBackgroundScrollDistance != mBackgroundScrollTargetDistance)
			{
				mBackgroundScrollTime += Time.deltaTime;
				// Lerp restarts from the current distance each frame and its factor is clamped at
				// 1, so motion slows as it nears the target and lands on it exactly once the total
				// time has elapsed. The following frame sees the two values equal and resets the
				// state.
				float	newScrollDistance = Mathf.Lerp(mBackgroundScrollDistance, mBackgroundScrollTargetDistance, mBackgroundScrollTime / mBackgroundScrollTotalTime);
				Vector3	backgroundMoveDeltaPos = new Vector3(newScrollDistance - mBackgroundScrollDistance, 0, 0);
				mBackgroundScrollDistance = newScrollDistance;

				// Update background position
				MoveBackground(backgroundMoveDeltaPos);
			}
			else
			{
				mBackgroundScrollTime = 0;
				mBackgroundScrollTargetDistance = 0;
				mBackgroundScrollDistance = 0;
				mBackgroundMaxPageCount = 0;
				mBackgroundIsMoving = false;
			}
		}
	}

	#endregion

	#region HUD

	/// <summary>
	/// Hides the camera-switch button and keeps the album button so that its screen position can be
	/// passed to the image picker.
	/// </summary>
	protected override void InitHudButtonSettings(GameUISpriteIDButton pButton)
	{
		switch(pButton.buttonId)
		{
		case GameButtonId.Photo_CameraSwitch:
			pButton.gameObject.SetActive(false);
			break;
		case GameButtonId.Photo_ImageAlbum:
			mUiDressHudPhotoAlbumButton = pButton;
			break;
		}
	}

	protected override bool ProcessHudButtonClick(GameUISpriteIDButton pButton)
	{
		if(base.ProcessHudButtonClick(pButton))
		{
			return (true);
		}

		switch(pButton.buttonId)
		{
		case GameButtonId.Photo_ImageAlbum:
			// Blocks scene touches through AllowSceneTouch until the picker callback clears this
			// flag.
			mAlbumPictureIsProcessing = true;
			Vector2	viewPos = Vector2.zero;
			if(mUiDressHudPhotoAlbumButton != null)
			{
				// The button's world position is projected through the camera that renders its
				// layer. If no such camera is found, the screen origin is passed instead.
				Camera	hudCamera = NGUITools.FindCameraForLayer(mUiDressHudPhotoAlbumButton.gameObject.layer);
				if(hudCamera != null)
				{
					viewPos = hudCamera.WorldToScreenPoint(mUiDressHudPhotoAlbumButton.transform.position);
				}
			}
			StartCoroutine(GamePluginManager.ShareManager.PhotoAlbumPickImage(viewPos, BackgroundPickedFromPhotoAlbum));
			break;
		case GameButtonId.Photo_ImagePrev:
			mBackgroundIsMoving = true;
			mBackgroundScrollTotalTime = 3.0f;
			mBackgroundScrollTime = 0;
			// Each press moves the target by one spacing, so repeated presses add up before the
			// strip settles.
			mBackgroundScrollTargetDistance -= mBackgroundSpacingX;
			break;
		case GameButtonId.Photo_ImageNext:
			mBackgroundIsMoving = true;
			mBackgroundScrollTotalTime = 3.0f;
			mBackgroundScrollTime = 0;
			mBackgroundScrollTargetDistance += mBackgroundSpacingX;
			break;
		default:
			return (false);
		}

		return (true);
	}

	#endregion

	#region Gesture

	protected override void InitSceneGestureTypes()
	{
		base.InitSceneGestureTypes();

		mValidGestureTypes |= TallenorGestureType.Swipe;
	}

	protected override void InitSceneGestureMaps()
	{
		base.InitSceneGestureMaps();

		// Registers Drag as an inferior gesture of Swipe in the base gesture map.
		mInferiorityGestureMaps.Add(TallenorGestureType.Swipe, new TallenorGestureType[]{TallenorGestureType.Drag});
	}

	protected override bool AllowSceneTouch
	{
		get
		{
			// Disallow touch event.
			if(mAlbumPictureIsProcessing)
			{
				return (false);
			}

			return (base.AllowSceneTouch);
		}
	}

	protected override bool ProcessSceneDragAfterBase(DragGesture pDragGesture)
	{
		if(base.ProcessSceneDragAfterBase(pDragGesture))
		{
			return (true);
		}

		// Returns true for every phase once the base has declined the drag.
		switch(pDragGesture.Phase)
		{
		case ContinuousGesturePhase.Started:
			mBackgroundIsMoving = true;
			mBackgroundScrollTotalTime = 3.0f;
			mBackgroundScrollTime = 0;
			// Drag points are converted into the background root's local plane so that offsets are
			// in the same units as the spacing.
			mHitPointPos = mBackgroundRootTrans.InverseTransformPoint(TallenorGlobalDefs.GetWorldPos(mMainCamera, pDragGesture.Position, mBackgroundRootTrans.position.z));
			mHitPointPos.z = 0;
			break;
		case ContinuousGesturePhase.Updated:
			Vector3	hitPointPos = mBackgroundRootTrans.InverseTransformPoint(TallenorGlobalDefs.GetWorldPos(mMainCamera, pDragGesture.Position, mBackgroundRootTrans.position.z));
			hitPointPos.z = 0;
			// Keeping the old y means only horizontal finger motion moves the strip.
			hitPointPos.y = mHitPointPos.y;
			mHitPointOffset = hitPointPos - mHitPointPos;
			mBackgroundScrollDistance += mHitPointOffset.x;
			mHitPointPos = hitPointPos;

			// Update background position
			MoveBackground(mHitPointOffset);
			// Keeps the distance within half a spacing of a slot, so the easing after release
			// snaps to the nearest slot. With spacing 2, a drag reaching 1.2 becomes -0.8, and the
			// strip then moves 0.8 further into the next slot.
			if(mBackgroundScrollDistance >= mBackgroundSpacingX / 2.0f)
			{
				mBackgroundScrollDistance -= mBackgroundSpacingX;
			}
			else if(mBackgroundScrollDistance <= -mBackgroundSpacingX / 2.0f)
			{
				mBackgroundScrollDistance += mBackgroundSpacingX;
			}
			break;
		case ContinuousGesturePhase.Ended:
			// The strip's own motion after release is left to PlayUpdate, since
			// mBackgroundIsMoving stays set.
			mGameMainController.GesturePromptGestureUsed(SceneId, TallenorGestureType.Drag);
			break;
		}

		return (true);
	}

	protected override bool ProcessSceneSwipeAfterBase(SwipeGesture pSwipeGesture)
	{
		if(base.ProcessSceneSwipeAfterBase(pSwipeGesture))
		{
			return (true);
		}

		// Only swipes that start on the background root object are handled here.
		GameObject	hitObj = TallenorGlobalDefs.PickObject(mMainCamera, pSwipeGesture.StartPosition, mMainCamera.cullingMask);
		if(hitObj != mMainController.SceneBackgroundRootTrans.gameObject)
		{
			return (false);
		}

		switch(pSwipeGesture.Direction)
		{
		case SwipeDirection.Left:
		case SwipeDirection.Right:
			float	velocity = pSwipeGesture.Velocity;
			Vector3	screenBackgroundPos = mMainCamera.WorldToScreenPoint(mBackgroundRootTrans.position);
			// Faster swipes scroll in less time. At 1000 the time is 4 - 2 = 2 seconds; at 500 or
			// below it is 3 seconds, and at 1500 or above it is 1 second.
			mBackgroundScrollTotalTime = 4.0f - Mathf.Clamp(velocity / 500.0f, 1.0f, 3.0f);

			// scroll movement is the half size of the swipe velocity
			velocity *= 0.5f;
			if(pSwipeGesture.Direction == SwipeDirection.Left)
			{
				velocity = -velocity;
				--mBackgroundMaxPageCount;
			}
			else
			{
				++mBackgroundMaxPageCount;
			}
			screenBackgroundPos.x += velocity;
			Vector3	worldBackgroundPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, screenBackgroundPos, mBackgroundRootTrans.position.z);
			float	localBackgroundPosX = mBackgroundRootTrans.InverseTransformPoint(worldBackgroundPos).x;
			localBackgroundPosX += mBackgroundScrollDistance;
			// The root shifted on screen by half the velocity is converted back to local units,
			// added to the current distance and rounded to a whole number of slots. If the shifted
			// point lands 3.4 units to the right with no scroll in progress, the target becomes 4.
			mBackgroundScrollTargetDistance = Mathf.Round(localBackgroundPosX / mBackgroundSpacingX) * mBackgroundSpacingX;

			// Validate scroll distance
			float	scrollMaxDistance = Mathf.Abs(mBackgroundMaxPageCount * mBackgroundSpacingX);
			// Limits the target to one spacing per net swipe, so the target of 4 from one right
			// swipe is clamped to 2.
			mBackgroundScrollTargetDistance = Mathf.Clamp(mBackgroundScrollTargetDistance, -scrollMaxDistance, scrollMaxDistance);

			mBackgroundScrollTime = 0;
			mBackgroundIsMoving = true;
			break;
		}

		return (true);
	}

	#endregion

	#region Background

	/// <summary>
	/// Creates a UITexture through the base scene and wraps it; the wrapper starts loading the
	/// given node at once.
	/// </summary>
	private SceneBackground GenerateBackground(	GameObject	pPrefab,
												LinkedListNode<TallenorAssetRefData> pAssetDataNode,
												int	pDepth,
												bool pNormalizeScale)
	{

		UITexture	newUiTexture = GenerateBackgroundUiTexture(Vector3.one, pDepth, null, null);
		return (new SceneBackground(newUiTexture, pAssetDataNode));
	}

	/// <summary>
	/// Shifts every shown background, then recycles those beyond an edge limit to the opposite end,
	/// repeating as often as needed when a shift exceeds one spacing. The moved background takes
	/// the asset next to its new neighbour's, and the centre node advances so it stays in the
	/// middle slot.
	/// </summary>
	private void MoveBackground(Vector3 pDeltaPos)
	{
		// Adjust View
		for(LinkedListNode<SceneBackground> showedBackgroundNode = mShowedBackgrounds.First; showedBackgroundNode != null; showedBackgroundNode = showedBackgroundNode.Next)
		{
			showedBackgroundNode.Value.UiBackground.transform.localPosition += pDeltaPos;
		}
		
		// Adjust Sequence
		Vector3	firstBackgroundPos = mShowedBackgrounds.First.Value.UiBackground.transform.localPosition;
		while(firstBackgroundPos.x < mFirstBackgroundLimitPosX)
		{
			LinkedListNode<SceneBackground>	firstBackgroundNode = mShowedBackgrounds.First;
			mShowedBackgrounds.RemoveFirst();
			
			// If the removed node was the only entry, it is positioned relative to itself.
			SceneBackground lastBackground = (mShowedBackgrounds.Last != null ? mShowedBackgrounds.Last.Value : firstBackgroundNode.Value);
			Vector3	nextBackgroundPos = lastBackground.UiBackground.transform.localPosition;
			nextBackgroundPos.x += mBackgroundSpacingX;
			
			firstBackgroundNode.Value.SwitchLinkedAssetDataNode(GetNextAssetDataNode(lastBackground.LinkedAssetDataNode));
			firstBackgroundNode.Value.UiBackground.transform.localPosition = nextBackgroundPos;
			mShowedBackgrounds.AddLast(firstBackgroundNode);
			
			// With [a, b, c] and b at the centre, recycling a gives [b, c, a], so the centre
			// becomes c.
			if(mCurrBackgroundNode.Next != null)
			{
				mCurrBackgroundNode = mCurrBackgroundNode.Next;
				mCurrBackgroundTrans = mCurrBackgroundNode.Value.UiBackground.transform;
			}
			
			firstBackgroundPos = mShowedBackgrounds.First.Value.UiBackground.transform.localPosition;
		}
		
		Vector3	lastBackgroundPos = mShowedBackgrounds.Last.Value.UiBackground.transform.localPosition;
		while(lastBackgroundPos.x > mLastBackgroundLimitPosX)
		{
			LinkedListNode<SceneBackground>	lastBackgroundNode = mShowedBackgrounds.Last;
			mShowedBackgrounds.RemoveLast();
			
			SceneBackground firstBackground = (mShowedBackgrounds.First != null ? mShowedBackgrounds.First.Value : lastBackgroundNode.Value);
			Vector3	prevBackgroundPos = firstBackground.UiBackground.transform.localPosition;
			prevBackgroundPos.x -= mBackgroundSpacingX;
			
			lastBackgroundNode.Value.SwitchLinkedAssetDataNode(GetPrevAssetDataNode(firstBackground.LinkedAssetDataNode));
			lastBackgroundNode.Value.UiBackground.transform.localPosition = prevBackgroundPos;
			mShowedBackgrounds.AddFirst(lastBackgroundNode);
			
			if(mCurrBackgroundNode.Previous != null)
			{
				mCurrBackgroundNode = mCurrBackgroundNode.Previous;
				mCurrBackgroundTrans = mCurrBackgroundNode.Value.UiBackground.transform;
			}
			
			lastBackgroundPos = mShowedBackgrounds.Last.Value.UiBackground.transform.localPosition;
		}
	}

	/// <summary>
	/// Steps through the asset list circularly, wrapping from the last entry to the first; the
	/// reverse step below wraps from the first entry to the last.
	/// </summary>
	private LinkedListNode<TallenorAssetRefData> GetNextAssetDataNode(LinkedListNode<TallenorAssetRefData> pAssetDataNode)
	{
		if(pAssetDataNode.Next == null)
		{
			return (mBackgroundAssetDatas.First);
		}
		
		return (pAssetDataNode.Next);
	}
	private LinkedListNode<TallenorAssetRefData> GetPrevAssetDataNode(LinkedListNode<TallenorAssetRefData> pAssetDataNode)
	{
		if(pAssetDataNode.Previous == null)
		{
			return (mBackgroundAssetDatas.Last);
		}
		
		return (pAssetDataNode.Previous);
	}

	/// <summary>
	/// Inserts the picked texture right after the centre background's asset and shows it in the
	/// centre. The backgrounds left of the centre each advance one asset so that the shown order
	/// stays contiguous. For example, with assets A B C showing [A, B, C], the list becomes A B X C
	/// and the strip shows [B, X, C]. A null pick only clears the processing flag.
	/// </summary>
	private void BackgroundPickedFromPhotoAlbum(TallenorTextureRefData pTextureData)
	{
		if(pTextureData != null)
		{
			SceneBackground	backgroundNode = null;
			for(LinkedListNode<SceneBackground> showedBackgroundNode = mShowedBackgrounds.First; showedBackgroundNode != mCurrBackgroundNode; showedBackgroundNode = showedBackgroundNode.Next)
			{
				backgroundNode = showedBackgroundNode.Value;
				backgroundNode.SwitchLinkedAssetDataNode(GetNextAssetDataNode(backgroundNode.LinkedAssetDataNode));
			}
			
			// Post Picked Backgrounds
			backgroundNode = mCurrBackgroundNode.Value;
			LinkedListNode<TallenorAssetRefData> newTextureDataNode = new LinkedListNode<TallenorAssetRefData>(pTextureData);
			mBackgroundAssetDatas.AddAfter(backgroundNode.LinkedAssetDataNode, newTextureDataNode);
			
			// Set Current Background Texture
			backgroundNode.SwitchLinkedAssetDataNode(newTextureDataNode);
		}
		
		mAlbumPictureIsProcessing = false;
	}

	#endregion
}
