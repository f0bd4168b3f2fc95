/*
 * Manages a two-step selection, first a bridegroom and then a wedding scene. InitUI builds a
 * button grid for each step from GameData content infos, hooks up click and press handlers, gives
 * sprites that lack one the device-matched atlas, hides the scene characters, and starts the
 * switch into SelectBridegroom. mPlayStatus decides which handler branch acts, and it is
 * SelectSwitch during panel transitions. mStoreIsProcessing blocks input while the store flow
 * runs. Locked buttons start the store flow. Unlocked choices either move to the next panel or end
 * the scene with WillSwitchNextScene followed by PlayEnd. CleanUI unhooks the handlers that InitUI
 * added.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Game/Global/Scene Manager - Select Bridegroom")]
public class GameWeddingSelectSceneManager : GameSceneManagerBase {
	// play status
	private enum PlayStatus : int
	{
		None = 0,
		SelectBridegroom,
		SelectScene,
		/// <summary>
		/// Set while SwitchSelectPanel animates; handlers that look for a particular status do
		/// nothing then.
		/// </summary>
		SelectSwitch
	}

	// private vars
	private PlayStatus mPlayStatus = PlayStatus.None;
	private UITexture mBackground;
	/// <summary>
	/// Given to every UI sprite that has no atlas of its own.
	/// </summary>
	private UIAtlas mNeedMatchedUIAtlas;
	
	// private vars - select bridegroom
	public GameObject bridegroomButtonObjectPrefab;
	private UIDressPanel mSelectBridegroomPanel;
	private TallenorUILockSwitchSpriteButtonWithStringID[] mBridegroomButtons;
	
	// private vars - select scene
	public GameObject sceneButtonObjectPrefab;
	private UIDressPanel mSelectScenePanel;
	private TallenorUILockSpriteButtonWithStringID[] mSceneButtons;
	
	/// <summary>
	/// True while UpdateProductInfosAndEnterStore runs; the back event and every click and press
	/// handler return early while it is set.
	/// </summary>
	private bool mStoreIsProcessing = false;

	// public vars
	public string backgroundResourceName = "select_bg";
	public string needMatchedUIAtlasResourceName = "uiatlas_wedding_select";
	
	// MonoBehaviour's funcs
	protected override void InitSceneElementTypes()
	{
		base.InitSceneElementTypes();
		
		mOwnedSceneElementTypes |= SceneElementType.UI | SceneElementType.Background;
	}
	
	protected override void InitBackground()
	{
		base.InitBackground();
		
		mBackground = GenerateBackgroundUiTexture(Vector3.one, 0, null, backgroundResourceName);
	}
	
	protected override void CleanBackground()
	{
		if (mBackground != null)
		{
			// Destroys the texture's whole GameObject, not just the component.
			Destroy(mBackground.gameObject);
			mBackground = null;
		}
		
		base.CleanBackground();
	}
	
	protected override void InitUI()
	{
		base.InitUI();
		
		GameObject obj;
		
		// find ui components
		obj = GameObject.FindWithTag("UIPanel_Select_Bridegroom");
		// FindWithTag finds only active objects, so both tagged panels must exist and be active at
		// this point.
		mSelectBridegroomPanel = obj.GetComponent<UIDressPanel>();
		
		obj = GameObject.FindWithTag("UIPanel_Select_Scene");
		mSelectScenePanel = obj.GetComponent<UIDressPanel>();
		
		// generate bridegroom items
		UIGrid grid = mSelectBridegroomPanel.GetComponentInChildren<UIGrid>();
		var weddingBridegroomInfos = GameData.SharedData.WeddingContentInfos(GameWeddingContentType.Bridegroom);
		foreach (var itemInfo in weddingBridegroomInfos)
		{
			string contentID = itemInfo.Key;
			GameWeddingRoleInfo roleInfo = (GameWeddingRoleInfo)itemInfo.Value;
			
			// Roles without UiData get no button.
			if (roleInfo.UiData == null)
				continue;
			
			GameObject childObj = TallenorGlobalDefs.AddChild(grid.gameObject, bridegroomButtonObjectPrefab);
			if (childObj == null)
				continue;
			
			TallenorUILockSwitchSpriteButtonWithStringID switchButton = childObj.GetComponent<TallenorUILockSwitchSpriteButtonWithStringID>();
			
			// The role's UiData must really be switch-button data, or this cast throws.
			switchButton.contentData = (TallenorUISwitchSpriteButtonData)roleInfo.UiData;
			switchButton.StringIdentifier = contentID;
			switchButton.IsOn = false;
			switchButton.IsLocked = roleInfo.IsLocked;
			switchButton.name = (roleInfo.IsLocked ? string.Empty : "_") + "button [bridegroom] - " + contentID;
			
			switchButton.onWidgetClicked += OnSwitchSpriteButtonClicked;
			switchButton.onWidgetPressed += OnSwitchSpriteButtonPressed;
		}
		
		// The array is read back from the grid, so it holds the grid's actual children of this
		// type, not only those added in the loop.
		mBridegroomButtons = grid.GetComponentsInChildren<TallenorUILockSwitchSpriteButtonWithStringID>();
		
		Vector3 localPos = grid.transform.localPosition;
		// Centres the row when the grid lays cells out left to right: with cellWidth 200 and 4
		// buttons, x = -200*3/2 = -300, so cells at 0 to 600 sit from -300 to 300. With no
		// buttons, x = +cellWidth/2.
		localPos.x = -grid.cellWidth * (mBridegroomButtons.Length - 1) / 2.0f;
		grid.transform.localPosition = localPos;
		// Asks the grid to lay out its children again after the new buttons were added.
		grid.repositionNow = true;
		
		grid = mSelectScenePanel.GetComponentInChildren<UIGrid>();
		var weddingSceneInfos = GameData.SharedData.WeddingContentInfos(GameWeddingContentType.Scene);
		foreach (var itemInfo in weddingSceneInfos)
		{
			GameObject childObj = TallenorGlobalDefs.AddChild(grid.gameObject, sceneButtonObjectPrefab);
			if (childObj == null)
				continue;
			
			string contentID = itemInfo.Key;
			GameWeddingSceneInfo sceneInfo = (GameWeddingSceneInfo)itemInfo.Value;
			
			TallenorUILockSpriteButtonWithStringID spriteButton = childObj.GetComponent<TallenorUILockSpriteButtonWithStringID>();
			
			spriteButton.contentData = (TallenorUISpriteButtonData)sceneInfo.UiData;
			spriteButton.StringIdentifier = contentID;
			spriteButton.IsLocked = sceneInfo.IsLocked;
			spriteButton.name = (sceneInfo.IsLocked ? string.Empty : "_") + "button [scene] - " + contentID;
			
			spriteButton.onWidgetClicked += OnSpriteButtonClicked;
			spriteButton.onWidgetPressed += OnSpriteButtonPressed;
		}
		
		mSceneButtons = grid.GetComponentsInChildren<TallenorUILockSpriteButtonWithStringID>();
		
		localPos = grid.transform.localPosition;
		localPos.x = -grid.cellWidth * (mSceneButtons.Length - 1) / 2.0f;
		grid.transform.localPosition = localPos;
		grid.repositionNow = true;
		
		// register other events
		GameUISpriteIDButton[] ids = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
		foreach (GameUISpriteIDButton id in ids)
		{
			id.onWidgetClicked += OnSpriteButtonClicked;
			id.onWidgetPressed += OnSpriteButtonPressed;
		}
		
		// match ui sprite
		mNeedMatchedUIAtlas = TallenorPlatformSpecialSettings.LoadResourceMatchDevice<UIAtlas>(needMatchedUIAtlasResourceName);
		
		// Passing true also includes sprites on inactive objects, so the hidden panel gets the
		// atlas as well.
		UISprite[] sprites = mUiRootTrans.GetComponentsInChildren<UISprite>(true);
		if (sprites != null && sprites.Length > 0)
		{
			foreach (UISprite sprite in sprites)
			{
				// Only a missing atlas is filled in; sprites that already have one keep it.
				if (sprite.atlas == null)
					sprite.atlas = mNeedMatchedUIAtlas;
			}
		}
		
		// stop idle anim & hide roles
		TallenorDressController.SharedController.StopCharacterIdleAnimation(true);
		GameMainController.SharedController.SceneCharacterRootTrans.gameObject.SetActive(false);
		
		// toggle selector
		StartCoroutine(SwitchSelectPanel(mSelectScenePanel, mSelectBridegroomPanel, PlayStatus.SelectBridegroom));
	}
	
	protected override void CleanUI()
	{
		// Both button arrays are set by InitUI, so CleanUI has to follow it.
		foreach (var button in mBridegroomButtons)
		{
			if (button != null)
			{
				button.onWidgetClicked -= OnSwitchSpriteButtonClicked;
				button.onWidgetPressed -= OnSwitchSpriteButtonPressed;
			}
		}
		
		foreach (var button in mSceneButtons)
		{
			if (button != null)
			{
				button.onWidgetClicked -= OnSpriteButtonClicked;
				button.onWidgetPressed -= OnSpriteButtonPressed;
			}
		}
		
		if (mUiRootTrans != null)
		{
			GameUISpriteIDButton[] ids = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
			foreach (GameUISpriteIDButton id in ids)
			{
				if (id != null)
				{
					id.onWidgetClicked -= OnSpriteButtonClicked;
					id.onWidgetPressed -= OnSpriteButtonPressed;
				}
			}
		}
		
		base.CleanUI();
	}
	
	// public methods
	public override bool ProcessBackEvent()
	{
		if (base.ProcessBackEvent())
			return true;
		
		// Returning false leaves the back event unhandled. In the None or SelectSwitch states the
		// event is still consumed below, but nothing happens.
		if (mSceneStatus != SceneStatus.ScenePlay || mStoreIsProcessing)
			return false;
		
		switch (mPlayStatus)
		{
		case PlayStatus.SelectBridegroom:
			GameMainController.SharedController.WillSwitchNextScene(GameSceneId.Dress);
			PlayEnd();
			break;
		case PlayStatus.SelectScene:
			StartCoroutine(SwitchSelectPanel(mSelectScenePanel, mSelectBridegroomPanel, PlayStatus.SelectBridegroom));
			break;
		}
		
		return true;
	}
	
	// private methods
	private void OnSwitchSpriteButtonClicked(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton)
	{
		if (mSceneStatus != SceneStatus.ScenePlay || mStoreIsProcessing)
			return;
		
		if (mPlayStatus != PlayStatus.SelectBridegroom)
			return;
		
		// Only bridegroom switch buttons are wired to this handler, so the cast holds.
		TallenorUILockSwitchSpriteButtonWithStringID switchButton = (TallenorUILockSwitchSpriteButtonWithStringID)pButton;
		
		if (switchButton.IsLocked)
		{
			StartCoroutine(UpdateProductInfosAndEnterStore());
			return;
		}
		
		// Only when GameData accepts the choice are the buttons made exclusive, with just the
		// clicked ID on, and the scene panel shown; otherwise nothing changes.
		if (GameData.SharedData.WeddingSelectContentInfo(GameWeddingContentType.Bridegroom, switchButton.StringIdentifier))
		{
			foreach (var button in mBridegroomButtons)
			{
				button.IsOn = (button.StringIdentifier == switchButton.StringIdentifier);
			}
			
			StartCoroutine(SwitchSelectPanel(mSelectBridegroomPanel, mSelectScenePanel, PlayStatus.SelectScene));
		}
	}
	
	private void OnSwitchSpriteButtonPressed(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton, bool pIsDown)
	{
		if (mSceneStatus != SceneStatus.ScenePlay || mStoreIsProcessing)
			return;
		
		if (mPlayStatus != PlayStatus.SelectBridegroom)
			return;
		
		TallenorUILockSwitchSpriteButtonWithStringID switchButton = (TallenorUILockSwitchSpriteButtonWithStringID)pButton;
		
		// Locked buttons never show a pressed state.
		if (!switchButton.IsLocked)
			switchButton.Pressed = pIsDown;
	}
	
	private void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if (mSceneStatus != SceneStatus.ScenePlay || mStoreIsProcessing)
			return;
		
		switch (mPlayStatus)
		{
		case PlayStatus.SelectBridegroom:
			
			// In this state only the back ID button acts; scene buttons are not visible and are
			// ignored.
			if (pButton is GameUISpriteIDButton)
			{
				GameUISpriteIDButton idButton = (GameUISpriteIDButton)pButton;
				if (idButton.buttonId == GameButtonId.Common_Back)
				{
					GameMainController.SharedController.WillSwitchNextScene(GameSceneId.Dress);
					PlayEnd();
				}
			}
			
			break;
		case PlayStatus.SelectScene:
			
			if (pButton is TallenorUILockSpriteButtonWithStringID)
			{
				TallenorUILockSpriteButtonWithStringID sceneButton = (TallenorUILockSpriteButtonWithStringID)pButton;
				
				if (sceneButton.IsLocked)
				{
					StartCoroutine(UpdateProductInfosAndEnterStore());
					break;
				}
				
				GameWeddingSceneInfo sceneInfo = (GameWeddingSceneInfo)GameData.SharedData.WeddingContentInfo(GameWeddingContentType.Scene, sceneButton.StringIdentifier);
				// Scenes with no SceneId stay on this panel.
				if (sceneInfo.SceneId == GameSceneId.None)
					break;
				
				GameMainController.SharedController.WillSwitchNextScene(sceneInfo.SceneId);
				PlayEnd();
			}
			else if (pButton is GameUISpriteIDButton)
			{
				GameUISpriteIDButton idButton = (GameUISpriteIDButton)pButton;
				if (idButton.buttonId == GameButtonId.Common_Back)
				{
					StartCoroutine(SwitchSelectPanel(mSelectScenePanel, mSelectBridegroomPanel, PlayStatus.SelectBridegroom));
				}
			}
			
			break;
		}
	}
	
	private void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		if (mSceneStatus != SceneStatus.ScenePlay || mStoreIsProcessing)
			return;
		
		if (pButton is TallenorUILockSpriteButtonWithStringID)
		{
			TallenorUILockSpriteButtonWithStringID sceneButton = (TallenorUILockSpriteButtonWithStringID)pButton;
			
			if (sceneButton.IsLocked)
				return;
		}
		
		// Every other button, ID buttons included, shows its pressed state whatever mPlayStatus
		// is.
		pButton.Pressed = pIsDown;
	}
	
	private IEnumerator SwitchSelectPanel(UIDressPanel pFromPanel, UIDressPanel pToPanel, PlayStatus pToStatus)
	{
		// Set first so that clicks during the animation are ignored.
		mPlayStatus = PlayStatus.SelectSwitch;
		
		pFromPanel.Disappear();
		// Waits frame by frame and deactivates the old panel only once it is fully hidden.
		while (!pFromPanel.IsHided)
		{
			yield return new WaitForEndOfFrame();
		}
		pFromPanel.gameObject.SetActive(false);
		
		// The panel is activated before Appear, so its show animation can run.
		pToPanel.gameObject.SetActive(true);
		pToPanel.Appear();
		while (!pToPanel.IsShowed)
		{
			yield return new WaitForEndOfFrame();
		}
		
		// The target status is set only after the new panel is fully shown.
		mPlayStatus = pToStatus;
	}
	
	private IEnumerator UpdateProductInfosAndEnterStore()
	{
		// Every early exit clears this flag; the store path ends the scene with PlayEnd and leaves
		// it set.
		mStoreIsProcessing = true;
		
		GamePluginManager pluginManager = GamePluginManager.ShareManager;
		
		if (!pluginManager.StoreKitIsSupported)
		{
			yield return StartCoroutine(pluginManager.AlertViewShow(Localization.Get("txt_prompt_title_info"), Localization.Get("txt_prompt_info_store_not_supported"), Localization.Get("txt_prompt_button_ok"), null, null));
			
			mStoreIsProcessing = false;
			yield break;
		}
		
		// check parental gate
		bool isVerifyed = !pluginManager.IsParentalGateEnabled;
		
		if (!isVerifyed)
		{
			// The callback writes into the local before the awaited coroutine completes, and the
			// check below reads it.
			yield return StartCoroutine(pluginManager.ShowParentalGate(delegate(bool pIsverified) {
				isVerifyed = pIsverified;
			}));
		}
		
		if (!isVerifyed)
		{
			mStoreIsProcessing = false;
			yield break;
		}
		
		// update product infos
		if (!pluginManager.StoreProductInfoIsUpdated)
		{
			yield return StartCoroutine(pluginManager.StoreKitUpdateProductInfos());
		}
		
		GameMainController.SharedController.WillSwitchNextScene(GameSceneId.Store);
		PlayEnd();
	}
}
