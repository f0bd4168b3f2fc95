using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Game/Main Controller")]
public class GameMainController : MonoBehaviour, ITallenorSceneManagerController
{
  private static GameMainController mSharedController = null;

  private enum GameStatus
  {
    Non = 0,
    Init,
    Prepare,
    SwitchScene,
    Play,
  }
  private GameStatus mGameStatus = GameStatus.Non;

  private GameData mData = null;
  private GamePluginManager mPluginManager = null;

  private TallenorDressController mDressController = null;
  private bool mBasicDressStartPrepared = false;

  private string mCurrBgMusicName = null;
  private bool mGameQuitIsProcessing = false;

  // cached global object and component references
  private Transform mScreenRootTrans = null;
  private Transform mUIRootTrans = null;
  private Transform mSceneRootTrans = null;
  private Transform mSceneContentRootTrans = null;
  private Transform mSceneBackgroundRootTrans = null;
  private Transform mSceneCharacterRootTrans = null;
  private Transform mSceneMainCharacterTrans = null;
  private Transform mSceneMainCharacterPetTrans = null;
  private Camera mSceneMainCamera = null;
  private ParticleSystem mSceneMainCharacterSuitEffect = null;

  private GameGesturePanel mGesturePanel = null;

  private TallenorUIScreenMask mScreenMask = null;

  // gesture recognizers
  private TapRecognizer mTapRecognizer = null;
  private DragRecognizer mDragRecognizer = null;
  private DragRecognizer mTwoFingerDragRecognizer = null;
  private PinchRecognizer mPinchRecognizer = null;
  private SwipeRecognizer mSwipeRecognizer = null;

  // all scene datas/managers
  private Dictionary<GameSceneId, GameSceneData> mSceneManagerDatas = null;
  private Dictionary<GameSceneId, GameSceneManagerBase> mRetainedSceneManagers = null;

  private List<GameSceneId> mPassedSceneIds = null;
  private GameSceneId mWillEnteredSceneId = GameSceneId.Non;

  // current scene manager
  private GameSceneManagerBase mCurrSceneManager = null;

  // scene transition objects and managers
  private List<GameTransitionData> mSceneTransitionDatas = null;

  // scene switching states
  private bool mOldSceneDidExit = false;
  private bool mNewSceneWillEnter = false;
  private bool mNewSceneDidEnter = false;
  private bool mTransitionIsRunning = false;

  // controller and scene managers callbacks
  void ITallenorSceneManagerController.OnSceneWillEnter(TallenorSceneManagerBase pSceneManager)
  {
    mNewSceneWillEnter = true;
  }

  void ITallenorSceneManagerController.OnSceneDidEnter(TallenorSceneManagerBase pSceneManager)
  {
    mNewSceneDidEnter = true;
  }

  /// <summary>
  /// Only the current manager may trigger a switch. The flag must be cleared before the coroutine
  /// starts so the coroutine waits for OnSceneDidExit from this exit.
  /// </summary>
  void ITallenorSceneManagerController.OnSceneWillExit(TallenorSceneManagerBase pSceneManager)
  {
    if (pSceneManager != mCurrSceneManager) return; // ignore event

    // scene destroying determination
    if (mSceneManagerDatas.ContainsKey(mWillEnteredSceneId))
    {
      mCurrSceneManager.IsSceneRetained = mSceneManagerDatas[mWillEnteredSceneId].isAdditive;
    }

    mOldSceneDidExit = false;
    StartCoroutine(SceneSwitchTransition());
  }

  void ITallenorSceneManagerController.OnSceneDidExit(TallenorSceneManagerBase pSceneManager)
  {
    pSceneManager.gameObject.SetActive(false);

    // A manager that is not current gets no switch handling. It is only deactivated and destroyed.
    if (pSceneManager != mCurrSceneManager)
    {
      // old scene prepared in advance while embeded dress scene exit, not existed actually
      // ignore all events and destory it
      GameObject.Destroy(pSceneManager.gameObject);
    }
    else
    {
      mOldSceneDidExit = true;
    }
  }

  // controller and scene manager's shared resources
  TapRecognizer ITallenorSceneManagerController.GestureTapRecognizer
  {
    get { return mTapRecognizer; }
  }

  DragRecognizer ITallenorSceneManagerController.GestureDragRecognizer
  {
    get { return mDragRecognizer; }
  }

  PinchRecognizer ITallenorSceneManagerController.GesturePinchRecognizer
  {
    get { return mPinchRecognizer; }
  }

  SwipeRecognizer ITallenorSceneManagerController.GestureSwipeRecognizer
  {
    get { return mSwipeRecognizer; }
  }

  DragRecognizer ITallenorSceneManagerController.GestureTwoFingerDragRecognizer
  {
    get { return mTwoFingerDragRecognizer; }
  }

  Transform ITallenorSceneManagerController.SceneContentRootTrans
  {
    get { return mSceneContentRootTrans; }
  }

  Transform ITallenorSceneManagerController.SceneBackgroundRootTrans
  {
    get { return mSceneBackgroundRootTrans; }
  }

  Transform ITallenorSceneManagerController.SceneUIRootTrans
  {
    get { return mUIRootTrans; }
  }

  bool ITallenorSceneManagerController.IsReadyForSceneInit
  {
    get
    {
      return (mGameStatus == GameStatus.Play ||
              mGameStatus == GameStatus.Prepare);
    }
  }

  bool ITallenorSceneManagerController.IsReadyForScenePlay
  {
    get
    {
      // Play and exit are refused while the curtain animates in or out, even though the game
      // status is already Play.
      return (mGameStatus == GameStatus.Play &&
              !mSceneTransitionIsPlaying);
    }
  }

  bool ITallenorSceneManagerController.IsReadyForSceneExit
  {
    get
    {
      return (mGameStatus == GameStatus.Play &&
              !mSceneTransitionIsPlaying);
    }
  }

  // implements MonoBehavior interfaces
  private void Awake()
  {
    // Only the first instance is kept. Later copies remove only this component, not their
    // GameObject.
    if (mSharedController)
    {
      GameObject.Destroy(this);
      return;
    }

    // DontDestroyOnLoad takes effect only on a root object, so this controller's GameObject has to
    // sit at the scene root.
    GameObject.DontDestroyOnLoad(this); // root game object resides at root
    mSharedController = this;
  }

  private void Start()
  {
    InitGlobalRefences();

    mGameStatus = GameStatus.Non;

    StartCoroutine(ShowSplashVideo());
  }

  private void OnApplicationPause(bool pPause)
  {
    if (pPause)
    {
      if (mData != null) mData.SaveRecord();
    }
    else
    {
      // clean possible local notifications
      if (mPluginManager != null) mPluginManager.CleanLocalNotifications();

      // need to check it again, since app has been suspended for an uncertain time period
      ShouldCheckDailyPresent = true;
    }
  }

  private void Update()
  {
    // Init runs once, in the first Update after the splash coroutine sets it. It then moves
    // straight to Prepare, so the setup calls never repeat. The scene data and gestures must exist
    // before the first scene is activated.
    switch (mGameStatus)
    {
      case GameStatus.Init:
        InitSceneDatas();
        InitGestureRecognizers();
        InitDataConfigurations();

        mWillEnteredSceneId = GameSceneId.Main;
        ActivateWillEnteredScene();

        mGameStatus = GameStatus.Prepare;
        StartCoroutine(PrepareGamePlay());
        break;
    }

    // The back key is polled every frame in every status. ProcessBackKeyEvent acts only in Play.
    if (mPluginManager != null && mPluginManager.BackKeyIsTouched)
    {
      ProcessBackKeyEvent();
    }
  }

  // get shared game main controller
  public static GameMainController SharedController
  {
    get { return mSharedController; }
  }

  public Transform ScreenRootTrans
  {
    get { return mScreenRootTrans; }
  }

  public Transform SceneRootTrans
  {
    get { return mSceneRootTrans; }
  }

  public Transform SceneCharacterRootTrans
  {
    get { return mSceneCharacterRootTrans; }
  }

  public Transform SceneCharacterTrans
  {
    get { return mSceneMainCharacterTrans; }
  }

  public TallenorUIScreenMask MainScreenMask
  {
    get { return mScreenMask; }
  }

  // path string for screen shot
  public string ScreenshotPath
  {
    get
    {
      return Application.temporaryCachePath + "/TallenorWedding." + TallenorPlatformSpecialSettings.DefaultImageFormat;
    }
  }

  public bool ShouldCheckDailyPresent { get; set; }
  public bool ScreenPopupIsShowing { get; set; }

  // used for more app shelf position
	private Vector3 mMoreAppOriginPos;

  // used for new more game
  private GameObject mNewMoreAppObj;
  // used for character pet
  public Transform SceneCharacterPetTrans
  {
    get { return mSceneMainCharacterPetTrans; }
  }

  public GameDressCategoryRolePetItemData SceneCharacterPetItemData
  {
    get;
    set;
  }

  // splash and play-preparation
  private IEnumerator ShowSplashVideo()
  {
    // set mask to white to hide non-sense white screen when loading first scene, e.g. main
    mScreenMask.MaskColor = Color.white;
    mScreenMask.ColliderEnabled = true;

    // waiting for UI component's status to be ok
    yield return new WaitForEndOfFrame();
    // Two end-of-frame waits let NGUI apply the white mask before the blocking movie call.
    yield return new WaitForEndOfFrame();

    if (TallenorPlatformSpecialSettings.IsVideoSupported)
    {
      // The path is relative to the platform's streaming assets. CancelOnInput lets a tap skip the
      // splash.
      Handheld.PlayFullScreenMovie("videos/splash.mp4", Color.white,
                                   FullScreenMovieControlMode.CancelOnInput,
                                   FullScreenMovieScalingMode.AspectFit);

      // video playing process automatically blocking current process, and executes in parallel with mono objects

      yield return new WaitForEndOfFrame();
      yield return new WaitForEndOfFrame();
    }

    // go to next status of game(video shown, prepared game play)
    mGameStatus = GameStatus.Init;
  }

  private IEnumerator PrepareGamePlay()
  {
    // The fade runs on its own while the collider is released at once, so touches pass through
    // during the one-second fade out of white.
    StartCoroutine(mScreenMask.FadeMask(new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f));
    mScreenMask.ColliderEnabled = false;

    if (mPluginManager.IsPromotionEnabled)
    {
      // When promotion is enabled, Play starts one frame later.
      yield return null;
    }

    mGameStatus = GameStatus.Play;
  }

  // functional methods
  private void InitGlobalRefences()
  {
    // init serveral global roots
    mScreenRootTrans = GameObject.FindWithTag("Screen_Root").transform;
    mUIRootTrans = GameObject.FindWithTag("UI_Root").transform;
    mSceneRootTrans = GameObject.FindWithTag("Scene_Root").transform;
    mSceneContentRootTrans = GameObject.FindWithTag("Scene_Content_Root").transform;
    mSceneBackgroundRootTrans = GameObject.FindWithTag("Scene_Background_Root").transform;
    mSceneCharacterRootTrans = GameObject.FindWithTag("Scene_Character_Root").transform;
    mSceneMainCharacterTrans = GameObject.FindWithTag("Player").transform;
    mSceneMainCharacterPetTrans = GameObject.FindWithTag("Player_Pet").transform;
    mSceneMainCamera = Camera.main;
    // Every tag lookup here must find an object, or this throws and the game never leaves Non. The
    // particleSystem shortcut is null if that object has no ParticleSystem.
    mSceneMainCharacterSuitEffect = GameObject.FindWithTag("Scene_Character_ParticleEffect").particleSystem;

    // init global gesture promptting panel
    mGesturePanel = GameObject.FindWithTag("UIPanel_GestureIcon").GetComponent<GameGesturePanel>();


    // more game panel related objects
    mNewMoreAppObj = GameObject.FindWithTag("MoreApps_AppShelf");

    GameObject appShelfButtonObj = GameObject.Find("Texture_MoreApp");
    if (appShelfButtonObj != null)
    {
      UIEventListener.Get(appShelfButtonObj).onClick = OnAppShelfButtonClicked;
    }
	
    // init screen mask
    mScreenMask = mScreenRootTrans.GetComponentInChildren<TallenorUIScreenMask>();

    // roots should not be destroyed accross scenes
    DontDestroyOnLoad(mScreenRootTrans.root);
    DontDestroyOnLoad(mUIRootTrans.root);
    DontDestroyOnLoad(mSceneRootTrans.root);

    // low-end devices, remove anti-aliasing effect for performance consideration
    if (TallenorPlatformSpecialSettings.IsLowEndDevice)
    {
      AntialiasingAsPostEffect antialiasingEffectComponent =
        mSceneMainCamera.GetComponent<AntialiasingAsPostEffect>();
      if (antialiasingEffectComponent != null)
      {
        GameObject.Destroy(antialiasingEffectComponent);
      }
    }
  }

  private void InitGestureRecognizers()
  {
    // Passing null clears every gesture icon shown.
    mGesturePanel.ResetShowedGestureTypes(null);

    GameObject gestureRecognizersObj = GetComponentInChildren<FingerGestures>().gameObject;

    mTapRecognizer = gestureRecognizersObj.AddComponent<TapRecognizer>();
    mTapRecognizer.UseSendMessage = false;
    // All recognizers are exclusive and skip SendMessage, so scene managers must subscribe through
    // the shared properties to get gesture events.
    mTapRecognizer.IsExclusive = true;

    mDragRecognizer = gestureRecognizersObj.AddComponent<DragRecognizer>();
    mDragRecognizer.UseSendMessage = false;
    mDragRecognizer.IsExclusive = true;

    mTwoFingerDragRecognizer = gestureRecognizersObj.AddComponent<DragRecognizer>();
    // This recognizer uses the same DragRecognizer type as the single-finger one, but requires
    // exactly two fingers.
    mTwoFingerDragRecognizer.RequiredFingerCount = 2;
    mTwoFingerDragRecognizer.UseSendMessage = false;
    mTwoFingerDragRecognizer.IsExclusive = true;

    mPinchRecognizer = gestureRecognizersObj.AddComponent<PinchRecognizer>();
    mPinchRecognizer.UseSendMessage = false;
    mPinchRecognizer.IsExclusive = true;

    mSwipeRecognizer = gestureRecognizersObj.AddComponent<SwipeRecognizer>();
    mSwipeRecognizer.UseSendMessage = false;
    mSwipeRecognizer.IsExclusive = true;
  }

  private void InitDataConfigurations()
  {
    // by default, music is turned on
    TallenorGlobalDefs.Settings_MusicIsOn = true;
    ShouldCheckDailyPresent = true;
    ScreenPopupIsShowing = false;
    mGameQuitIsProcessing = false;

    mData = GameData.SharedData;
    mData.Init();

    mPluginManager = GamePluginManager.ShareManager;
    mPluginManager.Init();

    // init dress controller
    mDressController = TallenorDressController.SharedController;
    mDressController.SetDressCharacter(mSceneMainCharacterTrans, "doll");
    mDressController.MainCharacterSuitEffect = mSceneMainCharacterSuitEffect;
    mBasicDressStartPrepared = false;

    SceneCharacterPetItemData = mData.RolePetBasicCategoryItemData;
    // The default pet model is bound onto the existing pet rig before any scene is entered.
    LoadGameObjectModel(mSceneMainCharacterPetTrans.gameObject, SceneCharacterPetItemData.PetItemInfo.modelName);

    TallenorAdRewardController.SharedController.InitAdReward();
  }

  private void InitSceneDatas()
  {
    // existed scene datas, whether retain or not, whether additive or not
    mSceneManagerDatas = new Dictionary<GameSceneId, GameSceneData>();

    // The third argument is isAdditive. Every scene is non-additive, so no manager is ever
    // retained.
    GameSceneData tSceneData = new GameSceneData(GameSceneId.Main,
                                                 "scene_manager_main",
                                                 false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    tSceneData = new GameSceneData(GameSceneId.Dress,
                                   "scene_manager_dress",
                                   false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    tSceneData = new GameSceneData(GameSceneId.Photo_Image,
                                   "scene_manager_photo_image",
                                   false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    tSceneData = new GameSceneData(GameSceneId.Photo_Camera,
                                   "scene_manager_photo_camera",
                                   false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    // store
    tSceneData = new GameSceneData(GameSceneId.Store,
                                    "scene_manager_store",
                                    false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    // wedding church scene
    tSceneData = new GameSceneData(GameSceneId.Wedding_Church,
                                "scene_manager_wedding_church",
                                false);
     mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    // wedding outdoor scene
    tSceneData = new GameSceneData(GameSceneId.Wedding_Outdoor,
                                  "scene_manager_wedding_outdoor",
                                  false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    // wedding select scene
    tSceneData = new GameSceneData(GameSceneId.Wedding_Select,
                                  "scene_manager_wedding_select",
                                  false);

    mSceneManagerDatas.Add(tSceneData.sceneId, tSceneData);

    // inited datas
    mRetainedSceneManagers = new Dictionary<GameSceneId, GameSceneManagerBase>();

    mPassedSceneIds = new List<GameSceneId>();
    mWillEnteredSceneId = GameSceneId.Non;

    mCurrSceneManager = null;

    // scene transitions
    mSceneTransitionDatas = new List<GameTransitionData>();
    mSceneTransitionDatas.Add(new GameTransitionData("transition_curtain",
                                                     "in",
                                                     "idle",
                                                     "out"));
  }

  public void WillSwitchNextScene(GameSceneId pSceneId)
  {
    mWillEnteredSceneId = pSceneId;
  }

  public void WillReturnPrevScene()
  {
    // The last entry is the current scene. With two or more entries, the new last entry after
    // removal is the previous scene. With one entry or none, history resets to Main.
    if (mPassedSceneIds.Count > 1)
    {
      // delete current scene from passed list
      mPassedSceneIds.RemoveAt(mPassedSceneIds.Count - 1);

      // ok, switch prev scene
      WillSwitchNextScene(mPassedSceneIds[mPassedSceneIds.Count - 1]);
    }
    else
    {
      // usually not go here
      mPassedSceneIds.Clear();
      WillSwitchNextScene(GameSceneId.Main);
    }
  }

  private void ActivateWillEnteredScene()
  {
    // update shown scene list.
    // scene history is a tree structure instead of stack, use index for identification
    int tSceneIndex = mPassedSceneIds.IndexOf(mWillEnteredSceneId);
    if (tSceneIndex < 0)
    {
      mPassedSceneIds.Add(mWillEnteredSceneId);
    }
    else if (tSceneIndex < mPassedSceneIds.Count - 1)
    {
      // destroy existed retained scene manager at 'higher' levels
      for (int i = mPassedSceneIds.Count - 1; i > tSceneIndex; -- i)
      {
        GameSceneId tSceneId = mPassedSceneIds[i];
        if (mRetainedSceneManagers.ContainsKey(tSceneId))
        {
          GameSceneManagerBase tSceneManager = mRetainedSceneManagers[tSceneId];
          mRetainedSceneManagers.Remove(tSceneId);

          // destroy scene manager gameobject
          Destroy(tSceneManager.gameObject);
        }
      }

      mPassedSceneIds.RemoveRange(tSceneIndex + 1, mPassedSceneIds.Count - tSceneIndex - 1);
    }

    mNewSceneWillEnter = false;
    mNewSceneDidEnter = false;

    // checking scene manager existing or not
    if (mRetainedSceneManagers.ContainsKey(mWillEnteredSceneId))
    {
      // use existed scene manager object
      mCurrSceneManager = mRetainedSceneManagers[mWillEnteredSceneId];
      // A reused manager is taken out of the retained set. It returns there only if it is retained
      // again on exit.
      mRetainedSceneManagers.Remove(mWillEnteredSceneId);
    	mCurrSceneManager.gameObject.SetActive(true);

    	Debug.Log(Time.frameCount + " activate existed scene :" + mCurrSceneManager.SceneId);
    }
    else
    {
      // create new scene manager
      string tSceneManagerName = mSceneManagerDatas[mWillEnteredSceneId].managerNameInResources;
      GameObject tSceneManagerObj =
        TallenorGlobalDefs.AddChild(gameObject, tSceneManagerName, Resources.Load(tSceneManagerName) as GameObject);

      if (tSceneManagerObj == null) return;

      mCurrSceneManager = tSceneManagerObj.GetComponent<GameSceneManagerBase>();
      mCurrSceneManager.MainController = this;
      mCurrSceneManager.SceneId = mWillEnteredSceneId;
      // Only the create branch resets the target id. Reusing a retained manager leaves it set
      // until the next WillSwitchNextScene.
      mWillEnteredSceneId = GameSceneId.Non; // reset scene id

      Debug.Log(Time.frameCount + " create new scene :" + mCurrSceneManager.SceneId);
    }
  }

  public Camera SceneMainCamera
  {
    get { return mSceneMainCamera; }
  }

  public bool MusicIsOn
  {
    get
    {
      return TallenorGlobalDefs.Settings_MusicIsOn;
    }

    set
    {
      // An equal value returns early, which is what makes the off-then-restore in
      // SceneSwitchTransition actually toggle audio.
      if (TallenorGlobalDefs.Settings_MusicIsOn == value) return;

      TallenorGlobalDefs.Settings_MusicIsOn = value;
      mDressController.DressSoundEffectDisabled = !TallenorGlobalDefs.Settings_MusicIsOn;

      // handle music asynchronously
      if (audio != null)
      {
        if (TallenorGlobalDefs.Settings_MusicIsOn)
        {
          audio.Play();
        }
        else
        {
          audio.Stop();
        }
      }

      if (mCurrSceneManager != null)
      {
        mCurrSceneManager.SwitchSceneSound(TallenorGlobalDefs.Settings_MusicIsOn);
      }

      if (mScreenRootTrans != null)
      {
        // The true argument includes inactive widgets, so hidden buttons are also muted or
        // unmuted.
        UIPlaySound[] allSoundEffectComponents = mScreenRootTrans.GetComponentsInChildren<UIPlaySound>(true);
        if (allSoundEffectComponents != null)
        {
          foreach (UIPlaySound tSoundCompt in allSoundEffectComponents)
          {
            tSoundCompt.enabled = TallenorGlobalDefs.Settings_MusicIsOn;
          }
        }
      }
    }
  }

  // actual scene changing method
  private bool mSceneTransitionIsPlaying = false;
  /// <summary>
  /// Runs one scene switch behind a curtain. The steps are: play "in", then loop "idle", wait for
  /// the old scene to report it has exited, then retain or destroy it. After that, clean assets and
  /// wait for the basic dress. Then activate the next scene, wait for its will-enter, and show the
  /// optional interstitial ad. Finally play "out", destroy the curtain, and wait for did-enter.
  /// Each wait polls a flag set by the ITallenorSceneManagerController callbacks, so a scene that
  /// never calls back stalls the switch forever.
  /// </summary>
  private IEnumerator SceneSwitchTransition()
  {
    GameTransitionData tCurTransData = null;
    GameObject tCurTransObj = null;
    Animation[] tCurTransAnims = null;

    // Start transition
    mSceneTransitionIsPlaying = true;
    // With only the curtain registered, Random.Range(0, 1) always yields index 0. The int overload
    // excludes the upper bound, so the index never reaches Count.
    tCurTransData = mSceneTransitionDatas[Random.Range(0, mSceneTransitionDatas.Count)];

    // create transition object
    tCurTransObj = Object.Instantiate(Resources.Load(tCurTransData.nameInResources)) as GameObject;
    // The curtain survives scene loads so it can keep covering the screen while the content
    // underneath is replaced.
    DontDestroyOnLoad(tCurTransObj);
    tCurTransAnims = tCurTransObj.GetComponentsInChildren<Animation>();

    // Play in animation
    foreach (Animation anim in tCurTransAnims)
    {
      anim.Play(tCurTransData.inAnimationName);
    }

    // The loop ends as soon as any one Animation stops playing, not when all of them have stopped.
    // Curtain clips of unequal length are therefore cut at the shortest one.
    bool animsIsPlaying = true;
    while (animsIsPlaying)
    {
      yield return new WaitForEndOfFrame();

      foreach (Animation anim in tCurTransAnims)
      {
        if (!anim.isPlaying)
        {
          animsIsPlaying = false;
        }
      }
    }

    // Play in animation finishes, loop idle animation
    foreach (Animation anim in tCurTransAnims)
    {
      anim.Play(tCurTransData.idleAnimationName);
    }

    // The flag is cleared while the idle loop covers the screen, so IsReadyForSceneExit and
    // IsReadyForScenePlay become true again. This lets the old scene finish exiting behind the
    // curtain.
    mSceneTransitionIsPlaying = false;

    // waiting for old scene manager process exitting scene and exit.
    while (!mOldSceneDidExit)
    {
      yield return new WaitForEndOfFrame();
    }

    // The flag is reset here so the next switch starts from false. OnSceneWillExit also clears it
    // before starting this coroutine.
    mOldSceneDidExit = false;

    // destroy or retain old scene manager(retained manager is under back ward rendering camera)
    if (mCurrSceneManager.IsSceneRetained)
    {
      mRetainedSceneManagers.Add(mCurrSceneManager.SceneId, mCurrSceneManager);
    }
    else
    {
      GameObject.Destroy(mCurrSceneManager.gameObject);
    }

    // cancel current
    mCurrSceneManager = null;

    // clean all kinds of non-used assets
    if (mPluginManager.ShouldCleanAssetsAfterSceneExited)
    {
      yield return StartCoroutine(TallenorGlobalDefs.CleanUnusedAssets());
    }

    // prepare basic dress in advance (if not exist)
    if (!mBasicDressStartPrepared)
    {
      mDressController.PrepareBasicDress();
      mBasicDressStartPrepared = true;
    }

    // block transition animation until basic dress download is finished
    while (!mDressController.AllBasicDressPrepareIsReady)
    {
      yield return new WaitForEndOfFrame();
    }

    // new scene work and wait
    mScreenMask.MaskColor = Color.clear;
    mGesturePanel.ResetShowedGestureTypes(null);

    // ActivateWillEnteredScene resets mNewSceneWillEnter and mNewSceneDidEnter before the new
    // manager can raise them. If Resources.Load fails, it returns early and mCurrSceneManager
    // stays null. The switch below would then throw on mCurrSceneManager.SceneId.
    ActivateWillEnteredScene();

    // wait for scene info ready
    while (!mNewSceneWillEnter)
    {
      yield return new WaitForEndOfFrame();
    }

    mNewSceneWillEnter = false;

    // Music is forced off while the interstitial may be shown and then restored. The MusicIsOn
    // setter also stops and starts the AudioSource and UIPlaySound components, so the round trip
    // restarts background music.
    bool tMusicIsOn = MusicIsOn;
    MusicIsOn = false;

    switch (mCurrSceneManager.SceneId)
    {
      case GameSceneId.Dress:
      // The ad is shown only when entering Dress, and only if ads are not removed and
      // InterstitialShow reports that it displayed. The coroutine then waits until the ad
      // controller sets mInterstitialEnd back to true.
      if (!mData.AdsIsRemoved && TallenorAdRewardController.SharedController.InterstitialShow("interstitial"))
      {
        TallenorAdRewardController.SharedController.mInterstitialEnd = false;
        while (!TallenorAdRewardController.SharedController.mInterstitialEnd)
        {
          yield return new WaitForEndOfFrame();
        }
      }
      break;

      default:
      break;
    }

    MusicIsOn = tMusicIsOn;

    // The flag is set again during the out animation so scenes report not ready while the curtain
    // opens.
    mSceneTransitionIsPlaying = true;

    // out animations
    foreach (Animation anim in tCurTransAnims)
    {
      anim.Play(tCurTransData.outAnimationName);
    }

    animsIsPlaying = true;
    while (animsIsPlaying)
    {
      yield return new WaitForEndOfFrame();

      foreach (Animation anim in tCurTransAnims)
      {
        if (!anim.isPlaying)
        {
          animsIsPlaying = false;
        }
      }
    }

    Object.Destroy(tCurTransObj);
    tCurTransObj = null;

    mSceneTransitionIsPlaying = false;

    // block all until new scene manager finishes transitioning in and enters
    while (!mNewSceneDidEnter)
    {
      yield return new WaitForEndOfFrame();
    }

    mNewSceneDidEnter = false;

    // Unused assets are cleaned after every switch. This happens on top of the optional clean
    // after the old scene exits.
    yield return StartCoroutine(TallenorGlobalDefs.CleanUnusedAssets());
  }

  // request cleaning unused assets
  public void RequestCleanAssets()
  {
    StartCoroutine(TallenorGlobalDefs.CleanUnusedAssets());
  }

  // mask
  public void ScreenFadeMask(Color pToColor, float pDuration)
  {
    StartCoroutine(MainScreenMask.FadeMask(pToColor, pDuration));
  }

  // load model from resources (together with components)
  public void LoadGameObjectModel(GameObject pGo, string pModelResName)
  {
    if (pGo == null) return;
    if (string.IsNullOrEmpty(pModelResName)) return;

    // This throws if the resource is missing, because Instantiate receives null. The null check
    // after it only covers a failed cast.
    GameObject tModelGo = Object.Instantiate(Resources.Load(pModelResName, typeof(GameObject))) as GameObject;
    if (tModelGo == null) return;

    // assume it has at least one SkinnedMeshRender
    SkinnedMeshRenderer[] tSkinMeshRdrs = tModelGo.GetComponentsInChildren<SkinnedMeshRenderer>();
    if (tSkinMeshRdrs == null || tSkinMeshRdrs.Length <= 0) return;

    // Bones are matched by name against every transform under pGo. A transform that holds a
    // SkinnedMeshRenderer itself is never used as a bone.
    Transform[] tTransforms = pGo.GetComponentsInChildren<Transform>();
    List<Transform> tBoneTrans = new List<Transform>(tTransforms.Length);

    // acquire one transform in original model from another left model
    // establish connection between transform and each bone
    foreach (SkinnedMeshRenderer tRdr in tSkinMeshRdrs)
    {
      Transform[] tBones = tRdr.bones;
      foreach (Transform tBone in tBones)
      {
        foreach (Transform tTrans in tTransforms)
        {
          // A bone with no same-named transform under pGo is skipped. The bone array can then end
          // up shorter than the mesh's bone weights expect.
          if (tTrans.name == tBone.name &&
              tTrans.GetComponent<SkinnedMeshRenderer>() == false)
          {
            tBoneTrans.Add(tTrans);
            break;
          }
        }
      }

      // bind transform
      tRdr.bones = tBoneTrans.ToArray();
      tBoneTrans.Clear();

      // re-parent to original one
      tRdr.transform.parent = pGo.transform;
      tRdr.gameObject.layer = pGo.layer;
      tRdr.updateWhenOffscreen = true;
    }

    // destroy left model
    GameObject.Destroy(tModelGo);
  }

  public void UnloadGameObjectModel(GameObject pGo)
  {
    if (pGo == null) return;

    // This removes every skinned mesh GameObject under pGo, including any that were authored with
    // it rather than loaded.
    SkinnedMeshRenderer[] allSkinMeshRdrs = pGo.GetComponentsInChildren<SkinnedMeshRenderer>();
    if (allSkinMeshRdrs == null || allSkinMeshRdrs.Length <= 0)
    {
      return;
    }

    foreach (SkinnedMeshRenderer tMeshRdr in allSkinMeshRdrs)
    {
      GameObject.Destroy(tMeshRdr.gameObject);
    }
  }

  // background music
  public void PlayBgMusic(string pBgMusicName, bool pIsLooped = true)
  {
    // first, attached audio source is required
    if (audio == null || string.IsNullOrEmpty(pBgMusicName)) return;

    // check whether bg service is enabled or not
    if (audio.enabled == false) return;

    // ok
    if (mCurrBgMusicName == pBgMusicName)
    {
      if (audio.loop && pIsLooped)
      {
        if (audio.isPlaying == false && MusicIsOn)
        {
          audio.Play();
        }
        return;
      }

      // currently changing bg sound(e.g. Hateya at cinema)
      if (audio.loop)
      {
        audio.loop = false;
      }
      else
      {
        audio.loop = true;
        if (audio.isPlaying == false && MusicIsOn)
        {
          audio.Play();
        }
      }
    }
    else
    {
      if (audio.clip != null)
      {
        // The previous clip is unloaded before loading the next, so only one background clip stays
        // in memory.
        Resources.UnloadAsset(audio.clip);
        audio.clip = null;
      }

      // The name is stored even when loading fails. A later call with the same name then goes to
      // the same-name branch with the old clip already cleared.
      mCurrBgMusicName = pBgMusicName;
      AudioClip tBgClip = Resources.Load(mCurrBgMusicName, typeof(AudioClip)) as AudioClip;

      // set loop setting and clip
      if (tBgClip != null)
      {
        // set clip
        audio.loop = pIsLooped;
        audio.clip = tBgClip;

        // play it( play method will cause update of remained total playing time )
        if (MusicIsOn && audio.enabled)
        {
          audio.Play();
        }
      }
    }
  }

  public void StopBgMusic()
  {
    if (audio == null) return;
    audio.Stop();
  }

  public void ResumeBgMusic()
  {
    PlayBgMusic(mCurrBgMusicName, true);
  }

  public string BgMusicName
  {
    get { return mCurrBgMusicName; }
  }

  public bool BgMusicIsPlaying(string pBgMusicName)
  {
    if (audio == null) return false;
    if (audio.clip == null || audio.clip.name != pBgMusicName) return false;

    return audio.isPlaying;
  }

  // prompt gestures - only when all gestures show used, then this negative method work
  public void GesturePromptResetIcons(GameSceneId pSceneId, params TallenorGestureType[] pGestureTypes)
  {
    // check
    if (pGestureTypes != null)
    {
      // Icons the player has already used become None, so only unused gestures are prompted. The
      // caller's array is modified in place.
      for (int i = 0; i < pGestureTypes.Length; ++ i)
      {
        if (mData.GestureIconIsUsed(pSceneId, pGestureTypes[i]))
        {
          pGestureTypes[i] = TallenorGestureType.None;
        }
      }
    }

    // reset showed gesture types, should present all when user first time starts
    mGesturePanel.ResetShowedGestureTypes(pGestureTypes);
  }

  public void GesturePromptGestureUsed(GameSceneId pSceneId, TallenorGestureType pGestureType)
  {
    mGesturePanel.HideGestureIcon(pGestureType);
    mData.GestureIconUsed(pSceneId, pGestureType);
  }

  // update price for in-app purchasing store from device dynamiclly
  public void UpdateStoreProductItemPriceLabels()
  {
    if (mCurrSceneManager == null) return;

    if (!(mCurrSceneManager is GameStoreSceneManager)) return;

    GameStoreSceneManager tStoreSceneManager = (GameStoreSceneManager)mCurrSceneManager;
    tStoreSceneManager.UpdateStoreProductItemPriceLabels();
  }

  // event handling
  private void ProcessBackKeyEvent()
  {
    // behavior defination of back key processing
    switch (mGameStatus)
    {
      case GameStatus.Prepare:
        break;

      case GameStatus.Play:
        if (mCurrSceneManager != null)
        {
          mCurrSceneManager.ProcessBackEvent();
        }
        break;

      default:
        break;
    }
  }

  // want to end game
  public void WantEndGame()
  {
    if (mGameQuitIsProcessing) return;

    if (mData != null) mData.SaveRecord();

    mGameQuitIsProcessing = true;

    // Quitting goes straight on as not cancelled. The cancel branch only resets the guard flag.
    AskForGameQuitPromptFinished(false);
  }

  // platform depend implementation of game exit prompt
  private void AskForGameQuitPromptFinished(bool pQuitCancelled)
  {
    if ( pQuitCancelled )
    {
      mGameQuitIsProcessing = false;
      return; // user cancel quiting
    }

    mPluginManager.Clean();
    Application.Quit();
  }

  // more game panel methods
  // use app shelf
  void OnAppShelfButtonClicked(GameObject pObj)
  {
    Debug.LogWarning("app shelf app shelf app shelf app shelf");
    TallenorAdRewardController.SharedController.AppShelfShow("moreApps");
  }


  public void ShowOrHideAppShelf(bool pIsShowAppShelf = true)
  {
    Debug.Log("...................Toggle App Shelf");
    if (mNewMoreAppObj == null)
    {
      return;
    }
    // The shelf is activated first so the tween runs even when it was hidden. Y 50 is the shown
    // position and -100 the hidden one, both local.
    mNewMoreAppObj.SetActive(true);

    if(pIsShowAppShelf)
    {
      iTween.MoveTo(mNewMoreAppObj, iTween.Hash("position", new Vector3(-62, 50, 0), "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutElastic));
    }
    else
    {
      iTween.MoveTo(mNewMoreAppObj, iTween.Hash("position", new Vector3(-62, -100, 0), "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
    }
  }

  private IEnumerator ShowAppShelfProgress()
  {
    yield return new WaitForEndOfFrame();
    while (!TallenorAdRewardController.SharedController.IsAppShelfLocationSucceed)
    {
      yield return new WaitForEndOfFrame();
    }
    iTween.MoveTo(mNewMoreAppObj, iTween.Hash("position", new Vector3(-62, 50, 0), "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeOutElastic));
  }

  private IEnumerator ShowChartBoostProgress()
  {
    yield return new WaitForEndOfFrame();
    while (!TallenorAdRewardController.SharedController.IsAppShelfLocationSucceed)
    {
      yield return new WaitForEndOfFrame();
    }
    TallenorAdRewardController.SharedController.showPopUp(null);
  }

  public void ShowScreenMask(bool pShow)
  {
    if (pShow)
    {
      MainScreenMask.ColliderEnabled = true;

      // A small z offset and depth 13 put the mask above regular widgets while a popup shows.
      MainScreenMask.transform.localPosition = new Vector3(0f, 0f, 0.01f);
      MainScreenMask.GetComponent<UIWidget>().depth = 13;
      ScreenFadeMask(new Color(0, 0, 0, 0.5f), 0.3f);
      ScreenPopupIsShowing = true;

      if (mNewMoreAppObj != null)
      {
        // The shelf is pushed to z 0.02 behind the mask, and its saved position is restored when
        // the mask hides. Calling show twice overwrites the saved position with the already-pushed
        // one.
        mMoreAppOriginPos = mNewMoreAppObj.transform.localPosition;
        mNewMoreAppObj.transform.localPosition = new Vector3(mMoreAppOriginPos.x, mMoreAppOriginPos.y, 0.02f);
      }
    }

    else
    {
      ScreenFadeMask(Color.clear, 0.3f);

      ScreenPopupIsShowing = false;

      MainScreenMask.ColliderEnabled = false;

      MainScreenMask.transform.localPosition = Vector3.zero;

      MainScreenMask.GetComponent<UIWidget>().depth = 0;

      if (mNewMoreAppObj != null)
      {
        mNewMoreAppObj.transform.localPosition = mMoreAppOriginPos;
      }
    }
  }
}
