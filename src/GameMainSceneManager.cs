using UnityEngine;
using System.Collections;
using System;

[AddComponentMenu("Game/Global/Scene Manager - Main")]
public class GameMainSceneManager : GameSceneManagerBase
{
	enum PlayStatus
	{
		None,
		Play,
		VerifyParentalGate,
	}
	
	// ============ Refers To Unity Objects ============
	
	/// <summary>
	/// The name of the background resource.
	/// </summary>
	public string backgroundResourceName = "main_bg";
	/// <summary>
	/// The start audio.
	/// </summary>
	public AudioClip startAudio;

	// ============ Functional Properties ============

	/// <summary>
	/// The play status.
	/// </summary>
	PlayStatus mPlayStatus = PlayStatus.None;
	
	// ============ Private Variables ============
	
	UITexture mBackground;

	GameUISwitchSpriteIDButton mMusicButton;
	UIDressPanel mStartButtonTransPlayer;

	// ============ Core Methods Or Mod Methods ============
	
	/// <summary>
	/// Init the available types of the scene element.
	/// </summary>
	protected override void InitSceneElementTypes()
	{
		base.InitSceneElementTypes();
		mOwnedSceneElementTypes |= SceneElementType.UI
			| SceneElementType.Background;
	}
	
	/// <summary>
	/// Init the background.
	/// </summary>
	protected override void InitBackground()
	{
		base.InitBackground();
		
		mBackground = GenerateBackgroundUiTexture(
			Vector3.one,
			0,
			null,
			backgroundResourceName);
	}
	
	/// <summary>
	/// Clean the background.
	/// </summary>
	protected override void CleanBackground()
	{
		if (mBackground != null)
		{
			Destroy(mBackground.gameObject);
			mBackground = null;
		}
		base.CleanBackground();
	}
	
	protected override void InitUI()
	{
		base.InitUI();
		
		// Others.
		mMusicButton = mUiRootTrans.GetComponentInChildren<GameUISwitchSpriteIDButton>();
		// The music button is a switch button, not a GameUISpriteIDButton, so it gets its own
		// switch handlers here.
		mMusicButton.onWidgetClicked += OnSwitchSpriteButtonClicked;
		mMusicButton.onWidgetPressed += OnSwitchSpriteButtonPressed;
		
		
		// Under COPPA the music button is centred horizontally and its height scaled by 1.2, e.g.
		// y 100 becomes 120.
		if (GamePluginManager.ShareManager.RestrictForCOPPA) // only for COPPA SDK
		{
			Vector3 curMusicButtonPos = mMusicButton.transform.localPosition;
			curMusicButtonPos.x = 0;
			curMusicButtonPos.y *= 1.2f;
			mMusicButton.transform.localPosition = curMusicButtonPos;
		}
		else if (GamePluginManager.ShareManager.IsParentalGateEnabled)
		{
			Vector3 curMusicButtonPos = mMusicButton.transform.localPosition;
			// Pulls the button 3/5 of the way toward centre keeping its side, e.g. x -250 becomes
			// -150; x 0 stays 0.
			float detaX = Mathf.Abs(curMusicButtonPos.x) * 3.0f / 5.0f;
			if (curMusicButtonPos.x > 0)
			{
				curMusicButtonPos.x = detaX;
			}
			else
			{
				curMusicButtonPos.x = -detaX;
			}
			mMusicButton.transform.localPosition = curMusicButtonPos;
		}
		
		// Sprite buttons.
		GameUISpriteIDButton[] buttons = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
		foreach(GameUISpriteIDButton button in buttons)
		{
			button.onWidgetClicked += OnSpriteButtonClicked;
			button.onWidgetPressed += OnSpriteButtonPressed;
			
			// Deliberately not an else-if: COPPA hiding and the parental gate rules below can both
			// apply to the same button.
			if (GamePluginManager.ShareManager.RestrictForCOPPA) // only for COPPA SDK
			{
				switch(button.buttonId)
				{
				case GameButtonId.Main_Contest:
				case GameButtonId.Main_Facebook:
				{
					button.gameObject.SetActive(false);
					break;
				}
				}
			}
			// With the gate on, more-games and Facebook are hidden and the remaining side buttons
			// are pulled inward like the music button.
			if (GamePluginManager.ShareManager.IsParentalGateEnabled)
			{
				switch(button.buttonId)
				{
				case GameButtonId.Main_MoreGame:
				case GameButtonId.Main_Facebook:
				{
					button.gameObject.SetActive(false);
					break;
				}
					
				case GameButtonId.Main_Music:
				case GameButtonId.Main_Contest:
				{
					Vector3 curButtonPos = button.transform.localPosition;
					float detaX = Mathf.Abs(curButtonPos.x) * 3.0f / 5.0f;
					if (curButtonPos.x > 0)
					{
						curButtonPos.x = detaX;
					}
					else
					{
						curButtonPos.x = -detaX;
					}
					button.transform.localPosition = curButtonPos;
					break;
				}
				}
			}
			else
			{
				// For-parents is only reachable through the gate, so it is hidden when the gate is
				// off.
				switch (button.buttonId)
				{
				case GameButtonId.Main_ForParents:
				{
					button.gameObject.SetActive(false);
					break;
				}
				}
			}
			if (GamePluginManager.ShareManager.IsMoreGameEnabled == false)
			{
				if (button.buttonId == GameButtonId.Main_MoreGame)
				{
					button.gameObject.SetActive(false);
				}
			}
			
			if (button.buttonId == GameButtonId.Main_Start)
			{
				mStartButtonTransPlayer = button.GetComponent<UIDressPanel>();
				if (mStartButtonTransPlayer != null)
				{
					// The start button stays hidden until PlayStart makes it appear with its
					// animation.
					mStartButtonTransPlayer.gameObject.SetActive(false);
				}
			}
		}
		
		// The menu shows no character, so the dress-up character is stilled and its root hidden.
		TallenorDressController.SharedController.StopCharacterIdleAnimation(true);
		GameMainController.SharedController.SceneCharacterRootTrans.gameObject.SetActive(false);
	}
	
	protected override void CleanUI()
	{
		// mUiRootTrans is checked because CleanUI may run without InitUI having found the buttons;
		// handlers are removed to match InitUI.
		if (mUiRootTrans != null)
		{
			// Others.
			mMusicButton.onWidgetClicked -= OnSwitchSpriteButtonClicked;
			mMusicButton.onWidgetPressed -= OnSwitchSpriteButtonPressed;
			
			// Sprite buttons.
			// Buttons that InitUI hid are included.
			GameUISpriteIDButton[] buttons = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>(true);
			foreach(GameUISpriteIDButton button in buttons)
			{
				button.onWidgetClicked -= OnSpriteButtonClicked;
				button.onWidgetPressed -= OnSpriteButtonPressed;
			}
		}
		
		base.CleanUI();
	}
	
	public override void SwitchSceneSound(bool pEnabled)
	{
		base.SwitchSceneSound(pEnabled);
		
		mMusicButton.IsOn = pEnabled;
		// The click sound plays only while music is off, so turning music on is silent and turning
		// it off is heard.
		mMusicButton.GetComponent<UIPlaySound>().enabled = !pEnabled;
	}
	
	/// <summary>
	/// Play Start.
	/// </summary>
	protected override void PlayStart()
	{
		base.PlayStart();
		// Set before anything else so button handlers, the back key and the delayed app shelf
		// start reacting.
		mPlayStatus = PlayStatus.Play;
		GameMainController.SharedController.PlayBgMusic(GameData.SharedData.BgMusicResourceName(GameBgMusicType.Default), true);
		StartCoroutine(DelayShowAppShelf ());
		if (mStartButtonTransPlayer != null)
		{
			mStartButtonTransPlayer.gameObject.SetActive(true);
			mStartButtonTransPlayer.Appear();
		}
	}

	private IEnumerator DelayShowAppShelf()
	{
		// The shelf appears after one second only if the scene is still playing; leaving or
		// opening the gate in that time skips it.
		yield return new WaitForSeconds(1.0f);
		if (mPlayStatus == PlayStatus.Play)
		{
			GameMainController.SharedController.ShowOrHideAppShelf(true);
		}
	}

	/// <summary>
	/// Play End.
	/// </summary>
	protected override void PlayEnd()
	{
		// Cleared first so no button or back event is handled while the scene ends.
		mPlayStatus = PlayStatus.None;
		GamePluginManager.ShareManager.ShowMoreApps(false);
		GameMainController.SharedController.ShowOrHideAppShelf(false);

		// The start jingle respects the music setting and plays only when a clip and an
		// AudioSource exist.
		if (mMainController.MusicIsOn && startAudio != null && audio != null)
		{
			audio.PlayOneShot(startAudio);
		}
		
		base.PlayEnd();
	}
	
	/// <summary>
	/// If want to process the button-back event then please override this method.
	/// Note that: Only process when this scene running automatically.
	/// </summary>
	/// <returns>
	/// The back event.
	/// </returns>
	public override bool ProcessBackEvent()
	{
		if (base.ProcessBackEvent()) {
			return true;
		}
		
		// Back does nothing while the parental gate is open or before play starts; during play it
		// asks to end the game.
		if (mPlayStatus != PlayStatus.Play) {
			return false;
		}
		
		GameMainController.SharedController.WantEndGame();
		return true;
	}
	
	// ============ Callback Or Event Methods ============
	
	private void OnSwitchSpriteButtonClicked(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton)
	{
		// Input is ignored outside Play, which also blocks clicks while a parental gate is
		// showing.
		if (mPlayStatus != PlayStatus.Play) {
			return;
		}
		
		GameUISwitchSpriteIDButton idButton = (GameUISwitchSpriteIDButton)pButton;
		GameButtonId buttonId = idButton.buttonId;
		switch (buttonId)
		{
		case GameButtonId.Main_Music:
		{
			mMainController.MusicIsOn = !mMainController.MusicIsOn;
			break;
		}
		}
	}
	
	/// <summary>
	/// Raises the switch sprite button pressed event.
	/// </summary>
	/// <param name="pButton">P button.</param>
	/// <param name="pIsDown">If set to <c>true</c> p is down.</param>
	private void OnSwitchSpriteButtonPressed(TallenorUIWidget<TallenorUISwitchSpriteButtonData> pButton, bool pIsDown)
	{
		if (mPlayStatus != PlayStatus.Play) {
			return;
		}
		
		pButton.Pressed = pIsDown;
	}
	
	/// <summary>
	/// Raises the sprite button clicked event.
	/// </summary>
	/// <param name="pButton">P button.</param>
	private void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		if (mPlayStatus != PlayStatus.Play) {
			return;
		}

		GameUISpriteIDButton idButton = (GameUISpriteIDButton)pButton;
		GameButtonId buttonId = idButton.buttonId;
		switch (buttonId)
		{
		case GameButtonId.Main_Start:
		{
			// The next scene is chosen before PlayEnd, which hands over to the base scene change.
			GameMainController.SharedController.WillSwitchNextScene(GameSceneId.Dress);
			PlayEnd();
			break;
		}

		case GameButtonId.Main_Contest:
		{
			GamePluginManager.ShareManager.WebViewShowContest();
			break;
		}
			
		case GameButtonId.Main_ForParents:
		{
			StartCoroutine(VerifyParentalGateAndProcessAction(() => {
				GamePluginManager.ShareManager.ShowForParents();
			}));
			break;
		}
		
		case GameButtonId.Main_Facebook:
		{
			StartCoroutine(VerifyParentalGateAndProcessAction(() => { 
				GamePluginManager.ShareManager.WebViewShowFacebook(); 
			}));
			break;
		}
			
		case GameButtonId.Main_MoreGame:
		{
			StartCoroutine(VerifyParentalGateAndProcessAction(() => {  
				GamePluginManager.ShareManager.WebViewShowMoreGames(); 
			}));
			break;
		}
		}
	}
	
	/// <summary>
	/// Raises the sprite button pressed event.
	/// </summary>
	/// <param name="pButton">P button.</param>
	/// <param name="pIsDown">If set to <c>true</c> p is down.</param>
	private void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
	{
		if (mPlayStatus != PlayStatus.Play) {
			return;
		}
		
		pButton.Pressed = pIsDown;
	}
	
	IEnumerator VerifyParentalGateAndProcessAction(Action pAction)
	{
		if (pAction == null) {
			yield break;
		}
		
		// Status is moved off Play so other buttons and back are ignored until the gate finishes,
		// whatever its result.
		mPlayStatus = PlayStatus.VerifyParentalGate;
		// With the gate disabled the action runs at once without asking.
		bool isVerifyed = !GamePluginManager.ShareManager.IsParentalGateEnabled;
		if (!isVerifyed) {
			yield return StartCoroutine(GamePluginManager.ShareManager.ShowParentalGate((pIsverified) => {
				isVerifyed = pIsverified;
			}));
		}
		if (isVerifyed) {
			pAction();
		}
		// Play is restored even when verification fails, so the menu becomes usable again.
		mPlayStatus = PlayStatus.Play;
	}
}
