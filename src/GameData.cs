/*
 * Holds the game's fixed configuration tables and its saved player state behind one lazily created
 * shared instance. Init fills the tables in a set order (music, main character, dress, scene flow,
 * wedding content, multi-role idle, pet, store) and then calls LoadRecord to read PlayerPrefs. The
 * lookup methods over these tables expect Init to have run first. The invitation count, the daily
 * present date and the ads flag are each written under a key made from the hash code of a name.
 * Each of them also gets a verification entry that hashes EncryptionPrefix plus the value, and a
 * load ignores a value whose verification entry disagrees. Store products receive EncryptionPrefix
 * when they are built, and LoadRecord then has each product read its own purchase status.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain class with no Unity base type, so the engine never calls into it on its own. The single
/// instance is reached through SharedData and has to be set up with Init before its tables are
/// read.
/// </summary>
public class GameData
{
    #region RECORD_DATA

    /// <summary>
    /// 存档版本 
    /// </summary>
    private const int RECORD_VERSION = 2;

    /// <summary>
    /// Backing field for SharedData. It is created on first access and nothing in this class clears
    /// it again.
    /// </summary>
    private static GameData mSharedInstance = null;

    /// <summary>
    /// 加密密匙前缀 
    /// </summary>
    private string mEncryptionPrefix = null;

    /// <summary>
    /// 读取出来的存档版本 
    /// </summary>
    private int mLoadedRecordVersion = 0;

    /// <summary>
    /// 存档版本时间key 
    /// </summary>
    private string mRecordVersionKey = "record_version";

    #endregion

    #region SCENE FLOW

    /// <summary>
    /// 流程动画信息 
    /// </summary>
    private Dictionary<GameWeddingFlowClipType, List<TallenorSceneRoleAnimFlowClipInfo[]>> mWeddingFlowInfos = null;

    #endregion

    #region WEDDING CONTENT

    /// <summary>
    /// 仪式内容包信息 
    /// </summary>
    private Dictionary<GameWeddingContentType, GameWeddingContentPackInfo> mWeddingContentPackInfos = null;

    #endregion

    #region INVITATION

    /// <summary>
    /// 剩余仪式可猜测次数 
    /// </summary>
    private int mInvitationRemainingTimes = 0;

    /// <summary>
    /// 剩余仪式可猜测次数的key 
    /// </summary>
    private string mInvitationRemainngTimesKey = "invitation_remaining_times";

    #endregion

    #region DAILY PRESENT

    /// <summary>
    /// 每日礼物显示领取的日期 
    /// </summary>
    private string mDailyPresentLastDayKey = "daily_present_last_date";

    #endregion

    /// <summary>
    /// 是否已经去广告 
    /// </summary>
    private bool mAdsIsRemoved = false;

    /// <summary>
    /// 去广告record
    /// </summary>
    private string mRemoveAdsStateKey = "remove_ads"; 

    #region STORE PRODUCT
    /// <summary>
    /// 所有商品记录 
    /// </summary>
    private List<TallenorStoreProductItemData> mStoreProductDatas = null;

    /// <summary>
    /// 隐藏商品记录，不能展现到商店场景展示列表中去的
    /// </summary>
    private Dictionary<GameStoreProductId, TallenorStoreProductItemData> mHiddenProductDatas = null;
    #endregion

    #region CHARACTER 

    /// <summary>
    /// 角色自由状态的站立动画信息  
    /// </summary>
    private TallenorRoleIdleAnimData mCharacterFreeIdleAnimData = null;

    /// <summary>
    /// 角色自由状态的行走动画信息  
    /// </summary>
    private TallenorRoleIdleAnimData mCharacterFreeWalkAnimData = null;

    /// <summary>
    /// 合照模式中角色基本播放的动画 
    /// </summary>
    private TallenorRoleIdleAnimData mRoleBasicIdleAnimData = null;

    /// <summary>
    /// 合照模式中可能出现的动画
    /// </summary>
    private List<TallenorRoleIdleAnimData> mRoleAvailableIdleAnimDatas = null;

    #endregion

    #region PET

    /// <summary>
    /// Set to true at the end of InitRolePetInfos and read through RolePetPackIsUnlocked.
    /// </summary>
    private bool mPetPackIsUnlocked = false;

    /// <summary>
    /// Dress category names for which the pet plays its dress-change reaction. InitRolePetInfos
    /// fills it with Dress alone, and RolePetShouldShowDressEffect tests names against it.
    /// </summary>
    private HashSet<string> mPetShowDressedEffectCategories = null;

    /// <summary>
    /// Clip the pet plays by default while following the bride.
    /// </summary>
    private TallenorRoleIdleAnimData mPetBasicIdleAnimData = null;
    /// <summary>
    /// Clip reserved for the pet when the bride's dress changes.
    /// </summary>
    private TallenorRoleIdleAnimData mPetDressedIdleAnimData = null;
    /// <summary>
    /// Alternatives to the pet's basic idle clip. InitRolePetInfos adds a single entry.
    /// </summary>
    private List<TallenorRoleIdleAnimData> mPetAvailableIdleAnimDatas = null;

    /// <summary>
    /// The data returned when the first pet item was added, kept so callers have a default pet
    /// item.
    /// </summary>
    private GameDressCategoryRolePetItemData mCategoryBasicRolePetItemData = null;

    #endregion

    #region BACKGROUND MUSIC

    /// <summary>
    /// Maps each music type to its candidate resource names. BgMusicResourceName picks one of them,
    /// at random when there are several.
    /// </summary>
    private Dictionary<GameBgMusicType, string[]> mBgMusicResNames = null;
    /// <summary>
    /// 开屏广告处理完成时的时间
    /// </summary>
    public float mInterstitialsFinishedTime = 0;
    #endregion

    /// <summary>
    /// Leaves every table null. SharedData sets the prefix, and Init builds the rest.
    /// </summary>
    public GameData() 
	{
    }

    #region RECORD_DATA

    /// <summary>
    /// 游戏数据进行初始化 
    /// </summary>
    public static GameData SharedData
    {
        get
        {
            // Creation is lazy and takes no lock, so the first access is expected from a single
            // thread, as with Unity main-thread code.
            if (mSharedInstance == null)
            {
                mSharedInstance = new GameData();

                // An empty prefix makes the EncryptionPrefix getter fetch the platform UUID on its
                // first read, instead of fetching it here.
                mSharedInstance.mEncryptionPrefix = string.Empty;
            }
            return mSharedInstance;
        }
    }

    /// <summary>
    /// The order of these calls matters. InitRolePetInfos appends to the dress manager's category
    /// list after InitDressConfigurationInfos has given the manager its categories. LoadRecord
    /// walks the two store collections that InitStoreProductInfos creates, so it has to come last.
    /// Calling Init again clears and refills the store list and table in place, and replaces the
    /// other tables with new instances.
    /// </summary>
    public void Init()
    {
        // background music
        InitBgMusicInfos();
        // main character
        InitMainCharacerInfos();
        // dress
        InitDressConfigurationInfos();
        // scene flow
        InitWeddingFlowInfos();
        // wedding content
        InitWeddingContentInfos();
        // multi role idle
        InitMultiRoleIdleInfos();
        // rolepet
        InitRolePetInfos();
        // store product
        InitStoreProductInfos();
        // load
        LoadRecord();
    }

    /// <summary>
    /// 加密前缀
    /// </summary>
    public string EncryptionPrefix
    {
        get
        {
            // Resolved lazily: a null or empty field is filled from
            // TallenorPlatformSpecialSettings.UUID, and later reads return the cached value. Every
            // verification hash, and every store product built in InitStoreProductInfos, depends
            // on this value. A prefix that differs between runs would make previously saved values
            // fail their verification check.
            if (string.IsNullOrEmpty(mEncryptionPrefix))
            {
                mEncryptionPrefix = TallenorPlatformSpecialSettings.UUID;
            }
            return mEncryptionPrefix;
        }
    }

    /// <summary>
    /// 读取record
    /// </summary>
    public void LoadRecord()
    {
        // 存档版本
        LoadRecrodVersion();
        // Runs right after the version is read. A missing or different stored version is
        // overwritten with RECORD_VERSION before any other saved value is loaded.
        UpdateRecordVersion();
        // 剩余仪式可猜测次数
        InvitationLoadRemainingTimes();
        // 商品
        foreach (TallenorStoreProductItemData tmpProductData in mStoreProductDatas)
        {
            // Each shown product loads its own purchase state. mStoreProductDatas must already
            // exist here, which Init ensures by building the store before LoadRecord.
            tmpProductData.LoadPurchaseStatus();
        }
        // Hidden products are loaded as well, so their recorded purchases are restored even though
        // they never appear in the shown list.
        foreach (TallenorStoreProductItemData tmpProductData in mHiddenProductDatas.Values)
        {
            tmpProductData.LoadPurchaseStatus();
        }
    }

    /// <summary>
    /// 保存record
    /// </summary>
    public void SaveRecord()
    {
        // Writes pending PlayerPrefs changes to disk. The Set calls elsewhere in this class only
        // change the in-memory values until this runs or the application quits.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 存档版本是否有变化
    /// </summary>
    public bool RecordVersionIsChanged
    {
        get
        {
            // Compares against the version read at load time, not the one written afterwards.
            // After UpdateRecordVersion rewrites the key, this keeps reporting true for the rest
            // of the session. Example: on a first launch there is no key, so -1 is stored, and -1
            // != 2 gives true.
            return mLoadedRecordVersion != RECORD_VERSION;
        }
    }

    /// <summary>
    /// Copies the stored version into mLoadedRecordVersion without changing PlayerPrefs;
    /// UpdateRecordVersion acts on what this reads.
    /// </summary>
    private void LoadRecrodVersion()
    {
        if (PlayerPrefs.HasKey(mRecordVersionKey))
        {
            mLoadedRecordVersion = PlayerPrefs.GetInt(mRecordVersionKey);
        }
        else
        {
            // -1 differs from RECORD_VERSION, so a save without the key counts as a changed
            // version and gets the current version written.
            mLoadedRecordVersion = -1; // no record
        }
    }

    /// <summary>
    /// Does nothing when the versions already match. Otherwise it writes RECORD_VERSION and flushes
    /// at once, so the new number is on disk even if no later save happens.
    /// </summary>
    private void UpdateRecordVersion()
    {
        if (!RecordVersionIsChanged)
        {
            return;
        }
        PlayerPrefs.SetInt(mRecordVersionKey, RECORD_VERSION);
        SaveRecord();
    }
    #endregion

    #region DRESS
    /// <summary>
    /// Builds the dress-up button groups, the model pack settings, the light-effect category rules
    /// and the bride's idle animations. It hands each set to TallenorDressAssetManager and stores
    /// nothing in fields, so the manager holds all of these results.
    /// </summary>
    private void InitDressConfigurationInfos()
    {
        TallenorDressAssetManager tmpManager = TallenorDressAssetManager.SharedManager;
        // Each entry ties one button's sprite set to one or more category names. When several
        // names sit under one button, as Veil and Glove do, they share that button.
        List<TallenorDressCategoryData> tmpCategoryDatas = new List<TallenorDressCategoryData>();
        // hair
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_faxing",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Hair" }));
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_tousha",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Veil", "Glove" }));
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_hunsha",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Dress" }));
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_xiezi",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Shoe" }));
        // jewelry
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_xianglian",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Earring", "Headwear", "Necklace" }));
        // eyes
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_tongkong",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Eye" }));
        // Eye and Lash each get their own button. The next group, Face, Body and Other, passes
        // empty sprite names for all three button images, unlike every other group here.
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_jiemao",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select"),
                                        categories: new string[]{ "Lash" }));
        // basic 
        tmpCategoryDatas.Add(new TallenorDressCategoryStyleData(
                                        button: new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: string.Empty,
                                                                    pFrameNormalSprite: string.Empty,
                                                                    pFrameSelectedSprite: string.Empty),
                                        categories: new string[]{ "Face", "Body", "Other" }));
        // skin color
        tmpCategoryDatas.Add(new TallenorDressCategorySkinData(
                                                new TallenorUIFrameSpriteButtonData(
                                                                    pSprite: "dressup_btn_fuse",
                                                                    pFrameNormalSprite: "dressup_btn_normal",
                                                                    pFrameSelectedSprite: "dressup_btn_select")));
        // model packs
        Dictionary<string, TallenorDressModelPackConfigurationData> tmpConfigurations = new Dictionary<string, TallenorDressModelPackConfigurationData>();
        // Model pack settings keyed by pack name. Every regular pack is given (false, false).
        tmpConfigurations.Add("basic_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("dress_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("earring_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("glove_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("hair_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("headwear_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("necklace_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("shoe_01", new TallenorDressModelPackConfigurationData(false, false));
        tmpConfigurations.Add("veil_01", new TallenorDressModelPackConfigurationData(false, false));
        // The two gongzhu packs are the only ones given (true, true). They are also the packs
        // granted by the hidden store products: gongzhu_01 through hidden_cinderella and
        // gongzhu_02 through hidden_princess_bell.
        tmpConfigurations.Add("gongzhu_01", new TallenorDressModelPackConfigurationData(true, true));
        tmpConfigurations.Add("gongzhu_02", new TallenorDressModelPackConfigurationData(true, true));

        // do init & set
        tmpManager.InitCategoryDatas(tmpCategoryDatas, tmpConfigurations);

        // categories whose effect can be removed
        // not selected 
        Dictionary<string, bool> tmpEffectCategory2OriginalStates = new Dictionary<string, bool>();
        // The keys are category names. Top, Bottom, Wing, Glasses and Bracelet appear in no button
        // group above, so this table is not limited to categories that have a button.
        tmpEffectCategory2OriginalStates.Add("Headwear", false);
        tmpEffectCategory2OriginalStates.Add("Top", false);
        tmpEffectCategory2OriginalStates.Add("Bottom", false);
        tmpEffectCategory2OriginalStates.Add("Dress", false);
        tmpEffectCategory2OriginalStates.Add("Shoe", false);
        // Necklace, Earring and Bracelet are the entries given true; all others are given false.
        tmpEffectCategory2OriginalStates.Add("Necklace", true);
        tmpEffectCategory2OriginalStates.Add("Earring", true);
        tmpEffectCategory2OriginalStates.Add("Wing", false);
        tmpEffectCategory2OriginalStates.Add("Eye", false);
        tmpEffectCategory2OriginalStates.Add("Lash", false);
        tmpEffectCategory2OriginalStates.Add("Glasses", false);
        tmpEffectCategory2OriginalStates.Add("Bracelet", true);
        tmpEffectCategory2OriginalStates.Add("Glove", false);
        // show
        HashSet<string> tmpEffectCategoriesForSuits = new HashSet<string>();
        // Top, Bottom and Dress make up the suit set passed alongside the state table. Each of
        // them also appears in that table with false.
        tmpEffectCategoriesForSuits.Add("Top");
        tmpEffectCategoriesForSuits.Add("Bottom");
        tmpEffectCategoriesForSuits.Add("Dress");
        // add
        tmpManager.InitLightEffectCategoryDatas(tmpEffectCategory2OriginalStates, tmpEffectCategoriesForSuits);

        /** animation */
        // default
        TallenorRoleIdleAnimData tmpAnimDefault = new TallenorRoleIdleAnimData(
                    animationName: "daiji",
                    audioData: null,
                    appends: null);
        // available
        List<TallenorRoleIdleAnimData> tmpAnimatins = new List<TallenorRoleIdleAnimData>();
        // Ten alternative bride idle clips follow the default daiji clip. Each pairs an animation
        // name with optional audio data, and every audio entry here passes false as its second
        // argument.
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_010",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.1", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_011",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.2", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_012",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.3", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_013",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.4", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_014",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.5", false),
                    appends: null));
        // daiji_015, like daiji_01 at the end of the list, passes null audio data.
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_015",
                    audioData: null,
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_016",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.7", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_017",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.8", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_018",
                    audioData: new TallenorRoleIdleAnimAudioData("3.3.9", false),
                    appends: null));
        tmpAnimatins.Add(new TallenorRoleIdleAnimData(
                    animationName: "daiji_01",
                    audioData: null,
                    appends: null));
        // add
        tmpManager.InitRoleAnimationDatas(tmpAnimDefault, tmpAnimatins);
    }
    #endregion

    #region BACKGROUND MUSIC
    /// <summary>
    /// Returns an empty string for a type with no entry or with a null or empty array, and the only
    /// name when there is one. Otherwise it returns a random name: Random.Range with int bounds
    /// excludes the maximum, so three names give an index of 0, 1 or 2. The dictionary is null
    /// until Init has run.
    /// </summary>
    public string BgMusicResourceName(GameBgMusicType pMusicType)
    {
        if (!mBgMusicResNames.ContainsKey(pMusicType))
        {
            return string.Empty;
        }
        string[] tmpResNames = mBgMusicResNames[pMusicType];
        if (tmpResNames == null || tmpResNames.Length <= 0)
        {
            return string.Empty;
        }
        if (tmpResNames.Length == 1)
        {
            return tmpResNames[0];
        }
        else
        {
            int tmpIndex = UnityEngine.Random.Range(0, tmpResNames.Length);
            return tmpResNames[tmpIndex];
        }
    }
    /// <summary>
    /// Each type currently holds a one-element array, so BgMusicResourceName returns that name
    /// without any randomness. Adding names to an array switches that type to a random pick.
    /// </summary>
    private void InitBgMusicInfos()
    {
        mBgMusicResNames = new Dictionary<GameBgMusicType, string[]>();
        // default
        mBgMusicResNames.Add(GameBgMusicType.Default, new string[]{"5.1"});
        // wedding flow
        mBgMusicResNames.Add(GameBgMusicType.WeddingFlow, new string[]{"5.2"});
    }
    #endregion

    #region SCENE BRIDE
    #region FLOW
    /// <summary>
    /// A fixed resource name returned as a literal and not kept in any table.
    /// </summary>
    public string WeddingFlowWalkAudioResourceName
    {
        get
        {
            return "3.2";
        }
    }

    /// <summary>
    /// A fixed resource name returned as a literal, in the same way as the walk audio name.
    /// </summary>
    public string WeddingFlowHandclapAudioResourceName
    {
        get
        {
            return "3.4";
        }
    }

    /// <summary>
    /// Each clip type maps to a list of alternative sequences, and each sequence is an array of
    /// flow clips. A flow clip pairs role clips with camera follow paths. Every type below gets a
    /// list holding one sequence. Every flow clip has one role clip and one camera path, and all of
    /// them use linear easing.
    /// </summary>
    private void InitWeddingFlowInfos()
    {
        mWeddingFlowInfos = new Dictionary<GameWeddingFlowClipType, List<TallenorSceneRoleAnimFlowClipInfo[]>>();

        // hunliqian
        List<TallenorSceneRoleAnimFlowClipInfo[]> tmpFlowClipsFor_hunliqian = new List<TallenorSceneRoleAnimFlowClipInfo[]>();
        // Seven clips make up the HunLiQian sequence. Role animation names come in six slots, with
        // empty strings for unused ones. Only this first clip fills the sixth slot (with hunli)
        // and has a non-zero nextClipDelayTime (3.32); every later clip in this method passes 0.
        tmpFlowClipsFor_hunliqian.Add(new TallenorSceneRoleAnimFlowClipInfo[]
            {
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian", "hunliqian", "hunliqian", string.Empty, string.Empty, "hunli"},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian", iTween.EaseType.linear), 
                            nextClipDelayTime: 3.32f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian0", "hunliqian0", "hunliqian0", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian0", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian0", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian1", "hunliqian1", "hunliqian1", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian1", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian1", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian2", "hunliqian2", "hunliqian2", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian2", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian2", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian3", "hunliqian3", "hunliqian3", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian3", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian3", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian4", "hunliqian4", "hunliqian4", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian4", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian4", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunliqian5", "hunliqian5", "hunliqian5", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunliqian5", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunliqian5", iTween.EaseType.linear)})
            });
        // Across these tables, the role and camera path names are the animation name placed after
        // camera_focus_ and camera_motion_. The one exception is the hunlihou3_0 clip, which
        // reuses the hunlihou3 paths.
        mWeddingFlowInfos.Add(GameWeddingFlowClipType.HunLiQian, tmpFlowClipsFor_hunliqian);

        // zoulu
        List<TallenorSceneRoleAnimFlowClipInfo[]> tmpFlowClipsFor_zoulu = new List<TallenorSceneRoleAnimFlowClipInfo[]>();
        // Four clips make up the ZouLu sequence. Each fills the first three slots and has zero
        // delay.
        tmpFlowClipsFor_zoulu.Add(new TallenorSceneRoleAnimFlowClipInfo[]
            {
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "shuangrenzoulu", "shuangrenzoulu", "shuangrenzoulu", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_shuangrenzoulu", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_shuangrenzoulu", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "shuangrenzoulu0", "shuangrenzoulu0", "shuangrenzoulu0", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_shuangrenzoulu0", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_shuangrenzoulu0", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "shuangrenzoulu1", "shuangrenzoulu1", "shuangrenzoulu1", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_shuangrenzoulu1", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_shuangrenzoulu1", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "shuangrenzoulu2", "shuangrenzoulu2", "shuangrenzoulu2", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_shuangrenzoulu2", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_shuangrenzoulu2", iTween.EaseType.linear)})
            });
        mWeddingFlowInfos.Add(GameWeddingFlowClipType.ZouLu, tmpFlowClipsFor_zoulu);

        // ceremony
        // huanliqian 
        List<TallenorSceneRoleAnimFlowClipInfo[]> tmpFlowClipsFor_jiezhiqian_hunlihou = new List<TallenorSceneRoleAnimFlowClipInfo[]>();
        // Five clips. The last one fills a fourth slot with hunlihou3_0 and reuses the hunlihou3
        // focus and camera paths.
        tmpFlowClipsFor_jiezhiqian_hunlihou.Add(new TallenorSceneRoleAnimFlowClipInfo[]
            {
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou", "hunlihou", "hunlihou", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou0", "hunlihou0", "hunlihou0", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou0", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou0", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou1", "hunlihou1", "hunlihou1", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou1", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou1", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou2", "hunlihou2", "hunlihou2", string.Empty, string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou2", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou2", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou3_0", "hunlihou3_0", "hunlihou3_0", "hunlihou3_0", string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou3", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou3", iTween.EaseType.linear)})
            });
        // The jiezhiqian and jiezhihou sequences meet at the same camera paths: this sequence ends
        // on the hunlihou3 paths, and the next one starts on them with the hunlihou3 animation.
        mWeddingFlowInfos.Add(GameWeddingFlowClipType.HunLiHou_JieZhiQian, tmpFlowClipsFor_jiezhiqian_hunlihou);
        // jiezhihou
        List<TallenorSceneRoleAnimFlowClipInfo[]> tmpFlowClipsFor_jiezhihou_hunlihou = new List<TallenorSceneRoleAnimFlowClipInfo[]>();
        // Three clips. The filled slots grow from four to five at hunlihou5.
        tmpFlowClipsFor_jiezhihou_hunlihou.Add(new TallenorSceneRoleAnimFlowClipInfo[]
            {
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou3", "hunlihou3", "hunlihou3", "hunlihou3", string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou3", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou3", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou4", "hunlihou4", "hunlihou4", "hunlihou4", string.Empty, string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou4", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou4", iTween.EaseType.linear)}),
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou5", "hunlihou5", "hunlihou5", "hunlihou5", "hunlihou5", string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou5", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou5", iTween.EaseType.linear)})
            });
        mWeddingFlowInfos.Add(GameWeddingFlowClipType.HunLiHou_JieZhiHou, tmpFlowClipsFor_jiezhihou_hunlihou);
        // huishou
        List<TallenorSceneRoleAnimFlowClipInfo[]> tmpFlowClipsFor_huishou_hunlihou = new List<TallenorSceneRoleAnimFlowClipInfo[]>();
        // The Huishou sequence is a single clip that fills five slots.
        tmpFlowClipsFor_huishou_hunlihou.Add(new TallenorSceneRoleAnimFlowClipInfo[]
            {
                new TallenorSceneRoleAnimFlowClipInfo(
                    clipInfos: new TallenorSceneRoleAnimClipInfo[] 
                    {
                        new TallenorSceneRoleAnimClipInfo(
                            roleAnimationNames: new string[] { "hunlihou6", "hunlihou6", "hunlihou6", "hunlihou6", "hunlihou6", string.Empty},
                            roleFollowInfo: new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_focus_hunlihou6", iTween.EaseType.linear), 
                            nextClipDelayTime: 0f)
                    },
                    cameraFollowInfos: new TallenorSceneRoleAnimFlowFollowInfoBase[] {new TallenorSceneRoleAnimFlowFollowInfoByPath("camera_motion_hunlihou6", iTween.EaseType.linear)})
            });
        mWeddingFlowInfos.Add(GameWeddingFlowClipType.HunLiHou_Huishou, tmpFlowClipsFor_huishou_hunlihou);
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller that edits it changes what later
    /// callers get. A clip type with no entry gives null.
    /// </summary>
    public List<TallenorSceneRoleAnimFlowClipInfo[]> AvailableRoleAnimFlowClipInfos(GameWeddingFlowClipType pClipType)
    {
        if (mWeddingFlowInfos.ContainsKey(pClipType))
        {
            return mWeddingFlowInfos[pClipType];
        }
        return null;
    }
    #endregion

    #region CONTENT

    /// <summary>
    /// Builds one pack per content type, each holding a dictionary of entries keyed by name. Role
    /// packs add a model or bone prefix, idle clips, base offsets, a follow type and, in two cases,
    /// an extra vector. GameWeddingRolePackInfo is stored in the GameWeddingContentPackInfo
    /// dictionary, so these packs are read back through the base type.
    /// </summary>
    private void InitWeddingContentInfos()
    {
        mWeddingContentPackInfos = new Dictionary<GameWeddingContentType, GameWeddingContentPackInfo>();

        // scene
        {
            // Scene entries carry a scene id, a button and a flag. outdoor is the entry given
            // true, and it is the scene granted by the Unlock_All and Invitations store products.
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            tmpContentInfoStore.Add("church", new GameWeddingSceneInfo(GameSceneId.Wedding_Church, 
                                                                       new TallenorUISpriteButtonData("scene_01", string.Empty), 
                                                                       false));
            tmpContentInfoStore.Add("outdoor", new GameWeddingSceneInfo(GameSceneId.Wedding_Outdoor, 
                                                                       new TallenorUISpriteButtonData("scene_02", string.Empty), 
                                                                       true));
            mWeddingContentPackInfos.Add(GameWeddingContentType.Scene, new GameWeddingContentPackInfo(tmpContentInfoStore));
        }

        // bridegroom set
        {
            // info set
            // setup entire pack info
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            // The third argument is true for bridegroom_02 to bridegroom_05, which are the entries
            // granted by store products: 02 and 03 through Unlock_All, 04 and 05 through the
            // hidden products. bridegroom_01 uses the two-argument form.
            tmpContentInfoStore.Add("bridegroom_01", new GameWeddingRoleInfo("xinlang01", new TallenorUISwitchSpriteButtonData("bridegroom_01_s", "bridegroom_01_s", "bridegroom_01", "bridegroom_01_s")));
            tmpContentInfoStore.Add("bridegroom_02", new GameWeddingRoleInfo("xinlang02", new TallenorUISwitchSpriteButtonData("bridegroom_02_s", "bridegroom_02_s", "bridegroom_02", "bridegroom_02_s"), true));
            tmpContentInfoStore.Add("bridegroom_03", new GameWeddingRoleInfo("xinlang03", new TallenorUISwitchSpriteButtonData("bridegroom_03_s", "bridegroom_03_s", "bridegroom_03", "bridegroom_03_s"), true));
            // bridegroom_04 and bridegroom_05 pass null button data. They are reached through the
            // hidden store products, not through a button sprite set here.
            tmpContentInfoStore.Add("bridegroom_04", new GameWeddingRoleInfo("xinlang04", null, true));
            tmpContentInfoStore.Add("bridegroom_05", new GameWeddingRoleInfo("xinlang05", null, true));

            // 新郎相关的动画
            // notice: default means scene default
            TallenorRoleIdleAnimData tmpBridegroomIdleDefault = new TallenorRoleIdleAnimData(
                                                                    animationName: "daiji",
                                                                    audioData: null,
                                                                    appends: null);
            // Alternatives to the default groom idle clip. daiji011 passes null audio data.
            List<TallenorRoleIdleAnimData> tmpBridegroomIdleOthers = new List<TallenorRoleIdleAnimData>();
            tmpBridegroomIdleOthers.Add(new TallenorRoleIdleAnimData(
                                                                 animationName: "daiji01",
                                                                 audioData: new TallenorRoleIdleAnimAudioData("2.7", false),
                                                                 appends: null));
            tmpBridegroomIdleOthers.Add(new TallenorRoleIdleAnimData(
                                                                 animationName: "daiji010",
                                                                 audioData: new TallenorRoleIdleAnimAudioData("2.8", false),
                                                                 appends: null));
            tmpBridegroomIdleOthers.Add(new TallenorRoleIdleAnimData(
                                                                 animationName: "daiji011",
                                                                 audioData: null,
                                                                 appends: null));

            // do add
            // base for entitys related with (0, 0, 0)
            Vector3 tmpBaseOffsetPosition = new Vector3(-3.64f, 0.008f, 40.2f);
            // base for entitys related with role prefab
            Vector3 tmpBaseOffsetRotation = new Vector3(0, 135, 0);
            // The last vector, (-1.4, 0, 0), mirrors in x the (1.4, 0, 0) that
            // CharacterPhotoMultiModeIdlePosition returns for the bride. The groom's base rotation
            // of 135 degrees about y is the only non-zero rotation among these packs.
            mWeddingContentPackInfos.Add(GameWeddingContentType.Bridegroom, new GameWeddingRolePackInfo(tmpContentInfoStore,
                                                                                                         "xinlang", // ("xinlang" + "01") ~ ("xinlang" + "05")
                                                                                                         tmpBridegroomIdleDefault, // default idle animation
                                                                                                         tmpBridegroomIdleOthers, // others
                                                                                                         tmpBaseOffsetPosition, // turnback and takehand
                                                                                                         tmpBaseOffsetRotation,
                                                                                                         GameWeddingContentIdleFollowType.None,
                                                                                                         new Vector3(-1.4f, 0f, 0f))); // photo idle without bride 
        }

        // bouquet
        {
            // setup entire pack info
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            // All bouquet entries pass false and no button data, and none of them is named in a
            // store product.
            tmpContentInfoStore.Add("bouquet_01", new GameWeddingRoleInfo("penghua01", null, false));
            tmpContentInfoStore.Add("bouquet_02", new GameWeddingRoleInfo("penghua02", null, false));
            tmpContentInfoStore.Add("bouquet_03", new GameWeddingRoleInfo("penghua03", null, false));
            tmpContentInfoStore.Add("bouquet_04", new GameWeddingRoleInfo("penghua04", null, false));
            tmpContentInfoStore.Add("bouquet_05", new GameWeddingRoleInfo("penghua05", null, false));
            tmpContentInfoStore.Add("bouquet_06", new GameWeddingRoleInfo("penghua06", null, false));

            // 相关的动画
            TallenorRoleIdleAnimData tmpIdle = new TallenorRoleIdleAnimData(
                                                animationName: "zoulu_daiji",
                                                audioData: null,
                                                appends: null);
            // do add
            // base for entitys related with (0, 0, 0)
            Vector3 tmpBaseOffsetPosition = Vector3.zero;
            // base for entitys related with role prefab
            Vector3 tmpBaseOffsetRotation = Vector3.zero;
            // Follows the main character's right hand, while the bride's ring pack below follows
            // the left hand. Its base position and rotation are both zero.
            mWeddingContentPackInfos.Add(GameWeddingContentType.Bouquet, new GameWeddingRolePackInfo(tmpContentInfoStore,
                                                                                                     "bone_penghua", // bridenvbone + "penghua" + "01" ~ "06"
                                                                                                     tmpIdle, // idle animation
                                                                                                     null, 
                                                                                                     tmpBaseOffsetPosition, // take offer & idle 
                                                                                                     tmpBaseOffsetRotation, // no use
                                                                                                     GameWeddingContentIdleFollowType.MainCharacter_HandRight));
        }

        // ring for nv
        {
            // setup entire pack info
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            // ring_01 to ring_03 pass false and ring_04 to ring_22 pass true. The true entries are
            // exactly the rings granted by the store products: the smaller products cover 04-08,
            // 09-14, 15-18 and 19-22, and Unlock_All covers 04-22.
            tmpContentInfoStore.Add("ring_01", new GameWeddingRoleInfo("nvjiezi01", new TallenorUISwitchSpriteButtonData("ring_01_s", "ring_01_s", "ring_01", "ring_01_s"), false));
            tmpContentInfoStore.Add("ring_02", new GameWeddingRoleInfo("nvjiezi02", new TallenorUISwitchSpriteButtonData("ring_02_s", "ring_02_s", "ring_02", "ring_02_s"), false));
            tmpContentInfoStore.Add("ring_03", new GameWeddingRoleInfo("nvjiezi03", new TallenorUISwitchSpriteButtonData("ring_03_s", "ring_03_s", "ring_03", "ring_03_s"), false));
            tmpContentInfoStore.Add("ring_04", new GameWeddingRoleInfo("nvjiezi04", new TallenorUISwitchSpriteButtonData("ring_04_s", "ring_04_s", "ring_04", "ring_04_s"), true));
            tmpContentInfoStore.Add("ring_05", new GameWeddingRoleInfo("nvjiezi05", new TallenorUISwitchSpriteButtonData("ring_05_s", "ring_05_s", "ring_05", "ring_05_s"), true));
            tmpContentInfoStore.Add("ring_06", new GameWeddingRoleInfo("nvjiezi06", new TallenorUISwitchSpriteButtonData("ring_06_s", "ring_06_s", "ring_06", "ring_06_s"), true));
            tmpContentInfoStore.Add("ring_07", new GameWeddingRoleInfo("nvjiezi07", new TallenorUISwitchSpriteButtonData("ring_07_s", "ring_07_s", "ring_07", "ring_07_s"), true));
            tmpContentInfoStore.Add("ring_08", new GameWeddingRoleInfo("nvjiezi08", new TallenorUISwitchSpriteButtonData("ring_08_s", "ring_08_s", "ring_08", "ring_08_s"), true));
            tmpContentInfoStore.Add("ring_09", new GameWeddingRoleInfo("nvjiezi09", new TallenorUISwitchSpriteButtonData("ring_09_s", "ring_09_s", "ring_09", "ring_09_s"), true));
            tmpContentInfoStore.Add("ring_10", new GameWeddingRoleInfo("nvjiezi10", new TallenorUISwitchSpriteButtonData("ring_10_s", "ring_10_s", "ring_10", "ring_10_s"), true));
            tmpContentInfoStore.Add("ring_11", new GameWeddingRoleInfo("nvjiezi11", new TallenorUISwitchSpriteButtonData("ring_11_s", "ring_11_s", "ring_11", "ring_11_s"), true));
            tmpContentInfoStore.Add("ring_12", new GameWeddingRoleInfo("nvjiezi12", new TallenorUISwitchSpriteButtonData("ring_12_s", "ring_12_s", "ring_12", "ring_12_s"), true));
            tmpContentInfoStore.Add("ring_13", new GameWeddingRoleInfo("nvjiezi13", new TallenorUISwitchSpriteButtonData("ring_13_s", "ring_13_s", "ring_13", "ring_13_s"), true));
            tmpContentInfoStore.Add("ring_14", new GameWeddingRoleInfo("nvjiezi14", new TallenorUISwitchSpriteButtonData("ring_14_s", "ring_14_s", "ring_14", "ring_14_s"), true));
            tmpContentInfoStore.Add("ring_15", new GameWeddingRoleInfo("nvjiezi15", new TallenorUISwitchSpriteButtonData("ring_15_s", "ring_15_s", "ring_15", "ring_15_s"), true));
            tmpContentInfoStore.Add("ring_16", new GameWeddingRoleInfo("nvjiezi16", new TallenorUISwitchSpriteButtonData("ring_16_s", "ring_16_s", "ring_16", "ring_16_s"), true));
            tmpContentInfoStore.Add("ring_17", new GameWeddingRoleInfo("nvjiezi17", new TallenorUISwitchSpriteButtonData("ring_17_s", "ring_17_s", "ring_17", "ring_17_s"), true));
            tmpContentInfoStore.Add("ring_18", new GameWeddingRoleInfo("nvjiezi18", new TallenorUISwitchSpriteButtonData("ring_18_s", "ring_18_s", "ring_18", "ring_18_s"), true));
            tmpContentInfoStore.Add("ring_19", new GameWeddingRoleInfo("nvjiezi19", new TallenorUISwitchSpriteButtonData("ring_19_s", "ring_19_s", "ring_19", "ring_19_s"), true));
            tmpContentInfoStore.Add("ring_20", new GameWeddingRoleInfo("nvjiezi20", new TallenorUISwitchSpriteButtonData("ring_20_s", "ring_20_s", "ring_20", "ring_20_s"), true));
            tmpContentInfoStore.Add("ring_21", new GameWeddingRoleInfo("nvjiezi21", new TallenorUISwitchSpriteButtonData("ring_21_s", "ring_21_s", "ring_21", "ring_21_s"), true));
            tmpContentInfoStore.Add("ring_22", new GameWeddingRoleInfo("nvjiezi22", new TallenorUISwitchSpriteButtonData("ring_22_s", "ring_22_s", "ring_22", "ring_22_s"), true));
            
            // 相关的动画
            TallenorRoleIdleAnimData tmpIdle = new TallenorRoleIdleAnimData(
                                                animationName: "zoulu_daiji",
                                                audioData: null,
                                                appends: null);
            // do add
            // base for entitys related with (0, 0, 0)
            Vector3 tmpBaseOffsetPosition = Vector3.zero;
            // base for entitys related with role prefab
            Vector3 tmpBaseOffsetRotation = Vector3.zero;
            // Uses the same zoulu_daiji idle name as the bouquet pack, and passes no alternative
            // clips.
            mWeddingContentPackInfos.Add(GameWeddingContentType.Ring, new GameWeddingRolePackInfo(tmpContentInfoStore,
                                                                                                     "bone_ring_nv", // bridenvbone + "nvjiezi" + "01" ~ "22"
                                                                                                     tmpIdle, // idle animation
                                                                                                     null, 
                                                                                                     tmpBaseOffsetPosition,  // take offer & idle 
                                                                                                     tmpBaseOffsetRotation, // no use
                                                                                                     GameWeddingContentIdleFollowType.MainCharacter_HandLeft));
        }

        // ring for nan
        {
            // setup entire pack info
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            // A single entry with an empty model name and no button, built with the two-argument
            // constructor.
            tmpContentInfoStore.Add("bridegroom_ring", new GameWeddingRoleInfo(string.Empty, null));

            // 新郎相关的动画
            TallenorRoleIdleAnimData tmpIdle = new TallenorRoleIdleAnimData(
                                                animationName: "daiji",
                                                audioData: null,
                                                appends: null);
            // do add
            // base for entitys related with (0, 0, 0)
            Vector3 tmpBaseOffsetPosition = Vector3.zero;
            // base for entitys related with role prefab
            Vector3 tmpBaseOffsetRotation = Vector3.zero;
            // The Bridegroom follow type ties this ring pack to the groom, whereas the bride's
            // ring and bouquet follow hands of the main character.
            mWeddingContentPackInfos.Add(GameWeddingContentType.BridegroomRing, new GameWeddingRolePackInfo(tmpContentInfoStore,
                                                                                                     "bone_ring_nan", // bridegroomrole + "bone_ring_nan"
                                                                                                     tmpIdle, // idle animation
                                                                                                     null, 
                                                                                                     tmpBaseOffsetPosition,  // take offer & idle 
                                                                                                     tmpBaseOffsetRotation, // no use
                                                                                                     GameWeddingContentIdleFollowType.Bridegroom));
        }

        // pastor
        {
            // setup entire pack info
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            // Like the groom's ring and the heart, this pack holds a single entry. It passes (0,
            // 0, -45) directly as the base position instead of a local variable.
            tmpContentInfoStore.Add("pastor", new GameWeddingRoleInfo(string.Empty, null));

            // 相关的动画
            TallenorRoleIdleAnimData tmpIdle = new TallenorRoleIdleAnimData(
                                                animationName: "daiji",
                                                audioData: null,
                                                appends: null);
            // do add
            // base for entitys related with role prefab
            Vector3 tmpBaseOffsetRotation = Vector3.zero;
            mWeddingContentPackInfos.Add(GameWeddingContentType.Pastor, new GameWeddingRolePackInfo(tmpContentInfoStore,
                                                                                                    "shenfu01", // shenfubone + "shenfu01"
                                                                                                    tmpIdle, // idle animation
                                                                                                    null, 
                                                                                                    new Vector3(0, 0, -45f),
                                                                                                    tmpBaseOffsetRotation,
                                                                                                    GameWeddingContentIdleFollowType.None));
        }

        // heart
        {
            // setup entire pack info
            Dictionary<string, GameWeddingContentInfoBase> tmpContentInfoStore = new Dictionary<string, GameWeddingContentInfoBase>();
            // A single entry named xin, with an empty model name and no button.
            tmpContentInfoStore.Add("xin", new GameWeddingRoleInfo(string.Empty, null));

            // do add
            // base for entitys related with (0, 0, 0)
            Vector3 tmpBaseOffsetPosition = Vector3.zero;
            // base for entitys related with role prefab
            Vector3 tmpBaseOffsetRotation = Vector3.zero;
            // Passes null for both idle arguments. It supplies the extra trailing vector (0.8, 0,
            // 0), as only the groom pack also does.
            mWeddingContentPackInfos.Add(GameWeddingContentType.Heart, new GameWeddingRolePackInfo(tmpContentInfoStore,
                                                                                                    "bone_xin", // "bone_xin"
                                                                                                    null, // idle animation
                                                                                                    null, 
                                                                                                    tmpBaseOffsetPosition,
                                                                                                    tmpBaseOffsetRotation,
                                                                                                    GameWeddingContentIdleFollowType.None, 
                                                                                                    new Vector3(0.8f, 0f, 0f)));
        }
    }

    /// <summary>
    /// Returns null for a type Init did not register, instead of throwing. The lookup methods below
    /// treat that null as "no such pack".
    /// </summary>
    public GameWeddingContentPackInfo WeddingContentPackInfo(GameWeddingContentType pType)
    {
        if (!mWeddingContentPackInfos.ContainsKey(pType))
        {
            return null;
        }
        return mWeddingContentPackInfos[pType];
    }

    public Dictionary<string, GameWeddingContentInfoBase> WeddingContentInfos(GameWeddingContentType pType)
    {
        // Looks up through SharedData rather than this instance, so a GameData created separately
        // still reads the shared instance's tables.
        GameWeddingContentPackInfo tmpPackInfo = SharedData.WeddingContentPackInfo(pType);
        if (tmpPackInfo == null)
        {
            return null;
        }
        return tmpPackInfo.ContentInfos;
    }

    public GameWeddingContentInfoBase WeddingContentInfo(GameWeddingContentType pType, string pName)
    {
        Dictionary<string, GameWeddingContentInfoBase> tmpContentInfosStore = WeddingContentInfos(pType);
        // A missing pack, an empty pack and an unknown name each return null.
        if (tmpContentInfosStore == null || tmpContentInfosStore.Count <= 0)
        {
            return null;
        }
        if (!tmpContentInfosStore.ContainsKey(pName))
        {
            return null;
        }
        return tmpContentInfosStore[pName];
    }

    /// <summary>
    /// Returns the first entry whose IsSelected is set, in the dictionary's enumeration order.
    /// WeddingSelectContentInfo leaves exactly one entry selected per pack, so the order matters
    /// only if IsSelected is changed from somewhere else.
    /// </summary>
    public GameWeddingContentInfoBase WeddingSelectedContentInfo(GameWeddingContentType pType, bool pRandomIfNotSelected = true)
    {
        Dictionary<string, GameWeddingContentInfoBase> tmpContentInfosStore = WeddingContentInfos(pType);
        if (tmpContentInfosStore == null || tmpContentInfosStore.Count <= 0)
        {
            return null;
        }

        foreach (GameWeddingContentInfoBase tmpContentInfo in tmpContentInfosStore.Values)
        {
            if (tmpContentInfo.IsSelected)
            {
                return tmpContentInfo;
            }
        }

        // With no selection and the default pRandomIfNotSelected, a random unlocked entry is
        // returned but not marked selected. Repeated calls can therefore return different entries
        // until something is selected.
        if (pRandomIfNotSelected)
        {
            return WeddingRandomSelectedContentInfo(pType);
        }
        else
        {
            return null;
        }
    }

    public GameWeddingContentInfoBase WeddingRandomSelectedContentInfo(GameWeddingContentType pType)
    {
        Dictionary<string, GameWeddingContentInfoBase> tmpContentInfosStore = WeddingContentInfos(pType);
        if (tmpContentInfosStore == null || tmpContentInfosStore.Count <= 0)
        {
            return null;
        }
        // Collects the names of unlocked entries. The pick needs at least one: Random.Range(0, 0)
        // returns 0, and indexing an empty list throws.
        List<string> tmpAvailableContentNames = new List<string>(tmpContentInfosStore.Count);
        foreach (var tmpKeyValuePair in tmpContentInfosStore)
        {
            if (!tmpKeyValuePair.Value.IsLocked)
            {
                tmpAvailableContentNames.Add(tmpKeyValuePair.Key);
            }
        }
        // random select
        string tmpName = tmpAvailableContentNames[UnityEngine.Random.Range(0, tmpAvailableContentNames.Count)];
        Debug.Log("random wedding content [" + pType + "] " + tmpName);
        return tmpContentInfosStore[tmpName];
    }

    /// <summary>
    /// Returns false and leaves the selections unchanged for a missing or empty pack, an unknown
    /// name or a locked entry. An entry that is already selected returns true without touching the
    /// others.
    /// </summary>
    public bool WeddingSelectContentInfo(GameWeddingContentType pType, string pName)
    {
        Dictionary<string, GameWeddingContentInfoBase> tmpContentInfosStore = WeddingContentInfos(pType);
        if (tmpContentInfosStore == null || tmpContentInfosStore.Count <= 0)
        {
            return false;
        }
        if (!tmpContentInfosStore.ContainsKey(pName))
        {
            return false;
        }
        // check locked
        if (tmpContentInfosStore[pName].IsLocked)
        {
            return false;
        }
        // check selected
        if (tmpContentInfosStore[pName].IsSelected)
        {
            return true;
        }
        // update
        foreach (var tmpKeyValye in tmpContentInfosStore)
        {
            // Sets the named entry and clears every other entry in one pass, so after a successful
            // call exactly that entry is selected. Example: with church selected, selecting
            // outdoor sets outdoor true and church false.
            tmpKeyValye.Value.IsSelected = (tmpKeyValye.Key == pName);
        }
        return true;
    }
    #endregion
    #endregion

    #region INVITATION
    /// <summary>
    /// Stores the count under a key made from the hash of the key name, written as text. It then
    /// stores a second integer: the hash of EncryptionPrefix followed by the count as text.
    /// Example: for 5 remaining times, the check value is the hash of the prefix plus "5". Nothing
    /// is flushed here.
    /// </summary>
    private void InvitationSaveRemainingTimes()
    {
        string tmpKeyForTimes = mInvitationRemainngTimesKey.GetHashCode().ToString();
        PlayerPrefs.SetInt(tmpKeyForTimes, mInvitationRemainingTimes);
        // The verification key is derived the same way from the key name with _verification
        // appended, so the count and its check value are stored under two separate keys.
        string tmpKeyForVerification = (mInvitationRemainngTimesKey + "_verification").GetHashCode().ToString();
        int tmpVerification = (EncryptionPrefix + mInvitationRemainingTimes.ToString()).GetHashCode();
        PlayerPrefs.SetInt(tmpKeyForVerification, tmpVerification);
    }

    private void InvitationLoadRemainingTimes()
    {
        string tmpKeyForTimes = mInvitationRemainngTimesKey.GetHashCode().ToString();
        // With no stored count, mInvitationRemainingTimes keeps its current value, which is 0 on a
        // fresh start.
        if (!PlayerPrefs.HasKey(tmpKeyForTimes))
        {
            return;
        }
        int tmpLoadTimes = PlayerPrefs.GetInt(tmpKeyForTimes);
        string tmpKeyForVerification = (mInvitationRemainngTimesKey + "_verification").GetHashCode().ToString();
        // Rebuilds the check value from the loaded count. On a mismatch, including a missing
        // verification key that PlayerPrefs reads as 0, the in-memory count is kept.
        int tmpVerification = (EncryptionPrefix + tmpLoadTimes.ToString()).GetHashCode();
        if (tmpVerification != PlayerPrefs.GetInt(tmpKeyForVerification))
        {
            // no update 
            return;
        }
        mInvitationRemainingTimes = tmpLoadTimes;
    }

    /// <summary>
    /// 剩余仪式是否被解锁了，无限个好了
    /// </summary>
    public bool InvitationTimesLimitationIsReleased
    {
        // int.MaxValue is the marker for unlimited times. Any other value, however large, is an
        // ordinary count.
        get
        {
            return mInvitationRemainingTimes == int.MaxValue;
        }
    }

    /// <summary>
    /// Does nothing once the limit is released. Otherwise it sets the count to int.MaxValue and
    /// saves it with its check value. A later load reads int.MaxValue back, so the unlimited state
    /// persists.
    /// </summary>
    public void InvitationReleaseRemainingTimesLimitation()
    {
        if (InvitationTimesLimitationIsReleased)
        {
            return;
        }
        mInvitationRemainingTimes = int.MaxValue;
        InvitationSaveRemainingTimes();
    }

    public bool InvitationHasRemainingTimes
    {
        get
        {
            if (InvitationTimesLimitationIsReleased)
            {
                return true;
            }
            // Zero and negative counts both report that no times remain.
            return mInvitationRemainingTimes > 0;
        }
    }

    /// <summary>
    /// 还剩多少次猜测次数
    /// </summary>
    public int InvitationRemainingTimes
    {
        // Returns int.MaxValue while unlimited, so code that shows this number needs to check
        // InvitationTimesLimitationIsReleased first.
        get
        {
            return mInvitationRemainingTimes;
        }
    }

    /// <summary>
    /// Ignored once unlimited, so adding can never move the count away from int.MaxValue. Otherwise
    /// pTimes is added as given, negative values included, and the new total is saved with its
    /// check value.
    /// </summary>
    public void InvitationAddRemainingTimes(int pTimes)
    {
        if (InvitationTimesLimitationIsReleased)
        {
            return;
        }
        mInvitationRemainingTimes += pTimes;
        InvitationSaveRemainingTimes();
    }
    #endregion

    #region DAILY PRESENT
    /// <summary>
    /// Records today's date as a short date string and skips the write when the stored string
    /// already equals it. The verification entry is the hash of EncryptionPrefix plus that string,
    /// stored as text rather than as an integer.
    /// </summary>
    public void DailyPresentSaveDate()
    {
        string tmpKeyForLastDay = mDailyPresentLastDayKey.GetHashCode().ToString();
        string tmpLastDayString = PlayerPrefs.GetString(tmpKeyForLastDay);
        // ToShortDateString follows the current culture, and DailyPresentIntervalDays parses the
        // string back with DateTime.TryParse under the current culture. Both sides therefore need
        // the same culture settings to agree.
        string tmpDayString = System.DateTime.Today.ToShortDateString();
        if (tmpLastDayString == tmpDayString)
        {
            return;
        }

        // Date and check value are written together, so the pair stays consistent for the next
        // DailyPresentIntervalDays. Neither is flushed until SaveRecord.
        PlayerPrefs.SetString(tmpKeyForLastDay, tmpDayString);
        string tmpKeyForVerification = (mDailyPresentLastDayKey + "_verification").GetHashCode().ToString();
        string tmpVerification = (EncryptionPrefix + tmpDayString).GetHashCode().ToString();
        PlayerPrefs.SetString(tmpKeyForVerification, tmpVerification);
    }

    /// <summary>
    /// 距离上一次领取间距了多少天
    /// </summary>
    /// <returns>如果间隔时间为正常，则返回相差天数，如果为非法领取，返回0，如果查询用户没有领取记录，返回1</returns>
    public int DailyPresentIntervalDays
    {
        get
        {
            string tmpKeyForLastDay = mDailyPresentLastDayKey.GetHashCode().ToString();
            string tmpLastDayString = PlayerPrefs.GetString(tmpKeyForLastDay);
            // PlayerPrefs returns an empty string for a missing key, so a user with no stored date
            // counts as one day since the last claim.
            if (string.IsNullOrEmpty(tmpLastDayString))
            {
                return 1;
            }
            System.DateTime tmpLastDay;
            // An unparsable date gives 0, the same result as a failed check.
            if (!System.DateTime.TryParse(tmpLastDayString, out tmpLastDay))
            {
                // fail
                return 0;
            }
            // The check value is rebuilt from the stored string, not from the parsed date, so it
            // matches only the exact text that was saved.
            string tmpKeyForVerification = (mDailyPresentLastDayKey + "_verification").GetHashCode().ToString();
            string tmpVerification = (EncryptionPrefix + tmpLastDayString).GetHashCode().ToString();
            if (tmpVerification != PlayerPrefs.GetString(tmpKeyForVerification))
            {
                return 0;
            }
            // Whole days between the stored date and today. Example: saved yesterday gives 1 and
            // saved today gives 0. A stored date later than today gives a negative number.
            return (System.DateTime.Today - tmpLastDay).Days;
        }
    }
    #endregion

    /// <summary>
    /// Reports the in-memory flag. It starts false and changes only through RemoveAds or
    /// LoadRemoveAdsState.
    /// </summary>
    public bool AdsIsRemoved
    {
        get
        {
            return mAdsIsRemoved;
        }
    }

    /// <summary>
    /// A second call does nothing. The first call sets the flag and stages the value 1 with its
    /// check value, without flushing to disk.
    /// </summary>
    public void RemoveAds()
    {
        if (mAdsIsRemoved)
        {
            return;
        }
        mAdsIsRemoved = true;
        SaveRemoveAdsState(true);
    }
    /// <summary>
    /// Uses the same key-and-check scheme as the invitation count, with the flag stored as 1 or 0
    /// and the check value being the hash of the prefix plus that digit.
    /// </summary>
    private void SaveRemoveAdsState(bool pRemoveAds)
    {
        string tmpKeyForState = mRemoveAdsStateKey.GetHashCode().ToString();
        int intRemoveAds = pRemoveAds ? 1 : 0;
        PlayerPrefs.SetInt(tmpKeyForState, intRemoveAds);
        string tmpKeyForVerification = (mRemoveAdsStateKey + "_verification").GetHashCode().ToString();
        int tmpVerification = (EncryptionPrefix + intRemoveAds.ToString()).GetHashCode();
        PlayerPrefs.SetInt(tmpKeyForVerification, tmpVerification);
    }

    /// <summary>
    /// Starts from false and switches to true only when the key exists, the check value matches and
    /// the stored value is 1. Any other outcome leaves ads not removed.
    /// </summary>
    private void LoadRemoveAdsState()
    {
        mAdsIsRemoved = false;
        string tmpKeyForState = mRemoveAdsStateKey.GetHashCode().ToString();
        if (!PlayerPrefs.HasKey(tmpKeyForState))
        {
            return;
        }

        int intState = PlayerPrefs.GetInt(tmpKeyForState);
        string tmpKeyForVerification = (mRemoveAdsStateKey + "_verification").GetHashCode().ToString();
        int tmpVerification = (EncryptionPrefix + intState.ToString()).GetHashCode();
        if (tmpVerification != PlayerPrefs.GetInt(tmpKeyForVerification))
        {
            return;
        }
        mAdsIsRemoved = intState == 1;
    }

    #region STORE PRODUCT
    /// <summary>
    /// Builds the list of shown products and the table of hidden products. Shown products get their
    /// bundle ids from GamePluginManager by GameStoreProductId, while hidden products use fixed
    /// ids. Every product receives EncryptionPrefix. A product's contents are a mix of dress model
    /// packs, wedding content names and an invitation-limit release.
    /// </summary>
    private void InitStoreProductInfos()
    {
        GamePluginManager tmpPluginManager = GamePluginManager.ShareManager;
        TallenorStoreProductItemData tmpProductData = null;
        // 可以显示出来的
        if (mStoreProductDatas == null)
        {
            // An existing list is cleared and reused, so callers already holding it through
            // StoreProductDatas see the rebuilt products.
            mStoreProductDatas = new List<TallenorStoreProductItemData>();
        }
        else
        {
            mStoreProductDatas.Clear();
        }
        // Unlock_All covers every item of the four smaller shown products (dress, jewelry, hair,
        // veil, glove and shoe packs, the outdoor scene, the invitation release and rings 04 to
        // 22) and adds bridegroom_02 and bridegroom_03.
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix, 
                                                      tmpPluginManager.StoreProductBundleIdentifier(GameStoreProductId.Unlock_All), 
                                                      "txt_store_product_title_01", 
                                                      new TallenorUISpriteButtonData("store_buy_01"), 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        // 解锁所有物品
                                                        new GameStoreProductItemContentDressModelPackData(new string[]{"dress_02", "earring_02", "necklace_02", "headwear_02", "hair_02", "veil_02", "glove_02", "shoe_02"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Bridegroom, new string[]{"bridegroom_02", "bridegroom_03"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Scene, new string[]{"outdoor"}),
                                                        new GameStoreProductItemContentInvitationLimitationData(),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Ring, 
                                                                                                          new string[] { "ring_04",
                                                                                                                         "ring_05",
                                                                                                                         "ring_06",
                                                                                                                         "ring_07",
                                                                                                                         "ring_08",
                                                                                                                         "ring_09",
                                                                                                                         "ring_10",
                                                                                                                         "ring_11",
                                                                                                                         "ring_12",
                                                                                                                         "ring_13",
                                                                                                                         "ring_14",
                                                                                                                         "ring_15",
                                                                                                                         "ring_16",
                                                                                                                         "ring_17",
                                                                                                                         "ring_18",
                                                                                                                         "ring_19",
                                                                                                                         "ring_20",
                                                                                                                         "ring_21",
                                                                                                                         "ring_22"})
                                                      }
                                                    );
        // Products go into the list in this order: Unlock_All, Dresses, Invitations, Jewelry_Hair,
        // Veils_Gloves_Shoes. PurchaseStoreProduct searches them in the same order.
        mStoreProductDatas.Add(tmpProductData);

        // dress
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix, 
                                                      tmpPluginManager.StoreProductBundleIdentifier(GameStoreProductId.Dresses), 
                                                      "txt_store_product_title_02", 
                                                      new TallenorUISpriteButtonData("store_buy_03"), 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        new GameStoreProductItemContentDressModelPackData(new string[]{"dress_02"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Ring, 
                                                                                                          new string[] { "ring_04",
                                                                                                                         "ring_05",
                                                                                                                         "ring_06",
                                                                                                                         "ring_07",
                                                                                                                         "ring_08"}),
                                                      }
                                                    );
        mStoreProductDatas.Add(tmpProductData);

        // invitation
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix, 
                                                      tmpPluginManager.StoreProductBundleIdentifier(GameStoreProductId.Invitations), 
                                                      "txt_store_product_title_03", 
                                                      new TallenorUISpriteButtonData("store_buy_02"), 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Scene, new string[]{"outdoor"}),
                                                        new GameStoreProductItemContentInvitationLimitationData(),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Ring, 
                                                                                                          new string[] { "ring_19",
                                                                                                                         "ring_20",
                                                                                                                         "ring_21",
                                                                                                                         "ring_22"})
                                                      }
                                                    );
        mStoreProductDatas.Add(tmpProductData);

        // jewelry & hair
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix, 
                                                      tmpPluginManager.StoreProductBundleIdentifier(GameStoreProductId.Jewelry_Hair), 
                                                      "txt_store_product_title_04", 
                                                      new TallenorUISpriteButtonData("store_buy_04"), 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        new GameStoreProductItemContentDressModelPackData(new string[]{"earring_02", "necklace_02", "headwear_02", "hair_02"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Ring,
                                                                                                          new string[] { "ring_09",
                                                                                                                         "ring_10",
                                                                                                                         "ring_11",
                                                                                                                         "ring_12",
                                                                                                                         "ring_13",
                                                                                                                         "ring_14"})
                                                      }
                                                    );
        mStoreProductDatas.Add(tmpProductData);

        // veil_glove_shoe
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix, 
                                                      tmpPluginManager.StoreProductBundleIdentifier(GameStoreProductId.Veils_Gloves_Shoes), 
                                                      "txt_store_product_title_05", 
                                                      new TallenorUISpriteButtonData("store_buy_05"), 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        new GameStoreProductItemContentDressModelPackData(new string[]{"veil_02", "glove_02", "shoe_02"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Ring,
                                                                                                          new string[] { "ring_15",
                                                                                                                         "ring_16",
                                                                                                                         "ring_17",
                                                                                                                         "ring_18"})
                                                      }
                                                    );
        // The ring ranges of the four smaller products do not overlap, and together they make up
        // 04 to 22, the same set Unlock_All grants.
        mStoreProductDatas.Add(tmpProductData);

        // 不能显示出来的
        if (mHiddenProductDatas == null)
        {
            // Reused and cleared in the same way as the shown list, so an existing reference to
            // the table stays valid.
            mHiddenProductDatas = new Dictionary<GameStoreProductId, TallenorStoreProductItemData>();
        }
        else
        {
            mHiddenProductDatas.Clear();
        }

        // Hidden products pass an empty title and no button data. Each one pairs one gongzhu model
        // pack with one bridegroom entry.
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix, 
                                                      "hidden_cinderella", 
                                                      string.Empty,
                                                      null, 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        new GameStoreProductItemContentDressModelPackData(new string[]{"gongzhu_01"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Bridegroom, new string[]{"bridegroom_04"}),
                                                      }
                                                    );
        // Keyed by GameStoreProductId so that HiddenStoreData can find them. PurchaseStoreProduct
        // does not search this table.
        mHiddenProductDatas.Add(GameStoreProductId.Hidden_Cinderella, tmpProductData);
        tmpProductData = new TallenorStoreProductItemData(EncryptionPrefix,
                                                      "hidden_princess_bell", 
                                                      string.Empty,
                                                      null, 
                                                      string.Empty,
                                                      new TallenorStoreProductItemContentBaseData[]
                                                      {
                                                        new GameStoreProductItemContentDressModelPackData(new string[]{"gongzhu_02"}),
                                                        new GameStoreProductItemContentWeddingContentData(GameWeddingContentType.Bridegroom, new string[]{"bridegroom_05"}),
                                                      }
                                                    );
        mHiddenProductDatas.Add(GameStoreProductId.Hidden_PrincessBell, tmpProductData);
    }

    /// <summary>
    /// Returns the live list, so callers see any later clear and refill done by
    /// InitStoreProductInfos.
    /// </summary>
    public List<TallenorStoreProductItemData> StoreProductDatas
    {
        get
        {
            return mStoreProductDatas;
        }
    }

    /// <summary>
    /// Returns null for an id with no hidden product, including the ids of shown products.
    /// </summary>
    public TallenorStoreProductItemData HiddenStoreData(GameStoreProductId pProductId)
    {
        if (!mHiddenProductDatas.ContainsKey(pProductId))
        {
            return null;
        }
        return mHiddenProductDatas[pProductId];
    }

    /// <summary>
    /// Searches only the shown products, compares bundle ids exactly and stops at the first match.
    /// An id not in the shown list does nothing. After Purchase, the record is flushed so the
    /// result is written to disk straight away.
    /// </summary>
    public void PurchaseStoreProduct(string pProductBundleId)
    {
        foreach (TallenorStoreProductItemData tmpProduct in mStoreProductDatas)
        {
            if (tmpProduct.BundleId == pProductBundleId)
            {
                Debug.Log("Found item: " + pProductBundleId + " and start purchasing.");
                tmpProduct.Purchase();
                // save result
                SaveRecord();
                break;
            }
        }
    }
    #endregion

    #region MAIN CHARACTER 
    public TallenorRoleIdleAnimData CharacterFreeIdleAnimationData
    {
        get
        {
            return mCharacterFreeIdleAnimData;
        }
    }

    public TallenorRoleIdleAnimData CharacterFreeWalkAnimationData
    {
        get
        {
            return mCharacterFreeWalkAnimData;
        }
    }

    /// <summary>
    /// A fixed root bone name. The photo idle append for the bride names a finger bone that begins
    /// with the same doll prefix.
    /// </summary>
    public string CharacterRootBoneName
    {
        get
        {
            return "doll";
        }
    }

    /// <summary>
    /// Builds a new vector on each call. Its x of 1.4 mirrors the -1.4 offset given to the groom
    /// pack for the photo idle.
    /// </summary>
    public Vector3 CharacterPhotoMultiModeIdlePosition
    {
        get
        {
            return new Vector3(1.4f, 0f, 0f);  
        }
    }

    /// <summary>
    /// The free walk clip's audio is the only audio data in this class created with true as its
    /// second argument. The free idle clip has no audio.
    /// </summary>
    private void InitMainCharacerInfos()
    {
        mCharacterFreeIdleAnimData = new TallenorRoleIdleAnimData(
                    animationName: "zoulu_daiji",
                    audioData: null, 
                    appends: null);
        mCharacterFreeWalkAnimData = new TallenorRoleIdleAnimData(
                    animationName: "zoulu", 
                    audioData: new TallenorRoleIdleAnimAudioData("3.1", true), 
                    appends: null);
    }
    #endregion

    #region MULTI ROLE IDLE ANIMATION

    /// <summary>
    /// 双人合照动作情况下，镜头是否拍摄单个人物
    /// </summary>
    public bool PhotoIdleIsSingleMode {get;set;}

    /// <summary>
    /// 双人合照动画，基本动画
    /// </summary>
    public TallenorRoleIdleAnimData MultiRoleIdleBasicAnimationData
    {
        get
        {
            return mRoleBasicIdleAnimData;
        }
    }

    /// <summary>
    /// 双人合照动画，可能播放的其他动画
    /// </summary>
    public List<TallenorRoleIdleAnimData> MultiRoleIdleAvailableAnimationDatas
    {
        get
        {
            return mRoleAvailableIdleAnimDatas;
        }
    }

    /// <summary>
    /// Builds the two-person photo idle set: a basic daiji clip and six alternatives. tmpAppends is
    /// reassigned before each clip, either to null or to a new list, so an append list built for
    /// one clip is never passed on to the next.
    /// </summary>
    private void InitMultiRoleIdleInfos()
    {
        // basic
        List<TallenorRoleIdleAnimAppendContentData> tmpAppends = null; 
        // A new dictionary is created for each append instead of adding to the previous one, so
        // each append gets only its own bone entries.
        Dictionary<string, string[]> tmpDict = null;

        tmpAppends = null;
        mRoleBasicIdleAnimData = new TallenorRoleIdleAnimData(
                    animationName: "daiji",
                    audioData: null, 
                    appends: tmpAppends);
        // other
        tmpAppends = null;
        mRoleAvailableIdleAnimDatas = new List<TallenorRoleIdleAnimData>();
        tmpAppends = null;
        mRoleAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(
                    animationName: "shuangrenpaizhao01",
                    audioData: new TallenorRoleIdleAnimAudioData("3.5.1", false), 
                    appends: tmpAppends));
        tmpAppends = null;
        mRoleAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(
                    animationName: "shuangrenpaizhao010",
                    audioData: new TallenorRoleIdleAnimAudioData("3.5.2", false), 
                    appends: tmpAppends));
        // xin
        tmpAppends = new List<TallenorRoleIdleAnimAppendContentData>();
        tmpDict = new Dictionary<string, string[]>();
        // The heart follow append maps its key to the bone_xin bone, the same name the Heart
        // wedding content pack uses as its prefix.
        tmpDict.Add("shuangrenpaizhao_xin", new string[]{"bone_xin"});
        tmpAppends.Add(new TallenorRoleIdleAnimAppendContentData(
                    appendClassName: "particle_system_multi_role_idle_heart_follow", // particle_system
                    params_Dict: tmpDict));
        mRoleAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(
                    animationName: "shuangrenpaizhao011",
                    audioData: new TallenorRoleIdleAnimAudioData("3.5.3", false), 
                    appends: tmpAppends));
        tmpAppends = null;
        mRoleAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(
                    animationName: "shuangrenpaizhao012",
                    audioData: new TallenorRoleIdleAnimAudioData("3.5.4", false), 
                    appends: tmpAppends));
        tmpAppends = null;
        mRoleAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(
                    animationName: "shuangrenpaizhao02",
                    audioData: new TallenorRoleIdleAnimAudioData("3.5.4", false), 
                    appends: tmpAppends));
        // xinguan
        tmpAppends = new List<TallenorRoleIdleAnimAppendContentData>();
        tmpDict = new Dictionary<string, string[]>();
        // This append lists one bone per role: xinniang gets a finger bone under the doll root,
        // and xinlang gets a finger bone under the groom's xinlang root.
        tmpDict.Add("xinniang", new string[]{"doll R Finger11"});
        tmpDict.Add("xinlang", new string[]{"xinlang L Finger11"});
        tmpAppends.Add(new TallenorRoleIdleAnimAppendContentData(
                    appendClassName: "particle_system_multi_role_idle_follow", // particle_system
                    params_Dict: tmpDict));
        mRoleAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(
                    animationName: "shuangrenpaizhao020",
                    audioData: new TallenorRoleIdleAnimAudioData("3.5.5", false), 
                    appends: tmpAppends));

        // 初始还是只进行新郎1个人摄像
        PhotoIdleIsSingleMode = true;
    }
    #endregion

    #region ROLE PET

    /// <summary>
    /// Registers the pet dress category with four items and sets up the pet's effect categories and
    /// animations. The category is appended to TallenorDressAssetManager's DressCategoryDatas,
    /// which Init does after InitDressConfigurationInfos has passed the other categories to the
    /// manager.
    /// </summary>
    private void InitRolePetInfos()
    {
        GameDressCategoryRolePetData tmpData = new GameDressCategoryRolePetData(new TallenorUIFrameSpriteButtonData("dressup_btn_pet"));
        GameDressRolePetItemInfo tmpItemInfo = new GameDressRolePetItemInfo();
                               
        tmpItemInfo.name = "pet_angle_01";
        tmpItemInfo.icon = "pet_angle_01";
        tmpItemInfo.modelName = "tianshi01";
        // Only the first item's returned data is kept, as the basic pet item. The results of the
        // later AddItemData calls are not stored.
        mCategoryBasicRolePetItemData = tmpData.AddItemData(tmpItemInfo);
                               
        // A new info object is made for each item, so each item's name, icon and model stay
        // separate from the object already passed to AddItemData.
        tmpItemInfo = new GameDressRolePetItemInfo();        
        tmpItemInfo.name = "pet_angle_02";
        tmpItemInfo.icon = "pet_angle_02";
        tmpItemInfo.modelName = "tianshi02";
        tmpData.AddItemData(tmpItemInfo);
                               
        tmpItemInfo = new GameDressRolePetItemInfo();        
        tmpItemInfo.name = "pet_angle_03";
        tmpItemInfo.icon = "pet_angle_03";
        tmpItemInfo.modelName = "tianshi03";
        tmpData.AddItemData(tmpItemInfo);
                               
        tmpItemInfo = new GameDressRolePetItemInfo();        
        tmpItemInfo.name = "pet_angle_04";
        tmpItemInfo.icon = "pet_angle_04";
        tmpItemInfo.modelName = "tianshi04";
        tmpData.AddItemData(tmpItemInfo);
        
        // add
        TallenorDressAssetManager.SharedManager.DressCategoryDatas.Add(tmpData);

        // 出现换装光效种类
        mPetShowDressedEffectCategories = new HashSet<string>() { "Dress" }; 
        // 站立动画
        mPetBasicIdleAnimData = new TallenorRoleIdleAnimData(animationName:"zoulu0",
                                                         audioData:null,
                                                         appends:null);
        // One alternative, zoulu, alongside the basic zoulu0 clip.
        mPetAvailableIdleAnimDatas = new List<TallenorRoleIdleAnimData>();
        mPetAvailableIdleAnimDatas.Add(new TallenorRoleIdleAnimData(animationName:"zoulu",
                                                                audioData:null,
                                                                appends:null));
        // 换装动画
        mPetDressedIdleAnimData = new TallenorRoleIdleAnimData(animationName:"huanzhuang",
                                                           audioData:null,
                                                           appends:null);
        // The pet pack counts as unlocked as soon as Init has set it up.
        mPetPackIsUnlocked = true;
    }

    public bool RolePetPackIsUnlocked
    {
        get
        {
            return mPetPackIsUnlocked;
        }
        set
        {
            mPetPackIsUnlocked = true;
        }
    }

    public GameDressCategoryRolePetItemData RolePetBasicCategoryItemData
    {
        get
        {
            return mCategoryBasicRolePetItemData;
        }
    }

    /// <summary>
    /// An exact, case-sensitive match against the set built in InitRolePetInfos, which holds only
    /// Dress. The set is null until Init has run.
    /// </summary>
    public bool RolePetShouldShowDressEffect(string pCategory)
    {
        return mPetShowDressedEffectCategories.Contains(pCategory);
    }

    /// <summary>
    /// Builds a new vector on each call. RolePetMultiModeFollowOffsetPosition differs from it only
    /// in the sign of x.
    /// </summary>
    public Vector3 RolePetFollowOffsetPosition
    {
        get
        {
            return new Vector3(-1.8f, 6.5f, -1.8f);
        }
    }

    public Vector3 RolePetMultiModeFollowOffsetPosition
    {
        get
        {
            return new Vector3(1.8f, 6.5f, -1.8f);
        }
    }

    /// <summary>
    /// 跟随新娘时播放的基础的站立动画 
    /// </summary>
    public TallenorRoleIdleAnimData RolePetBasicIdleAnimData
    {
        get
        {
            return mPetBasicIdleAnimData;
        }
    }

    /// <summary>
    /// 换装时专属的动画 
    /// </summary>
    public TallenorRoleIdleAnimData RolePetDressedlIdleAnimData
    {
        get
        {
            return mPetDressedIdleAnimData;
        }
    }

    /// <summary>
    /// 跟随新娘时随机播放的站立动画 
    /// </summary>
    public List<TallenorRoleIdleAnimData> RolePetAvailableIdleAnimDatas
    {
        get
        {
            return mPetAvailableIdleAnimDatas;
        }
    }

    /// <summary>
    /// The key is the scene id and gesture type joined by an underscore, using their ToString text,
    /// and the value 1 marks the gesture as used. The value is only staged by SetInt until
    /// SaveRecord runs or the application quits.
    /// </summary>
    public void GestureIconUsed(GameSceneId pSceneId, TallenorGestureType pGestureType)
    {
        PlayerPrefs.SetInt(pSceneId + "_" + pGestureType, 1);
    }

    public bool GestureIconIsUsed(GameSceneId pSceneId, TallenorGestureType pGestureType)
    {
        // A missing key reads as 0, so a gesture that was never marked counts as unused.
        return PlayerPrefs.GetInt(pSceneId + "_" + pGestureType) == 0 ? false : true;
    }
    #endregion
}
