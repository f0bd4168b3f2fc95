/*
 * Runs the store scene: it owns a background texture and the UI, fills two grids with one button
 * per store product, and drives purchase and restore through a single GameStoreProductPurchase
 * instance. mPlayStatus gates input, because click handlers act only in StorePlay. Starting a
 * preview or a restore moves it to StorePreview or StoreRestore, and the purchase object's
 * onProcessFinished callback returns it to StorePlay. Each Init override calls base first and each
 * Clean override calls base last. The back event and the back button both leave through
 * WillReturnPrevScene followed by PlayEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Tallenor;

[AddComponentMenu("Game/Global/Scene Manager - Store")]
public class GameStoreSceneManager: GameSceneManagerBase
{
	/// <summary>
	/// Store-level state kept apart from the base class's scene status; StorePlay is the only state
	/// that accepts clicks on the scene's buttons.
	/// </summary>
	protected enum PlayStatus
	{
		None					= 0,
		StorePlay				= 1,
		StorePreview			= 2,
		StoreRestore			= 3,
	}
	
	// dynamics
	private PlayStatus mPlayStatus				= PlayStatus.None;
	private UITexture mBackground				= null;
	
	// for store product
	public GameObject uiDressStoreProductBigItemObjectPrefab		= null;
	public GameObject uiDressStoreProductSmallItemObjectPrefab		= null;
	/// <summary>
	/// Filled by InitStoreProductItems and read by UpdateStoreProductItemPriceLabels, which does
	/// nothing while this is still null.
	/// </summary>
	private List<GameUIStoreProductSpriteButton> mProductButtons	= null;
	public string backgroundResourceName							= "store_bg";
	public string uiDressStoreProductUiAtlasHdResourceName			= "uiatlas_store_product_4x";
	
	// for store product purchase
	public GameObject storeProductPurchaseObjectPrefab				= null;
	/// <summary>
	/// At most one purchase or restore runs at a time: both flows refuse to start while this is
	/// set, and it is cleared only in OnStoreProductProductProcessFinished.
	/// </summary>
	private GameStoreProductPurchase mGameStoreProductPurchase		= null;
	
	// ---------------------------------------------------------------- //
	// protected
	// ---------------------------------------------------------------- //
	
	protected override void InitSceneElementTypes()
	{
		base.InitSceneElementTypes();
		
		// Adds UI and Background to the element types the base already owns, so InitUI/CleanUI and
		// InitBackground/CleanBackground are run for this scene.
		mOwnedSceneElementTypes	|= SceneElementType.UI | SceneElementType.Background;
	} // InitSceneElementTypes()
	
	protected override void InitBackground()
	{
		base.InitBackground();
		
		mBackground					= GenerateBackgroundUiTexture(Vector3.one, 0, null, backgroundResourceName);
	} // InitBackground()
	
	protected override void CleanBackground()
	{
		if(mBackground != null)
		{
			// Destroys the whole texture object, then drops the reference so a second call skips
			// this block.
			UnityEngine.Object.Destroy(mBackground.gameObject);
			mBackground				= null;
		}
		
		base.CleanBackground();
	} // CleanBackground()
	
	protected override void InitUI()
	{
		base.InitUI();
		
		GameUISpriteIDButton[] aButtons	= mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
		foreach(GameUISpriteIDButton aButton in aButtons)
		{
			// The restore button is deactivated when the share manager reports restore is
			// unavailable, but it still gets its handlers.
			if(aButton.buttonId == GameButtonId.Store_Restore && (!GamePluginManager.ShareManager.StoreKitCanRestore))
			{
				aButton.gameObject.SetActive(false);
			}
			
			aButton.onWidgetClicked	+= OnSpriteButtonClicked;
			aButton.onWidgetPressed	+= OnSpriteButtonPressed;
		}
		
		InitStoreProductItems();
		
		// While the store is shown, the dress character stops its idle animation and its scene
		// root is hidden.
		TallenorDressController.SharedController.StopCharacterIdleAnimation(true);
		GameMainController.SharedController.SceneCharacterRootTrans.gameObject.SetActive(false);
	} // InitUI()
	
	protected override void CleanUI()
	{
		if(mUiRootTrans != null)
		{
			// Unsubscribes from the buttons found at cleanup time, before base.CleanUI.
			GameUISpriteIDButton[] aButtons	= mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
			foreach(GameUISpriteIDButton aButton in aButtons)
			{
				aButton.onWidgetClicked		-= OnSpriteButtonClicked;
				aButton.onWidgetPressed		-= OnSpriteButtonPressed;
			}
		}
		
		base.CleanUI();
	} // CleanUI()

	protected override void PlayStart()
	{
		base.PlayStart();
		
		mPlayStatus					= PlayStatus.StorePlay;
	} // PlayStart()

	protected override void PlayEnd()
	{
		// Set before base.PlayEnd so click handlers, which need StorePlay, ignore input from here
		// on.
		mPlayStatus					= PlayStatus.None;
		base.PlayEnd();
	} // PlayEnd()
	
	public override bool ProcessBackEvent()
	{
		// A back event the base class handles is not processed here.
		if(base.ProcessBackEvent() == true)
		{
			return true;
		}
		
		switch(mPlayStatus)
		{
		case PlayStatus.StorePlay:
			{
				GameMainController.SharedController.WillReturnPrevScene();
				PlayEnd();
			}
			break;
		case PlayStatus.StorePreview:
			{
				if(mGameStoreProductPurchase != null)
				{
					mGameStoreProductPurchase.ProcessBackEvent();
				}
			}
			break;
		}
		
		// Always reports the event as handled once the base class declines it.
		return true;
	} // ProcessBackEvent()
	
	private void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if(mPlayStatus != PlayStatus.StorePlay)
		{
			return;
		}
		
		GameUISpriteIDButton aGameButton	= (GameUISpriteIDButton)pButton;
		switch(aGameButton.buttonId)
		{
		case GameButtonId.Common_Back:
			{
				GameMainController.SharedController.WillReturnPrevScene();
				PlayEnd();
			}
			break;
		case GameButtonId.Store_Restore:
			{
				if(mGameStoreProductPurchase != null)
				{
					// A purchase or restore is already running, so a second one is not started.
					break;
				}

				GameObject aStoreProductPurchaseObject	= Instantiate(storeProductPurchaseObjectPrefab) as GameObject;
				if(aStoreProductPurchaseObject != null)
				{
					mGameStoreProductPurchase			= aStoreProductPurchaseObject.GetComponent<GameStoreProductPurchase>();
					mGameStoreProductPurchase.onProcessFinished	+= OnStoreProductProductProcessFinished;
					mPlayStatus							= PlayStatus.StoreRestore;
					StartCoroutine(mGameStoreProductPurchase.ProcessRestore());
				}
			}
			break;
		}
	} // OnSpriteButtonClicked()
	
	private void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		// Scene buttons track the base scene status rather than mPlayStatus, so they still show
		// pressed while a preview or restore runs.
		if(mSceneStatus != SceneStatus.ScenePlay)
		{
			return;
		}
		
		pButton.Pressed				= pIsDown;
	} // OnSpriteButtonPressed()
	
	private void InitStoreProductItems()
	{
		UIGrid aGridBig							= null;
		UIGrid aGridSmall						= null;
		UIGrid[] aGrids							= mUiRootTrans.GetComponentsInChildren<UIGrid>();
		foreach(UIGrid aGrid in aGrids)
		{
			// The first grid found becomes the big grid and each later one overwrites the small
			// grid, so with two grids each gets one.
			if(aGridBig == null)
			{
				aGridBig						= aGrid;
			}
			else
			{
				aGridSmall						= aGrid;
			}
		}
		// If the big grid sits inside the small one they swap, so the big grid is always the outer
		// of the two.
		if(aGridBig.transform.IsChildOf(aGridSmall.transform))
		{
			UIGrid aGridTmp						= aGridBig;
			aGridBig							= aGridSmall;
			aGridSmall							= aGridTmp;
		}
		
		mProductButtons							= new List<GameUIStoreProductSpriteButton>();
		List<TallenorStoreProductItemData> aDatas	= GameData.SharedData.StoreProductDatas;
		string aStoreProductUnlockAllBundleIdentifier
												= GamePluginManager.ShareManager.StoreProductBundleIdentifier(GameStoreProductId.Unlock_All);
		UIAtlas aHdUiAtlas						= null;
		if(TallenorPlatformSpecialSettings.IsHighResolutionDevice == true
				&& (!string.IsNullOrEmpty(uiDressStoreProductUiAtlasHdResourceName)))
		{
			GameObject aHdUiAtlasPrefab			= Resources.Load(uiDressStoreProductUiAtlasHdResourceName, typeof(GameObject)) as GameObject;
			if(aHdUiAtlasPrefab != null)
			{
				aHdUiAtlas						= aHdUiAtlasPrefab.GetComponent<UIAtlas>();
			}
		}
		for(int i = 0; i < aDatas.Count; i++)
		{
			GameObject aWidgetObject			= null;
			// Only the product whose bundle id matches the Unlock_All bundle goes into the big
			// grid; every other product goes into the small grid.
			if(aDatas[i].BundleId == aStoreProductUnlockAllBundleIdentifier)
			{
				if(aGridBig != null)
				{
					aWidgetObject				= TallenorGlobalDefs.AddChild(aGridBig.gameObject, uiDressStoreProductBigItemObjectPrefab);
				}
			}
			else
			{
				if(aGridSmall != null)
				{
					aWidgetObject				= TallenorGlobalDefs.AddChild(aGridSmall.gameObject, uiDressStoreProductSmallItemObjectPrefab);
				}
			}
			// A product with no target grid gets no button and is left out of mProductButtons.
			if(aWidgetObject == null)
			{
				continue;
			}
			
			GameUIStoreProductSpriteButton aUiDressStoreProductButton	= aWidgetObject.GetComponent<GameUIStoreProductSpriteButton>();
			aUiDressStoreProductButton.onWidgetClicked	+= OnStoreProductButtonClicked;
			aUiDressStoreProductButton.onWidgetPressed	+= OnStoreProductButtonPressed;
			// Without a loaded HD atlas the button keeps the atlas from its prefab.
			if(aHdUiAtlas != null)
			{
				aUiDressStoreProductButton.UiAtlas		= aHdUiAtlas;
			}
			aUiDressStoreProductButton.StoreProductData	= aDatas[i];
			// Depth rises with list order starting at 100; for i = 7 the depth is 107 and the name
			// starts "007 StoreProduct - " followed by the bundle id.
			aUiDressStoreProductButton.Depth			= 100 + i;
			aUiDressStoreProductButton.name				= string.Format("{0:D3}", i) + @" StoreProduct - " + aDatas[i].BundleId;
			
			mProductButtons.Add(aUiDressStoreProductButton);
		}
		
		if(aGridSmall != null)
		{
			// Asks each grid to lay out its new children again.
			aGridSmall.repositionNow			= true;
		}
		if(aGridBig != null)
		{
			aGridBig.repositionNow				= true;
		}
	} // InitStoreProductItems()
	
	private void OnStoreProductButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if(mPlayStatus != PlayStatus.StorePlay)
		{
			return;
		}
		
		GameUIStoreProductSpriteButton aUiItem		= (GameUIStoreProductSpriteButton)pButton;
		// Owned products start no purchase; the price labels are refreshed, after the prompt is
		// closed when the share manager asks for one.
		if(aUiItem.StoreProductData.IsContentsObtained)
		{
			if(GamePluginManager.ShareManager.StoreKitShouldShowPrompt)
			{
				StartCoroutine(GamePluginManager.ShareManager.AlertViewShow(Localization.Get("txt_prompt_title_info"), Localization.Get("txt_prompt_info_store_unlocked"), Localization.Get("txt_prompt_button_ok"), null, delegate(bool pResult) {
					UpdateStoreProductItemPriceLabels();
				}));
			}
			else
			{
				UpdateStoreProductItemPriceLabels();
			}
			return;
		}

		if(mGameStoreProductPurchase != null)
		{
			return;
		}
		
		GameObject aStoreProductPurchaseObject	= Instantiate(storeProductPurchaseObjectPrefab) as GameObject;
		if(aStoreProductPurchaseObject != null)
		{
			mGameStoreProductPurchase			= aStoreProductPurchaseObject.GetComponent<GameStoreProductPurchase>();
			mGameStoreProductPurchase.onProcessFinished	+= OnStoreProductProductProcessFinished;
			// Switching to StorePreview blocks further product clicks until the purchase object
			// reports it has finished.
			mPlayStatus							= PlayStatus.StorePreview;
			StartCoroutine(mGameStoreProductPurchase.ProcessPreviewPurchase(aUiItem.StoreProductData));
		}
	} // OnStoreProductButtonClicked()
	
	private void OnStoreProductButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		// Product buttons show pressed only in StorePlay, unlike the scene buttons, which check
		// the base scene status.
		if(mPlayStatus != PlayStatus.StorePlay)
		{
			return;
		}
		
		pButton.Pressed				= pIsDown;
	} // OnStoreProductButtonPressed()
	
	private void OnStoreProductProductProcessFinished()
	{
		// Clearing the reference lets the next purchase or restore start, and StorePlay is
		// restored last so input reopens only after the labels are refreshed.
		mGameStoreProductPurchase		= null;
		
		GameMainController.SharedController.RequestCleanAssets();
		UpdateStoreProductItemPriceLabels();
		
		mPlayStatus						= PlayStatus.StorePlay;
	} // OnStoreProductProductProcessFinished()
	
	public void UpdateStoreProductItemPriceLabels()
	{
		if(mProductButtons == null)
		{
			return;
		}
		
		foreach(GameUIStoreProductSpriteButton aUiItem in mProductButtons)
		{
			// Each button recomputes its own price label from its product data.
			aUiItem.UpdatePriceLabel();
		}
	} // UpdateStoreProductItemPriceLabels()
} // class GameStoreSceneManager
