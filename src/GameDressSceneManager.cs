/*
 * Runs the dress-up scene on top of the base scene lifecycle. It builds the background, activates
 * the character and pet held by the main controller, and fills a category panel; picking a
 * category fills a second icon panel. A small state machine in PlayUpdate gates all input:
 * handlers act only in DressPlay, while DressPrepare, DressIconPrepare and DressSkinSwitch each
 * wait for the dress controller or icon atlases to be ready, apply the change and return to
 * DressPlay. Drag and pinch move, rotate and scale the content root, and FocusSceneContent
 * animates it toward category focus poses. Store, wedding and daily-present flows run as
 * coroutines that park the status or set a showing flag to block other input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameDressSceneManager : GameSceneManagerBase
{
    /// <summary>
    /// Scene play states. PlayUpdate has no case for None or DressWaitForStore, so nothing advances
    /// in those states. Every handler that requires DressPlay ignores input until a coroutine
    /// restores DressPlay or PlayEnd sets None.
    /// </summary>
    private enum PlayStatus
    {
        None = 0,
        DressPrepare,
        DressIconPrepare,
        DressPlay,
        DressSkinSwitch,
        DressWaitForStore,
    }

    public string backgroundResourceName = "dress_bg";
    /// <summary>
    /// The atlas is loaded per device in InitUI. It is assigned to UI sprites that have no atlas,
    /// to every category item and to pet icon items.
    /// </summary>
    public string needMatchedUIAtlasResourceName = "uiatlas_dress_category";

    public GameObject uiCategoryItemObjectPrefab;
    public GameObject uiIconItemObjectPrefab;
    /// <summary>
    /// Seconds the icon panel may stay shown without interaction before PlayUpdate closes it. A
    /// value of zero or less turns auto-close off.
    /// </summary>
    public float uiIconPanelShowIdleMaxTime;
    public GameObject dailyPresentInvitationObjectPrefab;

    /// <summary>
    /// Stays None until PlayStart sets DressPlay, and returns to None in PlayEnd.
    /// </summary>
    private PlayStatus mPlayStatus;

    private GameData mData;

    private TallenorDressController mDressController;
    private TallenorDressAssetManager mDressAssetManager;

    private GameMainController mGameMainController;
    private Transform mCharacterTrans;
    private Transform mCharacterPetTrans;
    /// <summary>
    /// Idle player on the pet. It is disabled while the dressed animation plays and re-enabled by
    /// the DressPlay branch of PlayUpdate once the legacy Animation stops.
    /// </summary>
    private TallenorRoleIdleAnimationPlayer mCharacterPetIdlePlayer;
    /// <summary>
    /// True from the start of the pet's dressed animation until PlayUpdate sees that the animation
    /// has finished.
    /// </summary>
    private bool mCharacterPetDressedEffectIsPlaying;
    /// <summary>
    /// Set when a style item is added and its category should trigger the pet effect; consumed the
    /// next time DressPrepare completes.
    /// </summary>
    private bool mCharacterPetShouldShowDressEffect;

    private UITexture mBackground;
    private Transform mBackgroundTrans;

    private UIAtlas mNeedMatchedUIAtlas;
    private UIDressPanel mUiDressCategoryPanel;
    private UIDressCategoryItem mCurrSelectedCategoryItem;
    private UIDressPanel mUiDressIconPanel;
    /// <summary>
    /// Time.time at which the icon panel's idle countdown started. float.MaxValue effectively
    /// pauses the countdown while an item is loading or held down.
    /// </summary>
    private float mUiDressIconPanelIdleStartTime;
    /// <summary>
    /// True when the icon panel must be rebuilt for a newly chosen category before it appears.
    /// False when the same category is reopened, so the existing items are reused.
    /// </summary>
    private bool mUiDressIconPanelShouldUpdated;
    private UILabel mInvitationTimesLabel;

    /// <summary>
    /// Decided once at drag start: true rotates the character, false moves the content vertically.
    /// </summary>
    private bool mIsDragRotating;
    /// <summary>
    /// World hit point and its offset from the content root. Drag and pinch share these fields;
    /// each recomputes them in its Started phase.
    /// </summary>
    private Vector3 mHitPointPos;
    private Vector3 mHitPointOffset;
    /// <summary>
    /// Screen Y of the background's upper and lower edges, captured once in InitBackground.
    /// FitToBackgroundEdges measures current edges against these values.
    /// </summary>
    private float mBackgroundUpperEdgeScreenPosY;
    private float mBackgroundLowerEdgeScreenPosY;
    /// <summary>
    /// Pose that CloseDressIconPanel animates back to. PlayStart, drag and pinch update it, but
    /// focus animations do not.
    /// </summary>
    private Vector3 mContentRecordPos;
    private Vector3 mContentRecordScale;
    private float mCharacterRecordAngle;
    /// <summary>
    /// mContentIsFocusing marks a running FocusSceneContent. mContentFocusForceStop asks the
    /// running one to quit so a newer call can take over.
    /// </summary>
    private bool mContentIsFocusing;
    private bool mContentFocusForceStop;

    private GameInvitationPresent mInvitationPresent;
    private bool mDailyPresentIsShowing;

    /// <summary>
    /// Caches the main controller and the character and pet transforms. Most members dereference
    /// mGameMainController without a null check, so this scene needs a GameMainController assigned
    /// before Init runs.
    /// </summary>
    public override ITallenorSceneManagerController MainController
    {
        set
        {
            base.MainController = value;
            if (mMainController != null && mMainController is GameMainController)
            {
                mGameMainController = (GameMainController)mMainController;
                mCharacterTrans = mGameMainController.SceneCharacterTrans;
                mCharacterPetTrans = mGameMainController.SceneCharacterPetTrans;
            }
        }
    }

    protected override void Init()
    {
        base.Init();

        mData = GameData.SharedData;

        mDressController = TallenorDressController.SharedController;
        mDressAssetManager = TallenorDressAssetManager.SharedManager;
    }

    /// <summary>
    /// Initialization is held back until the dress controller reports its basic dress assets ready.
    /// </summary>
    protected override bool IsSceneReadyForInitialization
    {
        get
        {
            if (!mDressController.AllBasicDressPrepareIsReady) return false;
            return base.IsSceneReadyForInitialization;
        }
    }

    /// <summary>
    /// Exit waits until the icon panel has fully hidden. PlayEnd starts that hide through
    /// CloseDressIconPanel.
    /// </summary>
    protected override bool IsSceneReadyForExit
    {
        get
        {
            if (!mUiDressIconPanel.IsHided) return false;
            return base.IsSceneReadyForExit;
        }
    }

    protected override void InitSceneElementTypes()
    {
        base.InitSceneElementTypes();
        mOwnedSceneElementTypes |= SceneElementType.UI | SceneElementType.Content | SceneElementType.Background;
    }

    protected override void InitBackground()
    {
        base.InitBackground();

        // The background is stretched to 1.2 times its width and shifted 0.1 to the right before
        // its edges are measured.
        mBackground = GenerateBackgroundUiTexture(new Vector3(1.2f, 1f, 1f), 0, null,
            backgroundResourceName);
        mBackgroundTrans = mBackground.transform;
        mBackgroundTrans.localPosition = new Vector3(0.1f, 0f, 0f);

        // Half height in background-root local units: scale.y times texture height over two. For
        // example, a scale of 1 and a height of 768 give 384. Each edge point is moved to world
        // space, then to screen space, for the reference Y values.
        float halfHeight = (mBackgroundTrans.localScale.y * mBackground.height) / 2.0f;
        Vector3 upEdge = mBackgroundTrans.localPosition;
        upEdge.y += halfHeight;
        upEdge = mBackgroundRootTrans.TransformPoint(upEdge);
        mBackgroundUpperEdgeScreenPosY = mMainCamera.WorldToScreenPoint(upEdge).y;
        Vector3 downEdge = mBackgroundTrans.localPosition;
        downEdge.y -= halfHeight;
        downEdge = mBackgroundRootTrans.TransformPoint(downEdge);
        mBackgroundLowerEdgeScreenPosY = mMainCamera.WorldToScreenPoint(downEdge).y;
    }

    protected override void CleanBackground()
    {
        if (mBackground != null)
        {
            // The texture object is destroyed before the base cleanup runs, and the field is
            // cleared so a repeated clean does nothing.
            Destroy(mBackground.gameObject);
            mBackground = null;
        }

        base.CleanBackground();
    }

    protected override void InitContent()
    {
        base.InitContent();

        // The character root belongs to the main controller. It is switched on here and off again
        // in CleanContent.
        mGameMainController.SceneCharacterRootTrans.gameObject.SetActive(true);
        mDressController.UpdateStyleItems();
        mDressController.StopCharacterIdleAnimation(false);

        // The pet is visible only while a pet item is selected on the main controller.
        mCharacterPetTrans.gameObject.SetActive(mGameMainController.SceneCharacterPetItemData != null);
        GameRolePetFollow petFollow = mCharacterPetTrans.GetComponent<GameRolePetFollow>();
        petFollow.followOffset = mData.RolePetFollowOffsetPosition;
        mCharacterPetIdlePlayer = mCharacterPetTrans.GetComponent<TallenorRoleIdleAnimationPlayer>();
        // The idle player is added only if it is missing, so re-entering the scene reuses the same
        // component.
        if (mCharacterPetIdlePlayer == null)
        {
            mCharacterPetIdlePlayer = mCharacterPetTrans.gameObject.AddComponent<TallenorRoleIdleAnimationPlayer>();
        }
        mCharacterPetIdlePlayer.UpdateAnimationDatas(
            mData.RolePetBasicIdleAnimData, mData.RolePetAvailableIdleAnimDatas, 0.3f);
    }

    protected override void CleanContent()
    {
        // Null-checked because the character root may already be gone when the scene is torn down.
        if (mGameMainController.SceneCharacterRootTrans != null)
        {
            mGameMainController.SceneCharacterRootTrans.gameObject.SetActive(false);
        }

        base.CleanContent();
    }

    protected override void InitUI()
    {
        base.InitUI();

        mUiRootTrans.gameObject.name = "UI Root (2D) - Dress";

        mNeedMatchedUIAtlas = TallenorPlatformSpecialSettings.LoadResourceMatchDevice<UIAtlas>(needMatchedUIAtlasResourceName);

        // Passing true includes inactive sprites. Any sprite left without an atlas gets the
        // device-matched one.
        UISprite[] sprites = mUiRootTrans.GetComponentsInChildren<UISprite>(true);
        if (sprites != null && sprites.Length > 0)
        {
            foreach (UISprite eachOne in sprites)
            {
                if (eachOne.atlas == null)
                {
                    eachOne.atlas = mNeedMatchedUIAtlas;
                }
            }
        }

        // Both panels are found by tag. If a tagged object is missing, GetComponent on null
        // throws, so the scene requires both tags to be present.
        GameObject uiDressCategoryPanelObject = GameObject.FindGameObjectWithTag("UIPanel_DressCategory");
        mUiDressCategoryPanel = uiDressCategoryPanelObject.GetComponent<UIDressPanel>();
        SwitchUiDressCategoryItems(mUiDressCategoryPanel, mDressAssetManager.DressCategoryDatas);

        GameObject uiDressIconPanelObject = GameObject.FindGameObjectWithTag("UIPanel_DressIcon");
        mUiDressIconPanel = uiDressIconPanelObject.GetComponent<UIDressPanel>();
        // Only the appear event does any work; it starts or pauses the idle countdown.
        mUiDressIconPanel.onDressPanelAppeared += OnDressIconPanelAppeared;
        mUiDressIconPanel.onDressPanelDisappeared += OnDressIconPanelDisappeared;
        // The icon panel pushes the content root sideways only, never vertically, when it shows.
        GameSceneContentAutoEvade evade = mUiDressIconPanel.GetComponent<GameSceneContentAutoEvade>();
        if (evade)
        {
            evade.evadedHorizontally = true;
            evade.evadedVertically = false;
            evade.EvadedRootTrans = mContentRootTrans;
        }

        bool musicIsOn = mMainController.MusicIsOn;
        // Called without includeInactive, so only buttons active at this point get handlers and
        // sound settings.
        GameUISpriteIDButton[] gameButtons = mUiRootTrans.GetComponentsInChildren<GameUISpriteIDButton>();
        foreach (GameUISpriteIDButton eachButton in gameButtons)
        {
            eachButton.onWidgetClicked += OnSpriteButtonClicked;
            eachButton.onWidgetPressed += OnSpriteButtonPressed;
            UIPlaySound sound = eachButton.GetComponent<UIPlaySound>();
            if (sound != null)
            {
                sound.enabled = musicIsOn;
            }

            // The wedding button's child label shows the remaining invitation count.
            // UpdateInvitationTimesLabel and the daily present depend on this field being set
            // here.
            if (eachButton.buttonId == GameButtonId.Dress_Wedding)
            {
                mInvitationTimesLabel = eachButton.GetComponentInChildren<UILabel>();
                UpdateInvitationTimesLabel();
            }
        }

        mGameMainController.GesturePromptResetIcons(
            SceneId, new TallenorGestureType[] { TallenorGestureType.Drag, TallenorGestureType.Pinch });
    }

    /// <summary>
    /// Passing null data removes all items. For the icon panel it also unlinks item data and
    /// releases asset bundle data.
    /// </summary>
    protected override void CleanUI()
    {
        if (mUiDressIconPanel != null)
        {
            SwitchUiDressIconItems(mUiDressIconPanel, null);
            mUiDressIconPanel = null;
        }

        if (mUiDressCategoryPanel != null)
        {
            SwitchUiDressCategoryItems(mUiDressCategoryPanel, null);
            mUiDressCategoryPanel = null;
        }

        base.CleanUI();
    }

    /// <summary>
    /// Destroys the current category items, then creates one item per category that
    /// ShouldShowInPanel allows. Each item is wired to the scroll view, the click handler and the
    /// device atlas. Names and depths use the data index, not a running count, so skipped
    /// categories leave gaps but keep their order.
    /// </summary>
    private void SwitchUiDressCategoryItems(UIDressPanel pPanel, IList<TallenorDressCategoryData> pCategoryDatas)
    {
        UIGrid panelGrid = pPanel.GetComponentInChildren<UIGrid>();
        UIScrollView panelScrollView = pPanel.GetComponentInChildren<UIScrollView>();

        UIDressCategoryItem[] oldItems = panelGrid.GetComponentsInChildren<UIDressCategoryItem>();
        foreach (UIDressCategoryItem oldItem in oldItems)
        {
            // Deactivated first because DestroyObject is deferred to the end of the frame, which
            // hides the item at once.
            oldItem.gameObject.SetActive(false);
            DestroyObject(oldItem.gameObject);
        }

        // Null or empty data leaves the panel emptied; CleanUI relies on this.
        if (pCategoryDatas == null || pCategoryDatas.Count <= 0) return;

        bool musicIsOn = mMainController.MusicIsOn;
        for (int i = 0; i < pCategoryDatas.Count; ++i)
        {
            if (!pCategoryDatas[i].ShouldShowInPanel) continue;

            GameObject item = TallenorGlobalDefs.AddChild(panelGrid.gameObject, uiCategoryItemObjectPrefab);
            if (item == null) continue;

            UIDragScrollView dragScrollView = item.GetComponent<UIDragScrollView>();
            if (dragScrollView != null)
            {
                dragScrollView.scrollView = panelScrollView;
            }

            UIDressCategoryItem itemWidget = item.GetComponent<UIDressCategoryItem>();
            itemWidget.onWidgetClicked += OnDressCategoryItemClicked;
            itemWidget.ItemUIAtlas = mNeedMatchedUIAtlas;
            itemWidget.ItemData = pCategoryDatas[i];
            item.name = string.Format("category {0:D3}", i);
            // Depth is 200 plus the data index, so the third category gets 202.
            itemWidget.Depth = 200 + i;
            UIPlaySound sound = itemWidget.GetComponent<UIPlaySound>();
            if (sound != null)
            {
                sound.enabled = musicIsOn;
            }
        }

        // Makes the grid lay out the new children on its next update.
        panelGrid.repositionNow = true;
    }

    /// <summary>
    /// Returns true when the back event is consumed. Outside DressPlay it is passed on by returning
    /// false. While the daily present is showing, the event goes only to the present popup;
    /// otherwise the scene heads to the main scene.
    /// </summary>
    public override bool ProcessBackEvent()
    {
        if (base.ProcessBackEvent()) return true;

        if (mPlayStatus != PlayStatus.DressPlay) return false;

        if (mDailyPresentIsShowing)
        {
            if (mInvitationPresent != null)
            {
                mInvitationPresent.ProcessBackEvent();
            }
        }
        else
        {
            mGameMainController.WillSwitchNextScene(GameSceneId.Main);
            PlayEnd();
        }

        return true;
    }

    /// <summary>
    /// If the panel appears while the status is not DressPlay, the countdown is paused rather than
    /// started.
    /// </summary>
    private void OnDressIconPanelAppeared(UIDressPanel pPanel)
    {
        ResetDressIconPanelIdleTime(mPlayStatus == PlayStatus.DressPlay);
    }

    private void ResetDressIconPanelIdleTime(bool pIsNow)
    {
        if (pIsNow)
        {
            mUiDressIconPanelIdleStartTime = Time.time;
        }
        else
        {
            mUiDressIconPanelIdleStartTime = float.MaxValue;
        }
    }

    private void OnDressIconPanelDisappeared(UIDressPanel pPanel)
    {
    }

    /// <summary>
    /// Optionally releases the selected category button, hides the icon panel and animates the
    /// content back to the recorded pose over 0.25 seconds. Passing false keeps a newly selected
    /// category pressed while the old panel closes.
    /// </summary>
    private void CloseDressIconPanel(bool pUnselectCategoryItem)
    {
        if (pUnselectCategoryItem && mCurrSelectedCategoryItem != null)
        {
            mCurrSelectedCategoryItem.Pressed = false;
        }
        mUiDressIconPanel.Disappear();
        StartCoroutine(FocusSceneContent(
            mContentRecordPos, mContentRecordScale, mCharacterRecordAngle, 0.25f));
    }

    /// <summary>
    /// Clicking the selected category toggles the panel: a hidden panel is reopened without a
    /// rebuild, and a shown panel is closed. Clicking another category switches the pressed state,
    /// flags a rebuild and closes the current panel. DressIconPrepare then waits for it to hide
    /// before refilling it and making it appear.
    /// </summary>
    private void OnDressCategoryItemClicked(TallenorUIWidget<TallenorUISpriteButtonData> pItem)
    {
        if (mPlayStatus != PlayStatus.DressPlay || mDailyPresentIsShowing) return;

        if (pItem == mCurrSelectedCategoryItem)
        {
            if (mUiDressIconPanel.IsHided)
            {
                mCurrSelectedCategoryItem.Pressed = true;
                mUiDressIconPanelShouldUpdated = false;
                mPlayStatus = PlayStatus.DressIconPrepare;
            }
            else
            {
                CloseDressIconPanel(true);
            }
        }
        else
        {
            if (mCurrSelectedCategoryItem != null)
            {
                mCurrSelectedCategoryItem.Pressed = false;
            }
            mCurrSelectedCategoryItem = (UIDressCategoryItem)pItem;
            mCurrSelectedCategoryItem.Pressed = true;
            mUiDressIconPanelShouldUpdated = true;
            mPlayStatus = PlayStatus.DressIconPrepare;
            CloseDressIconPanel(false);
        }
    }

    private void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
    {
        if (mPlayStatus != PlayStatus.DressPlay || mDailyPresentIsShowing) return;

        // The cast holds because this handler is attached only to GameUISpriteIDButton instances
        // in InitUI.
        GameUISpriteIDButton button = (GameUISpriteIDButton)pButton;

        switch (button.buttonId)
        {
            case GameButtonId.Common_Back:
                mGameMainController.WillSwitchNextScene(GameSceneId.Main);
                PlayEnd();
                break;

            case GameButtonId.Dress_Random:
                // Random items load asynchronously. DressPrepare applies them once the dress
                // controller reports them ready.
                mDressController.PrepareRandomStyleItems();
                // The idle timer is paused while items load.
                ResetDressIconPanelIdleTime(false);
                mPlayStatus = PlayStatus.DressPrepare;
                break;
            
            case GameButtonId.Dress_Store:
                StartCoroutine(UpdateProductInfosAndEnterStore());
                break;
            
            case GameButtonId.Dress_ImagePhoto:
                mGameMainController.WillSwitchNextScene(GameSceneId.Photo_Image);
                PlayEnd();
                break;

            case GameButtonId.Dress_CameraPhoto:
                mGameMainController.WillSwitchNextScene(GameSceneId.Photo_Camera);
                PlayEnd();
                break;

            case GameButtonId.Dress_Wedding:
                StartCoroutine(WantToWedding());
                break;
        }
    }

    private void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
    {
        if (mPlayStatus != PlayStatus.DressPlay || mDailyPresentIsShowing) return;

        // Button press visuals change only in DressPlay, so held buttons do not react while a load
        // or a popup is pending.
        pButton.Pressed = pIsDown;
    }

    protected override void PlayStart()
    {
        base.PlayStart();

        // Captures the starting pose so that closing the icon panel can return to it.
        mContentRecordPos = mContentRootTrans.position;
        mContentRecordScale = mContentRootTrans.localScale;
        mCharacterRecordAngle = mCharacterTrans.eulerAngles.y;

        mPlayStatus = PlayStatus.DressPlay;
    }

    /// <summary>
    /// Advances the state machine once per update. Each waiting state returns early until its
    /// assets are ready; it then applies the change and falls back to DressPlay with the idle
    /// countdown restarted.
    /// </summary>
    protected override void PlayUpdate()
    {
        switch (mPlayStatus)
        {
            case PlayStatus.DressPrepare:
                if (!mDressController.AllWillAddedStyleItemsIsReady) return;

                mDressController.UpdateStyleItems();
                mGameMainController.RequestCleanAssets();
                // The pet effect plays only when the pet is active. The idle player is stopped and
                // disabled so that it does not override the dressed animation.
                if (mCharacterPetShouldShowDressEffect && mCharacterPetTrans.gameObject.activeInHierarchy)
                {
                    mCharacterPetIdlePlayer.StopAnimation();
                    mCharacterPetIdlePlayer.enabled = false;
                    mCharacterPetTrans.animation.Play(mData.RolePetDressedlIdleAnimData.AnimName);
                    mCharacterPetDressedEffectIsPlaying = true;
                    mCharacterPetShouldShowDressEffect = false;
                }
                ResetDressIconPanelIdleTime(true);
                mPlayStatus = PlayStatus.DressPlay;
                break;

            case PlayStatus.DressIconPrepare:
                // With no selected category, the state simply returns to DressPlay. Otherwise it
                // waits for every icon atlas to load and for the panel to finish hiding before
                // rebuilding, if flagged, and showing it.
                if (mCurrSelectedCategoryItem != null)
                {
                    if (!UiDressIconUiAtlasesIsReady(mCurrSelectedCategoryItem.ItemData)) return;
                    if (!mUiDressIconPanel.IsHided) return;

                    if (mUiDressIconPanelShouldUpdated)
                    {
                        SwitchUiDressIconItems(mUiDressIconPanel, mCurrSelectedCategoryItem.ItemData);
                        mUiDressIconPanelShouldUpdated = false;
                    }
                    mUiDressIconPanel.Appear();
                }

                mPlayStatus = PlayStatus.DressPlay;
                break;

            case PlayStatus.DressPlay:
                CheckDailyPresentAndSwitchToPlayStatus();
                // Auto-close example: with a maximum of 5 seconds and a countdown started at 10,
                // the panel closes on the first update where Time.time is at least 15.
                if (mUiDressIconPanel.IsShowed && uiIconPanelShowIdleMaxTime > 0f &&
                    Time.time >= mUiDressIconPanelIdleStartTime + uiIconPanelShowIdleMaxTime)
                {
                    CloseDressIconPanel(true);
                }
                // Once the dressed animation has ended, control returns to the idle player.
                if (mCharacterPetDressedEffectIsPlaying && !mCharacterPetTrans.animation.isPlaying)
                {
                    mCharacterPetIdlePlayer.enabled = true;
                    mCharacterPetIdlePlayer.SwitchAnimation(true);
                    mCharacterPetDressedEffectIsPlaying = false;
                }
                break;

            case PlayStatus.DressSkinSwitch:
                if (!mDressController.AllWillSwitchSkinItemsIsReady) return;

                mDressController.UpdateDressSkin();
                mGameMainController.RequestCleanAssets();
                mPlayStatus = PlayStatus.DressPlay;
                ResetDressIconPanelIdleTime(true);
                break;
        }
    }

    protected override void PlayEnd()
    {
        // Closing the panel here is what lets IsSceneReadyForExit eventually pass. The status is
        // reset before the base call so that handlers stop acting.
        CloseDressIconPanel(true);
        mPlayStatus = PlayStatus.None;

        base.PlayEnd();
    }

    /// <summary>
    /// Returns true only when every style or skin item that has both an icon and an atlas name has
    /// its atlas loaded. The &amp;= keeps scanning all items, but the result stays false after the
    /// first miss. Pet categories, other types and empty categories return true at once.
    /// </summary>
    private bool UiDressIconUiAtlasesIsReady(TallenorDressCategoryData pCategoryData)
    {
        bool isReady = true;

        if (pCategoryData is TallenorDressCategoryStyleData)
        {
            TallenorDressCategoryStyleData styleData = (TallenorDressCategoryStyleData)pCategoryData;
            foreach (Dictionary<string, TallenorDressCategoryStyleItemData> eachDict in styleData.categoryItems.Values)
            {
                foreach (TallenorDressCategoryStyleItemData eachItem in eachDict.Values)
                {
                    if (!string.IsNullOrEmpty(eachItem.StyleItemInfo.icon) &&
                        !string.IsNullOrEmpty(eachItem.StyleItemInfo.iconInUiAtlas))
                    {
                        isReady &= eachItem.linkedIconPackBundleData.IsUiAtlasLoaded(eachItem.StyleItemInfo.iconInUiAtlas);
                    }
                }
            }
        }
        else if (pCategoryData is TallenorDressCategorySkinData)
        {
            TallenorDressCategorySkinData skinData = (TallenorDressCategorySkinData)pCategoryData;
            foreach (TallenorDressCategorySkinItemData eachItem in skinData.skinItems.Values)
            {
                if (!string.IsNullOrEmpty(eachItem.SkinItemInfo.icon) &&
                    !string.IsNullOrEmpty(eachItem.SkinItemInfo.iconInUiAtlas))
                {
                    isReady &= eachItem.linkedIconPackBundleData.IsUiAtlasLoaded(eachItem.SkinItemInfo.iconInUiAtlas);
                }
            }
        }

        return isReady;
    }

    /// <summary>
    /// Destroys the current icon items and builds new ones from the category data. It then releases
    /// bundle data that the old items referenced and asks the main controller to clean assets. A
    /// null category only clears the panel.
    /// </summary>
    private void SwitchUiDressIconItems(
        UIDressPanel pPanel, TallenorDressCategoryData pCategoryData)
    {
        UIGrid panelGrid = pPanel.GetComponentInChildren<UIGrid>();
        UIScrollView panelScrollView = pPanel.GetComponentInChildren<UIScrollView>();

        List<TallenorAssetBundleRefData> usedAssetBundles = new List<TallenorAssetBundleRefData>();
        // Passing true includes inactive items, which matters because items from hidden model
        // packs are deactivated when created.
        UIDressIconItem[] oldItems = panelGrid.GetComponentsInChildren<UIDressIconItem>(true);
        foreach (UIDressIconItem oldItem in oldItems)
        {
            if (oldItem.ItemData != null && oldItem.ItemData.linkedIconPackBundleData != null)
            {
                // The same bundle may be added more than once; the cleanup loop below then runs
                // for each entry.
                usedAssetBundles.Add(oldItem.ItemData.linkedIconPackBundleData);

                // Both links between the data and the widget are cleared, so the data no longer
                // points at a destroyed widget.
                oldItem.ItemData.linkedUiIconItem = null;
                oldItem.ItemData = null;
            }

            oldItem.gameObject.SetActive(false);
            DestroyObject(oldItem.gameObject);
        }

        if (pCategoryData != null)
        {
            // Resets the scroll position and clip offset so the new list starts at the top.
            UIPanel grandPanel = NGUITools.FindInParents<UIPanel>(panelGrid.gameObject);
            Vector3 grandPanelPos = grandPanel.transform.localPosition;
            grandPanelPos.y = 0f;
            grandPanel.transform.localPosition = grandPanelPos;
            grandPanel.clipOffset = Vector3.zero;

            bool musicIsOn = mMainController.MusicIsOn;
            if (pCategoryData is TallenorDressCategoryStyleData)
            {
                TallenorDressCategoryStyleData styleData = (TallenorDressCategoryStyleData)pCategoryData;

                // Depths run 101, 104, 107 and so on, three apart per created item.
                int depth = 101;
                foreach (Dictionary<string, TallenorDressCategoryStyleItemData> eachDict in styleData.categoryItems.Values)
                {
                    foreach (KeyValuePair<string, TallenorDressCategoryStyleItemData> eachKeyPair in eachDict)
                    {
                        TallenorDressCategoryStyleItemData itemData = eachKeyPair.Value;
                        TallenorDressStyleItemInfo itemInfo = itemData.StyleItemInfo;

                        if (string.IsNullOrEmpty(itemInfo.icon)) continue;
                        if (string.IsNullOrEmpty(itemInfo.iconInUiAtlas)) continue;

                        GameObject item = TallenorGlobalDefs.AddChild(panelGrid.gameObject, uiIconItemObjectPrefab);
                        if (item == null) continue;

                        UIDragScrollView dragScrollView = item.GetComponent<UIDragScrollView>();
                        if (dragScrollView != null)
                        {
                            dragScrollView.scrollView = panelScrollView;
                        }

                        UIDressIconItem itemWidget = item.GetComponent<UIDressIconItem>();
                        itemWidget.onWidgetClicked += OnDressIconItemClicked;
                        itemWidget.onWidgetPressed += OnDressIconItemPressed;
                        itemWidget.ItemData = itemData;
                        // Items already worn start selected. Locked packs are marked locked, and
                        // only unlocked items can show as new.
                        itemWidget.Selected = mDressController.StyleItemIsDressed(eachKeyPair.Key);
                        itemWidget.Locked = mDressAssetManager.DressModelPackIsLocked(itemInfo.modelPack);
                        itemWidget.IsNew = ((!itemWidget.Locked) &&
                            (mDressAssetManager.DressStylePackIsItemNewUnlocked(
                            (TallenorDressStylePackInfo)itemData.linkedIconPackBundleData.PackInfo, itemInfo.id)));
                        // An underscore is prefixed to unlocked items, which changes where they
                        // fall under alphabetic sorting. OnDressIconItemClicked strips this prefix
                        // to get the key back.
                        item.name = (itemWidget.Locked ? "" : "_") + eachKeyPair.Key;
                        itemWidget.Depth = depth;
                        // Items from hidden model packs are still created and linked but left
                        // inactive.
                        if (mDressAssetManager.DressModelPackIsHidden(itemInfo.modelPack))
                        {
                            item.SetActive(false);
                        }
                        itemData.linkedUiIconItem = itemWidget;
                        depth += 3;
                        UIPlaySound sound = itemWidget.GetComponent<UIPlaySound>();
                        if (sound != null)
                        {
                            sound.enabled = musicIsOn;
                        }
                    }
                }
            }
            else if (pCategoryData is TallenorDressCategorySkinData)
            {
                TallenorDressCategorySkinData skinData = (TallenorDressCategorySkinData)pCategoryData;

                int depth = 101;
                foreach (KeyValuePair<string, TallenorDressCategorySkinItemData> eachKeyPair in skinData.skinItems)
                {
                    TallenorDressCategorySkinItemData itemData = eachKeyPair.Value;
                    TallenorDressSkinItemInfo itemInfo = itemData.SkinItemInfo;

                    if (string.IsNullOrEmpty(itemInfo.icon)) continue;
                    if (string.IsNullOrEmpty(itemInfo.iconInUiAtlas)) continue;

                    GameObject item = TallenorGlobalDefs.AddChild(panelGrid.gameObject, uiIconItemObjectPrefab);
                    if (item == null) continue;

                    UIDragScrollView dragScrollView = item.GetComponent<UIDragScrollView>();
                    if (dragScrollView != null)
                    {
                        dragScrollView.scrollView = panelScrollView;
                    }

                    UIDressIconItem itemWidget = item.GetComponent<UIDressIconItem>();
                    itemWidget.onWidgetClicked += OnDressIconItemClicked;
                    itemWidget.onWidgetPressed += OnDressIconItemPressed;
                    itemWidget.ItemData = itemData;
                    // Skin items are selected by key and named by key without a prefix.
                    itemWidget.Selected = mDressController.StyleItemIsSkinned(eachKeyPair.Key);
                    item.name = eachKeyPair.Key;
                    itemWidget.Depth = depth;
                    itemData.linkedUiIconItem = itemWidget;
                    depth += 3;
                    UIPlaySound sound = itemWidget.GetComponent<UIPlaySound>();
                    if (sound != null)
                    {
                        sound.enabled = musicIsOn;
                    }
                }
            }
            else if (pCategoryData is GameDressCategoryRolePetData)
            {
                GameDressCategoryRolePetData petCategoryData = (GameDressCategoryRolePetData)pCategoryData;

                int depth = 101;
                foreach (KeyValuePair<string, GameDressCategoryRolePetItemData> eachKeyPair in petCategoryData.petItems)
                {
                    GameDressCategoryRolePetItemData itemData = eachKeyPair.Value;
                    GameDressRolePetItemInfo itemInfo = itemData.PetItemInfo;

                    // Pet items need only an icon. They always use the device atlas and are all
                    // locked together while the pet pack is locked.
                    if (string.IsNullOrEmpty(itemInfo.icon)) continue;

                    GameObject item = TallenorGlobalDefs.AddChild(panelGrid.gameObject, uiIconItemObjectPrefab);
                    if (item == null) continue;

                    UIDragScrollView dragScrollView = item.GetComponent<UIDragScrollView>();
                    if (dragScrollView != null)
                    {
                        dragScrollView.scrollView = panelScrollView;
                    }

                    UIDressIconItem itemWidget = item.GetComponent<UIDressIconItem>();
                    itemWidget.onWidgetClicked += OnDressIconItemClicked;
                    itemWidget.onWidgetPressed += OnDressIconItemPressed;
                    itemWidget.target.atlas = mNeedMatchedUIAtlas;
                    itemWidget.ItemData = itemData;
                    itemWidget.Selected = (itemData == mGameMainController.SceneCharacterPetItemData);
                    itemWidget.Locked = !mData.RolePetPackIsUnlocked;
                    item.name = eachKeyPair.Key;
                    itemWidget.Depth = depth;
                    itemData.linkedUiIconItem = itemWidget;
                    depth += 3;
                    UIPlaySound sound = itemWidget.GetComponent<UIPlaySound>();
                    if (sound != null)
                    {
                        sound.enabled = musicIsOn;
                    }
                }
            }

            // Alphabetic sorting by object name orders the items within the grid.
            panelGrid.sorting = UIGrid.Sorting.Alphabetic;
            panelGrid.repositionNow = true;
        }

        // Bundle cleanup runs only after the new items are linked, followed by one asset clean
        // request.
        foreach (TallenorAssetBundleRefData eachAssetBundle in usedAssetBundles)
        {
            eachAssetBundle.CleanAllUnusedDatas();
        }
        mGameMainController.RequestCleanAssets();
    }

    /// <summary>
    /// Acts only in DressPlay with the panel fully shown. Clicking a locked item opens the store
    /// flow instead of applying it.
    /// </summary>
    private void OnDressIconItemClicked(TallenorUIWidget<TallenorUISpriteButtonData> pItem)
    {
        if (mPlayStatus != PlayStatus.DressPlay || mDailyPresentIsShowing) return;

        if (!mUiDressIconPanel.IsShowed) return;

        UIDressIconItem itemWidget = (UIDressIconItem)pItem;

        if (itemWidget.Locked)
        {
            StartCoroutine(UpdateProductInfosAndEnterStore());
            return;
        }

        if (itemWidget.ItemData is TallenorDressCategoryStyleItemData)
        {
            TallenorDressCategoryStyleItemData itemData = (TallenorDressCategoryStyleItemData)itemWidget.ItemData;
            // The key is taken from the object name, with the unlocked-item underscore removed.
            string styleItemName = itemWidget.name;
            if (styleItemName.StartsWith("_"))
            {
                styleItemName = styleItemName.Remove(0, 1);
            }

            // Style items toggle: a worn item is queued for removal; otherwise it is queued for
            // adding. The add path also clears its new flag, decides whether the pet should react
            // and focuses the camera content on the item's category.
            if (mDressController.StyleItemIsDressed(styleItemName))
            {
                mDressController.PrepareRemoveStyleItem(styleItemName, itemData);
            }
            else
            {
                mDressAssetManager.DressStylePackCancelNewUnlockFlag(
                    (TallenorDressStylePackInfo)itemData.linkedIconPackBundleData.PackInfo, itemData.StyleItemInfo.id);
                itemWidget.IsNew = false;
                mDressController.PrepareAddStyleItem(styleItemName, itemData);

                mCharacterPetShouldShowDressEffect = mData.RolePetShouldShowDressEffect(itemData.StyleItemInfo.category);

                TallenorDressGlobalCatetoryInfo categoryInfo = mDressAssetManager.GetDressCategoryInfo(itemData.StyleItemInfo.category);
                // A duration of -1 makes FocusSceneContent work out the duration from how far the
                // pose must move.
                StartCoroutine(FocusSceneContent(
                    categoryInfo.focusPos, Vector3.one * categoryInfo.focusScale, categoryInfo.focusAngle, -1f));
            }

            // Both add and remove wait in DressPrepare, with the idle countdown paused until the
            // items are ready.
            mPlayStatus = PlayStatus.DressPrepare;

            ResetDressIconPanelIdleTime(false);
        }
        else if (itemWidget.ItemData is TallenorDressCategorySkinItemData)
        {
            TallenorDressCategorySkinItemData itemData = (TallenorDressCategorySkinItemData)itemWidget.ItemData;
            string skinItemName = itemData.SkinItemInfo.name;
            // Clicking the skin already applied does nothing; any other skin is queued and waits
            // in DressSkinSwitch.
            if (mDressController.StyleItemIsSkinned(skinItemName))
            {
                return;
            }

            mDressController.PrepareSwitchSkin(skinItemName);

            mPlayStatus = PlayStatus.DressSkinSwitch;

            ResetDressIconPanelIdleTime(false);
        }
        else if (itemWidget.ItemData is GameDressCategoryRolePetItemData)
        {
            // The current pet is always unloaded first. Clicking the same pet therefore only
            // removes it, which turns the pet off.
            GameDressCategoryRolePetItemData oldItemData = mGameMainController.SceneCharacterPetItemData;
            if (oldItemData != null)
            {
                mGameMainController.UnloadGameObjectModel(mCharacterPetTrans.gameObject);
                if (oldItemData.linkedUiIconItem != null)
                {
                    oldItemData.linkedUiIconItem.Selected = false;
                }
                mGameMainController.SceneCharacterPetItemData = null;
            }

            GameDressCategoryRolePetItemData itemData = (GameDressCategoryRolePetItemData)itemWidget.ItemData;
            if (itemData != oldItemData)
            {
                mCharacterPetTrans.gameObject.SetActive(true);
                mGameMainController.LoadGameObjectModel(mCharacterPetTrans.gameObject, itemData.PetItemInfo.modelName);
                if (itemData.linkedUiIconItem != null)
                {
                    itemData.linkedUiIconItem.Selected = true;
                }
                mGameMainController.SceneCharacterPetItemData = itemData;
            }

            // The pet model is loaded directly with no waiting state, so the countdown restarts at
            // once.
            ResetDressIconPanelIdleTime(true);
        }
    }

    private void OnDressIconItemPressed(TallenorUIWidget<TallenorUISpriteButtonData> pItem, bool pIsDown)
    {
        if (mPlayStatus != PlayStatus.DressPlay || mDailyPresentIsShowing) return;

        if (!mUiDressIconPanel.IsShowed) return;

        if (pItem is UIDressIconItem)
        {
            UIDressIconItem itemWidget = (UIDressIconItem)pItem;
            itemWidget.Pressed = pIsDown;
        }

        // Holding an item pauses the idle countdown, and releasing it starts the countdown again.
        ResetDressIconPanelIdleTime(!pIsDown);
    }
    
    /// <summary>
    /// Animates the content root's y and z, its scale and the character's Y angle toward a target.
    /// A newer call first asks the running one to stop and waits frame by frame until it has. The x
    /// position is always pinned to the content's current world x.
    /// </summary>
    private IEnumerator FocusSceneContent(Vector3 pPosition, Vector3 pScale, float pCharacterAngle, float pDuration)
    {
        if (mContentIsFocusing)
        {
            mContentFocusForceStop = true;
        }
        while (mContentIsFocusing)
        {
            yield return new WaitForEndOfFrame();
        }

        mContentIsFocusing = true;

        pPosition.x = mContentRootTrans.position.x;
        Vector3 characterEulerAngles = mCharacterTrans.localEulerAngles;
        characterEulerAngles.y = TallenorGlobalDefs.WrapAngle(characterEulerAngles.y);
        pCharacterAngle = TallenorGlobalDefs.WrapAngle(pCharacterAngle);
        // Wrapped difference between the target and current angles, used only for the automatic
        // duration.
        float angle = TallenorGlobalDefs.WrapAngle(pCharacterAngle - characterEulerAngles.y);
        if (pDuration < 0f)
        {
            // Automatic duration is distance over 4, plus the scale distance, plus the angle over
            // 90, clamped to 0..2. For example, a move of 2, a uniform scale from 1 to 1.5 (a
            // distance of about 0.87) and 45 degrees give about 1.87 seconds.
            pDuration = Vector3.Distance(pPosition, mContentRootTrans.position) / 4f;
            pDuration += Vector3.Distance(pScale, mContentRootTrans.localScale);
            pDuration += Mathf.Abs(angle) / 90f;
            pDuration = Mathf.Clamp(pDuration, 0f, 2f);
        }

        float time = 0f;
        while (time < pDuration)
        {
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;

            pPosition.x = mContentRootTrans.position.x;
            // Each frame lerps from the current value with t = time/duration, so the motion eases
            // out and reaches the target when t reaches 1.
            mContentRootTrans.localPosition = Vector3.Lerp(mContentRootTrans.localPosition, pPosition, time / pDuration);
            mContentRootTrans.localScale = Vector3.Lerp(mContentRootTrans.localScale, pScale, time / pDuration);
            characterEulerAngles.y = Mathf.Lerp(characterEulerAngles.y, pCharacterAngle, time / pDuration);
            characterEulerAngles.x = mCharacterTrans.localEulerAngles.x;
            characterEulerAngles.z = mCharacterTrans.localEulerAngles.z;
            mCharacterTrans.localEulerAngles = characterEulerAngles;
            
            FitToBackgroundEdges();

            // The stop request is checked after each step, leaving the pose partway so the newer
            // call continues from it.
            if (mContentFocusForceStop)
            {
                mContentFocusForceStop = false;
                mContentIsFocusing = false;
                yield break;
            }
        }

        // The final snap sets the exact target; with a zero duration this is the only step.
        pPosition.x = mContentRootTrans.position.x;
        mContentRootTrans.position = pPosition;
        mContentRootTrans.localScale = pScale;
        characterEulerAngles.y = pCharacterAngle;
        characterEulerAngles.x = mCharacterTrans.localEulerAngles.x;
        characterEulerAngles.z = mCharacterTrans.localEulerAngles.z;
        mCharacterTrans.localEulerAngles = characterEulerAngles;

        FitToBackgroundEdges();

        mContentIsFocusing = false;
    }

    /// <summary>
    /// Keeps the content from moving vertically so far that a background edge moves inward on
    /// screen past its recorded Y. The upper edge is checked first and the lower edge only if the
    /// upper one is within bounds. Each correction moves the content root along y only, by the
    /// world distance between the edge and its recorded screen position at the same depth.
    /// </summary>
    private void FitToBackgroundEdges()
    {
        if (mBackgroundTrans == null || mContentRootTrans == null) return;

        float halfHeight = (mBackgroundTrans.localScale.y * mBackground.height) / 2.0f;
        Vector3 upEdge = mBackgroundTrans.localPosition;
        upEdge.y += halfHeight;
        upEdge = mBackgroundRootTrans.TransformPoint(upEdge);
        Vector3 upEdgeScreenPos = mMainCamera.WorldToScreenPoint(upEdge);
        if (upEdgeScreenPos.y < mBackgroundUpperEdgeScreenPosY)
        {
            Vector2 back2DPos = new Vector2(Screen.width / 2, mBackgroundUpperEdgeScreenPosY);
            Vector3 back3DPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, back2DPos, upEdge.z);
            Vector3 backMove = back3DPos - upEdge;
            backMove.x = 0f;
            backMove.z = 0f;
            mContentRootTrans.position += backMove;
        }
        else
        {
            Vector3 downEdge = mBackgroundTrans.localPosition;
            downEdge.y -= halfHeight;
            downEdge = mBackgroundRootTrans.TransformPoint(downEdge);
            Vector3 downEdgeScreenPos = mMainCamera.WorldToScreenPoint(downEdge);
            if (downEdgeScreenPos.y > mBackgroundLowerEdgeScreenPosY)
            {
                Vector2 back2DPos = new Vector2(Screen.width / 2, mBackgroundLowerEdgeScreenPosY);
                Vector3 back3DPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, back2DPos, downEdge.z);
                Vector3 backMove = back3DPos - downEdge;
                backMove.x = 0f;
                backMove.z = 0f;
                mContentRootTrans.position += backMove;
            }
        }
    }

    /// <summary>
    /// Parks the status in DressWaitForStore so all input is ignored. Unsupported stores show an
    /// alert and return to DressPlay. A parental gate, when enabled, must report success before
    /// product info is refreshed, if not yet done, and the scene switches to the store.
    /// </summary>
    private IEnumerator UpdateProductInfosAndEnterStore()
    {
        mPlayStatus = PlayStatus.DressWaitForStore;

        GamePluginManager pluginManager = GamePluginManager.ShareManager;
        if (!pluginManager.StoreKitIsSupported)
        {
            yield return StartCoroutine(pluginManager.AlertViewShow(Localization.Get("txt_prompt_title_info"),
                Localization.Get("txt_prompt_info_store_not_supported"), Localization.Get("txt_prompt_button_ok")));

            mPlayStatus = PlayStatus.DressPlay;
            yield break;
        }

        bool isVerifyed = !pluginManager.IsParentalGateEnabled;
        if (!isVerifyed)
        {
            // The callback writes the gate result into the local flag before the outer code reads
            // it.
            yield return StartCoroutine(pluginManager.ShowParentalGate((bool pIsverified) =>
                {
                    isVerifyed = pIsverified;
                }));
        }

        if (isVerifyed)
        {
            if (!pluginManager.StoreProductInfoIsUpdated)
            {
                yield return StartCoroutine(pluginManager.StoreKitUpdateProductInfos());
            }
            mGameMainController.WillSwitchNextScene(GameSceneId.Store);
            PlayEnd();
        }
        else
        {
            mPlayStatus = PlayStatus.DressPlay;
        }
    }

    protected override void InitSceneGestureTypes()
    {
        base.InitSceneGestureTypes();

        mValidGestureTypes |= TallenorGestureType.Tap |
            TallenorGestureType.Drag | TallenorGestureType.Pinch;
    }

    protected override bool AllowSceneTouch
    {
        get
        {
            // Scene gestures are refused outside DressPlay and while the daily present is showing.
            if (mPlayStatus != PlayStatus.DressPlay || mDailyPresentIsShowing) return false;

            return base.AllowSceneTouch;
        }
    }

	protected override bool ProcessSceneTapAfterBase(TapGesture pTapGesture)
    {
        if (base.ProcessSceneTapAfterBase(pTapGesture)) return true;

        // Any tap the base does not handle closes the icon panel and counts as handled.
        CloseDressIconPanel(true);

        return true;
    }

    protected override bool ProcessSceneDragAfterBase(DragGesture pDragGesture)
    {
        if (base.ProcessSceneDragAfterBase(pDragGesture)) return true;

        switch (pDragGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                // The axis is chosen from the first movement only. A delta of (5, 2) rotates,
                // while (2, 5) moves the content vertically for the rest of the drag.
                mIsDragRotating = Mathf.Abs(pDragGesture.DeltaMove.x) > Mathf.Abs(pDragGesture.DeltaMove.y);
                if (!mIsDragRotating)
                {
                    mHitPointPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, pDragGesture.Position, mContentRootTrans.position.z);
                    mHitPointPos.x = mContentRootTrans.position.x;
                    mHitPointOffset = mHitPointPos - mContentRootTrans.position;
                }
                break;

            case ContinuousGesturePhase.Updated:
                if (mIsDragRotating)
                {
                    // Rotation is the negated horizontal delta in degrees about Y. Recording the
                    // angle lets the icon panel's close animation restore it.
                    mCharacterTrans.Rotate(0, -pDragGesture.DeltaMove.x, 0);
                    mCharacterRecordAngle = mCharacterTrans.eulerAngles.y;
                }
                else
                {
                    // The new position keeps the original offset to the grabbed point, so the
                    // content moves with the finger, and x stays pinned.
                    Vector3 movedPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, pDragGesture.Position, mHitPointPos.z) - mHitPointOffset;
                    movedPos.x = mContentRootTrans.position.x;
                    mContentRootTrans.position = movedPos;

                    FitToBackgroundEdges();

                    // Moved poses become the pose that closing the icon panel returns to.
                    mContentRecordPos = mContentRootTrans.position;
                    mContentRecordScale = mContentRootTrans.localScale;
                }
                break;

            case ContinuousGesturePhase.Ended:
                mGameMainController.GesturePromptGestureUsed(SceneId, TallenorGestureType.Drag);
                break;
        }

        return true;
    }

    protected override bool ProcessScenePinchAfterBase(PinchGesture pPinchGesture)
    {
        if (base.ProcessScenePinchAfterBase(pPinchGesture)) return true;

        switch (pPinchGesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                mHitPointPos = TallenorGlobalDefs.GetWorldPos(mMainCamera, pPinchGesture.Position, mContentRootTrans.position.z);
                mHitPointPos.x = mContentRootTrans.position.x;
                mHitPointOffset = mHitPointPos - mContentRootTrans.position;
                break;

            case ContinuousGesturePhase.Updated:
                // Scale changes by 0.8% per unit of pinch delta, clamped to 1..2.5. From 1.5 a
                // delta of 25 gives 1.5 × 1.2 = 1.8.
                float newScale = Mathf.Clamp(mContentRootTrans.localScale.x * (1.0f + pPinchGesture.Delta * 0.008f), 1.0f, 2.5f);
                // Scaling the offset by the same ratio (1.8/1.5 = 1.2 in that example) keeps the
                // pinched point under the fingers.
                mHitPointOffset *= newScale / mContentRootTrans.localScale.x;
                mContentRootTrans.localScale = Vector3.one * newScale;

                // At the minimum scale the content goes back to its original position, keeping the
                // current x.
                if (mContentRootTrans.localScale == Vector3.one)
                {
                    Vector3 resetPos = mContentRootOriginPos;
                    resetPos.x = mContentRootTrans.position.x;
                    mContentRootTrans.position = resetPos;
                }
                else
                {
                    mContentRootTrans.position = mHitPointPos - mHitPointOffset;

                    FitToBackgroundEdges();
                }

                mContentRecordPos = mContentRootTrans.position;
                mContentRecordScale = mContentRootTrans.localScale;
                break;

            case ContinuousGesturePhase.Ended:
                mGameMainController.GesturePromptGestureUsed(SceneId, TallenorGestureType.Pinch);
                break;
        }

        return true;
    }
    
    /// <summary>
    /// Enters the wedding selection when invitations remain. Otherwise it asks whether to visit the
    /// store while the status is parked, continues with the store flow on agreement, or returns to
    /// DressPlay on refusal.
    /// </summary>
    private IEnumerator WantToWedding()
    {
        if (!mData.InvitationHasRemainingTimes)
        {
            mPlayStatus = PlayStatus.DressWaitForStore;

            bool wantToEnterStore = false;
            GamePluginManager pluginManager = GamePluginManager.ShareManager;
            yield return StartCoroutine(pluginManager.AlertViewShow(Localization.Get("txt_prompt_title_info"),
                Localization.Get("txt_prompt_info_no_invitation"),
                Localization.Get("txt_prompt_button_yes"), Localization.Get("txt_prompt_button_no"),
                (bool pOtherClicked) =>
                {
                    wantToEnterStore = !pOtherClicked;
                }));

            if (wantToEnterStore)
            {
                yield return StartCoroutine(UpdateProductInfosAndEnterStore());
            }
            else
            {
                mPlayStatus = PlayStatus.DressPlay;
            }
        }
        else
        {
            mGameMainController.WillSwitchNextScene(GameSceneId.Wedding_Select);
            PlayEnd();
        }
    }

    /// <summary>
    /// Records the present date, saves, refreshes the count label and clears the showing flag so
    /// that input is accepted again.
    /// </summary>
    private void OnPresentPopupClosed()
    {
        mData.DailyPresentSaveDate();
        mData.SaveRecord();
        UpdateInvitationTimesLabel();

        mInvitationPresent = null;
        mDailyPresentIsShowing = false;
    }

    /// <summary>
    /// Runs only while the main controller's check flag is set, and clears the flag at once so the
    /// check happens at most once per request. When the limit is released nothing happens; a
    /// zero-day interval only saves the date. Otherwise the present popup is spawned near the count
    /// label and blocks input until it closes.
    /// </summary>
    private void CheckDailyPresentAndSwitchToPlayStatus()
    {
        if (mDailyPresentIsShowing) return;
        if (!mGameMainController.ShouldCheckDailyPresent) return;
        mGameMainController.ShouldCheckDailyPresent = false;

        if (mData.InvitationTimesLimitationIsReleased) return;

        int days = mData.DailyPresentIntervalDays;
        if (days == 0)
        {
            mData.DailyPresentSaveDate();
            mData.SaveRecord();
            return;
        }

        GameObject presentObject = Instantiate(dailyPresentInvitationObjectPrefab) as GameObject;
        // Without the invitation label, no present is shown and the showing flag stays false.
        if (presentObject != null && mInvitationTimesLabel != null)
        {
            mInvitationPresent = presentObject.GetComponent<GameInvitationPresent>();
            mDailyPresentIsShowing = true;

            Vector3 appearPos = mInvitationTimesLabel.transform.localPosition + new Vector3(5f, 10f, 0f);
            appearPos = mInvitationTimesLabel.transform.TransformPoint(appearPos) -
                mInvitationTimesLabel.transform.root.position;
            // Any positive interval grants one present; zero or negative values are passed through
            // unchanged.
            StartCoroutine(mInvitationPresent.PresentInvitation(days > 0 ? 1 : days, appearPos, OnPresentPopupClosed));
        }
    }

    /// <summary>
    /// Caps the displayed count: 150 shows "99+", -120 shows "-99+", and 42 shows "42". The label
    /// must already be set by InitUI.
    /// </summary>
    public void UpdateInvitationTimesLabel()
    {
        int times = mData.InvitationRemainingTimes;
        if (times > 99)
        {
            mInvitationTimesLabel.text = "99+";
        }
        else if (times < -99)
        {
            mInvitationTimesLabel.text = "-99+";
        }
        else
        {
            mInvitationTimesLabel.text = times.ToString();
        }
    }
}
