/*
 * Plays a one-time reward sequence for a hidden store product. If the product exists and is not
 * yet obtained, it is purchased, saved and announced in a popup. Then any listed dress style items
 * the main character lacks are queued. If some were missing, white fades cover camera cuts to the
 * character and then the bridegroom while dress animations and particles play, and afterwards the
 * camera, transforms and idle animations are restored. The inherited interruption flags are
 * checked between stages: once interrupted, later stages are skipped but the restore still runs.
 * ShowPresentPopup holds the shared popup flag and the mask click handler, which OnDestroy
 * releases if the object dies mid-popup.
 */
using UnityEngine;
using System.Collections;

public class GameSceneContentInteractionPresentHiddenDress : GameSceneContentInteraction
{
	// Hidden Store ID
	public GameStoreProductId hiddenDressProductId							= GameStoreProductId.Hidden_Cinderella;
	
	// Dress Attributes
	public int[] dressStylePackIds;
	/// <summary>
	/// Paired by index with dressStylePackIds, and only the shorter array's length is checked, so 3
	/// pack ids with 2 style ids give two items.
	/// </summary>
	public int[] dressStyleIds;
	public float dressCameraLookAtHeight									= 5.0f;
	/// <summary>
	/// Local to the target through TransformPoint: once the character turns toward the camera, +18
	/// on local z puts the camera in front of it, 8 units up.
	/// </summary>
	public Vector3 dressedCameraOffsetPos									= new Vector3(0.0f, 8.0f, 18.0f);
	
	// Dressing
	public string dressedAnimName;
	public AudioClip dressedAudioClip;
	/// <summary>
	/// Resources path of the particle prefab; one instance is made for the character and one for
	/// the bridegroom, and both are destroyed during restore.
	/// </summary>
	public string dressedParticlePrefabName                                 = "particle_system_present_hidden_dress";
	
	// Bridegroom
	public GameObject bridegroomObject;
	public string bridegroomModelInfoName;
	public string bridegroomDressAnimName;
	
	// Present Popup
	public GameObject presentPopupPrefabObject;
	public Texture2D presentPopupTexture;
	public AudioClip presentAudioClip;
	/// <summary>
	/// Set only between popup creation and teardown in ShowPresentPopup; OnPopupOutsideClicked
	/// ignores clicks while it is null.
	/// </summary>
	private UIDressPanel mPopupPanel										= null;
	
	void OnDestroy()
	{
		// mPopupPanel is only set while ShowPresentPopup runs, so this removes a popup left open
		// when the object is destroyed partway through, and lets the mask and later popups go.
		if (null != mPopupPanel)
		{
			GameMainController gameController		= GameMainController.SharedController;
			gameController.MainScreenMask.onMaskClicked				-= OnPopupOutsideClicked;
			gameController.MainScreenMask.ColliderEnabled			= false;
			gameController.ScreenPopupIsShowing 					= false;
			Destroy(mPopupPanel.gameObject);
			mPopupPanel														= null;
		}
	}
	
	// Override Base Method
	protected override IEnumerator ProcessInteraction()
	{
		// Check Game Data
		GameData data																= GameData.SharedData;

		// Null when hidden store data has no entry for the id; the sequence then ends before
		// anything changes.
		TallenorStoreProductItemData productData										= data.HiddenStoreData(hiddenDressProductId);
		if (null == productData)
		{
			yield break;
		}
		
		// Check to process interruption
		if (true == mWantInterrputed)
		{
			// Turns a pending interruption request into the interrupted state; the same check
			// repeats after the popup and after the character animation.
			mWantInterrputed														= false;
			mIsInterrupted															= true;
		}
		
		// Purchase and save happen only on the first run; an already obtained product skips the
		// popup but can still dress missing styles.
		if (false == mIsInterrupted && false == productData.IsContentsObtained)
		{
			productData.Purchase();
			data.SaveRecord();
			
			// Show Present Popup
			yield return StartCoroutine(ShowPresentPopup());
		
			// Check to process interruption
			if (true == mWantInterrputed)
			{
				mWantInterrputed													= false;
				mIsInterrupted														= true;
			}
		}
		
		// Check need dressing or not
		TallenorDressController canvasController										= TallenorDressController.SharedController;
		if (false == mIsInterrupted)
		{
			bool allStylesIsDressed													= true;
			TallenorDressAssetManager assetManager										= TallenorDressAssetManager.SharedManager;
			for (int i = 0; i < dressStyleIds.Length && i < dressStylePackIds.Length; ++i)
			{
				string styleItemName												= assetManager.GenerateDressCategoryStyleItemName(
					dressStylePackIds[i], dressStyleIds[i]); 
				
				// Items already worn are skipped; the rest are queued with PrepareAddStyleItem and
				// applied later by UpdateStyleItems once all are ready.
				if (true == canvasController.StyleItemIsDressed(styleItemName))
				{
					continue;
				}
				
				allStylesIsDressed													= false;
				TallenorDressCategoryStyleItemData itemData								= assetManager.GetDressCategoryStyleItemData(styleItemName);
				canvasController.PrepareAddStyleItem(styleItemName, itemData);
			}
			
			if (true == allStylesIsDressed)
			{
				// Nothing to show, so exit before the camera state is captured; no restore is
				// needed on this path.
				yield break;
			}
		}
		
		GameMainController gameController											= GameMainController.SharedController;
		
		Transform mainCharacterTrans												= gameController.SceneCharacterTrans;
		TallenorRoleIdleAnimationPlayer mainCharacterAnimPlayer							= mainCharacterTrans.GetComponent<TallenorRoleIdleAnimationPlayer>();
		
		Transform mainCameraTrans													= gameController.SceneMainCamera.transform;
		// The saved local pose is put back during restore, on every path that reaches it.
		Vector3 cameraOriginPos														= mainCameraTrans.localPosition;
		Quaternion cameraOriginRot													= mainCameraTrans.localRotation;
		TallenorSceneObjectFollow mainCameraFollow										= mainCameraTrans.GetComponent<TallenorSceneObjectFollow>();
		
		GameObject particleEffectPrefabObj											= Resources.Load(dressedParticlePrefabName, typeof(GameObject)) as GameObject;
		GameObject mainCharacterParticleEffectObj									= null;
		
		if (false == mIsInterrupted)
		{
			// Each cut is wrapped in a 1.5 second fade to opaque white and back to transparent
			// white, so the jump is hidden.
			yield return StartCoroutine(gameController.MainScreenMask.FadeMask(Color.white, 1.5f));
			
			if (null != mainCameraFollow)
			{
				// Disabled while the camera is placed by hand, and re-enabled during restore.
				mainCameraFollow.enabled											= false;
			}
			
			// Turns only about the vertical axis, since the target point keeps the character's own
			// height.
			mainCharacterTrans.LookAt(new Vector3(mainCameraTrans.position.x, mainCharacterTrans.position.y, mainCameraTrans.position.z));
			mainCameraTrans.position												= mainCharacterTrans.TransformPoint(dressedCameraOffsetPos);
			
			Vector3 lookAtPos														= mainCharacterTrans.position;
			lookAtPos.y																+= dressCameraLookAtHeight;
			mainCameraTrans.LookAt(lookAtPos);
			
			yield return StartCoroutine(gameController.MainScreenMask.FadeMask(new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.5f));
			
			// Wait for resource are fully loaded.
			while (false == canvasController.AllWillAddedStyleItemsIsReady)
			{
				yield return new WaitForEndOfFrame();
			}
			
			// Applies the queued style items after the mask has cleared, so the change happens in
			// view.
			canvasController.UpdateStyleItems();
			
			mainCharacterParticleEffectObj											= Instantiate(particleEffectPrefabObj) as GameObject;
			if (null != mainCharacterParticleEffectObj)
			{
				mainCharacterParticleEffectObj.transform.position					= mainCharacterTrans.position;
			}
			
			// The idle player is stopped and disabled before the dress clip, and turned back on
			// with SwitchAnimation(true) at the end.
			mainCharacterAnimPlayer.StopAnimation();
			mainCharacterAnimPlayer.enabled											= false;
			
			mainCharacterTrans.animation.Play(dressedAnimName);
			
			// Play audio clip for dressing
			if (true == TallenorGlobalDefs.Settings_MusicIsOn && null != audio)
			{
				audio.clip															= dressedAudioClip;
				audio.loop															= false;
				audio.Play();
			}
			
			// Wait for animation finish
			while (true == mainCharacterTrans.animation.IsPlaying(dressedAnimName))
			{
				yield return new WaitForEndOfFrame();
			}
			
			// Check to process interruption
			if (true == mWantInterrputed)
			{
				mWantInterrputed													= false;
				mIsInterrupted														= true;
			}
		}		

		Transform bridegroomTrans													= bridegroomObject.transform;
		TallenorRoleIdleAnimationPlayer bridegroomAnimPlayer							= bridegroomObject.GetComponent<TallenorRoleIdleAnimationPlayer>();
		GameObject bridegroomParticleEffectObj										= null;
		
		if (false == mIsInterrupted)
		{
			yield return StartCoroutine(gameController.MainScreenMask.FadeMask(Color.white, 1.5f));

			mainCameraTrans.position												= bridegroomTrans.TransformPoint(dressedCameraOffsetPos);
			
			Vector3 lookAtPos														= bridegroomTrans.position;
			lookAtPos.y																+= dressCameraLookAtHeight;
			mainCameraTrans.LookAt(lookAtPos);
			
			yield return StartCoroutine(gameController.MainScreenMask.FadeMask(new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.5f));
			
			// When the role info is found, the bridegroom model is swapped by unloading it and
			// then loading its resource; otherwise the current model stays.
			GameWeddingRoleInfo roleInfo												= (GameWeddingRoleInfo)data.WeddingContentInfo(	GameWeddingContentType.Bridegroom,
																															bridegroomModelInfoName);
			if (null != roleInfo)
			{
				gameController.UnloadGameObjectModel(bridegroomObject);
				gameController.LoadGameObjectModel(bridegroomObject, roleInfo.ResourceName);
			}
			
			bridegroomParticleEffectObj												= Instantiate(particleEffectPrefabObj) as GameObject;
			if (null != bridegroomParticleEffectObj)
			{
				bridegroomParticleEffectObj.transform.position						= bridegroomTrans.position;
			}
			
			bridegroomAnimPlayer.StopAnimation();
			bridegroomAnimPlayer.enabled											= false;
			
			bridegroomObject.animation.Play(bridegroomDressAnimName);
			
			// Wait for animation finish
			while (true == bridegroomObject.animation.IsPlaying(bridegroomDressAnimName))
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		// Restore runs on every path that gets here, interrupted ones included, under a white
		// fade.
		yield return StartCoroutine(gameController.MainScreenMask.FadeMask(Color.white, 1.5f));
		
		// Change Back Status
		if (null != mainCameraFollow)
		{
			mainCameraFollow.enabled												= true;
		}
		
		mainCameraTrans.localPosition												= cameraOriginPos;
		mainCameraTrans.localRotation												= cameraOriginRot;
		
		// Reset to the parent's origin and identity rather than to saved values, which undoes the
		// LookAt.
		mainCharacterTrans.localPosition											= Vector3.zero;
		mainCharacterTrans.localRotation											= Quaternion.identity;
		
		if (null != mainCharacterAnimPlayer)
		{
			mainCharacterAnimPlayer.enabled											= true;
			mainCharacterAnimPlayer.SwitchAnimation(true);
		}
		
		// Re-enabled even when the bridegroom stage was skipped and the player was never disabled.
		if (null != bridegroomAnimPlayer)
		{
			bridegroomAnimPlayer.enabled											= true;
			bridegroomAnimPlayer.SwitchAnimation(true);
		}
		
		// Destroy Particles
		if (null != mainCharacterParticleEffectObj)
		{
			Destroy(mainCharacterParticleEffectObj);
			mainCharacterParticleEffectObj											= null;
		}
		
		if (null != bridegroomParticleEffectObj)
		{
			Destroy(bridegroomParticleEffectObj);
			bridegroomParticleEffectObj												= null;
		}
		
		// Clean up old assets
		gameController.RequestCleanAssets();
		
		yield return StartCoroutine(gameController.MainScreenMask.FadeMask(new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.5f));
	}
	
	/// <summary>
	/// Waits for any other popup to close, claims the shared flag, builds the popup under the
	/// screen root with the present texture, dims the screen and routes mask clicks to
	/// OnPopupOutsideClicked. It then waits for the panel to hide and undoes each step.
	/// </summary>
	private IEnumerator ShowPresentPopup()
	{
		GameMainController gameController		= GameMainController.SharedController;
		
		while (true == gameController.ScreenPopupIsShowing)
		{
			yield return new WaitForEndOfFrame();
		}
		
		gameController.ScreenPopupIsShowing 	= true;
		
		GameObject popupObj						= TallenorGlobalDefs.AddChild(gameController.ScreenRootTrans.gameObject, presentPopupPrefabObject);
		UITexture uiTexture						= popupObj.GetComponentInChildren<UITexture>();
		uiTexture.mainTexture					= presentPopupTexture;
		uiTexture.MakePixelPerfect();

		mPopupPanel								= popupObj.GetComponent<UIDressPanel>();
		
		// Lets clicks outside the popup reach the mask, whose onMaskClicked closes it.
		gameController.MainScreenMask.ColliderEnabled	= true;
		gameController.ScreenFadeMask(new Color(0.0f, 0.0f, 0.0f, 0.75f), 0.3f);
		
		gameController.MainScreenMask.onMaskClicked		+= OnPopupOutsideClicked;
		
		mPopupPanel.Appear();
		
		if (true == TallenorGlobalDefs.Settings_MusicIsOn && null != audio)
		{
			audio.clip											= presentAudioClip;
			audio.loop											= false;
			audio.Play();
		}
		
		// Counts down only while the panel is fully shown, so appear time is excluded; after 2
		// seconds the popup closes as if clicked outside. Once Disappear starts, IsShowed is
		// false, so the close is not repeated.
		float showTime						= 2.00f;
		while (false == mPopupPanel.IsHided)
		{
			yield return new WaitForEndOfFrame();
			
			if (true == mPopupPanel.IsShowed)
			{
				showTime											-= Time.deltaTime;
				if (showTime <= 0.0f)
				{
					OnPopupOutsideClicked();
				}
			}
		}

		gameController.MainScreenMask.onMaskClicked				-= OnPopupOutsideClicked;
		
		gameController.ScreenFadeMask(Color.clear, 0.3f);
		gameController.MainScreenMask.ColliderEnabled			= false;
		
		// Cleared before destroying the popup, so OnDestroy no longer sees an open popup.
		mPopupPanel												= null;
		Destroy(popupObj);
		
		gameController.ScreenPopupIsShowing 					= false;
	}
	
	/// <summary>
	/// Ignores clicks when no popup exists or while it is still appearing or disappearing.
	/// </summary>
	private void OnPopupOutsideClicked()
	{
		if (null == mPopupPanel)
		{
			return;
		}
		
		if (false == mPopupPanel.IsShowed)
		{
			return;
		}
		
		mPopupPanel.Disappear();
	}
}
