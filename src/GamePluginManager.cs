using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using Unibill;
using TallenorCommon.EmbeddedAdvertising;

/// <summary>
/// Name: GamePluginManager
/// Description: Central manager of the platform services of the game. 
/// It holds the links of the game <see cref="AppLink"/>, <see cref="AppHyperlink"/>, 
/// product IDs <see cref="StoreProductBundleIdentifier"/>, 
/// the language of the game <see cref="Language"/> 
/// and platform choices like <see cref="IsParentalGateEnabled"/>. 
/// Public function methods or coroutines are
/// (1) To display specific windows like more games <see cref="WebViewShowMoreGames"/>.
/// (2) To process social networking tasks like emails, and Sina Weibo <see cref="ShareContentBySinaWeibo"/>.
/// (3) To process tasks which occur frequently like showing activity indicator <see cref="StartActivityIndicator"/>,
/// and alert <see cref="AlertViewShow"/>.
/// (4) To handle in-app purchases through Unibill <see cref="StoreKitPurchaseProduct"/>.
/// Main tasks of each group of functions is written in their detailed description.
/// </summary>
public class GamePluginManager : MonoBehaviour
{
	#region Enum Definition
	
	private enum ProcessResult
    {
        None,
        ProcessSucceed,
        ProcessFailed,
        ProcessCancelled
    }
	
	#endregion

	#region Private Fileds Definition

	private GameLanguage mLanguage;
	private string mAppBundleIdentifier;
	private string mAppLinkUrl;
	private string mAppContestLinkUrl;
	private string mAppMoreGamesLinkUrl;
	private string mAppLikeFacebookAppUrl;
	private string mAppLikeFacebookWebUrl;
	
	private string[] mAppStoreProductBundleIdentifiers;
	private string mFlurryApiKey;
	private string mAppsFlyerApiKey;
	private bool mIsAmazonAppStore;
	private bool mIsIAPSupported;
	private int mLastAlbumImageId;

	private static GamePluginManager mSharedManager;
	private static bool mInitialized = false;
	private ProcessResult mProcessResult;
	private string mProcessResultInfo;
	private string mPickedImagePath;
	private bool mAlertViewIsShowing;
	private string mAlertViewClickedButtonTitle;
	private bool mIndicatorIsShowing;
	private Rect mIndicatorMaskArea = new Rect(0, 0, 0, 0);
	private Rect mIndicatorTextArea = new Rect(0, 0, 0, 0);
	private int mIndicatorTextSize = 16;
	private GUIStyle mIndicatorTextGuiStyle;
	
	private string mForeWebCamDeviceName;
	private string mBackWebCamDeviceName;

    #endregion

    #region Public Textures, Sprites, Fonts and Colors
    public Texture2D indicatorMaskTexture;
	public string indicatorText = string.Empty;
	#endregion
	
	#region Other Fields and Properties
	private PurchasableItem mCurrentPurchaseItem;
	private bool mIsRestoreSucceed = false;
	private List<PurchasableItem> mUnibillStoreKitPurchaseItems;
		
	#endregion
	
	#region Standard Functions
	
	void Awake ()
	{	
		if (mSharedManager != null)
		{
			Destroy(gameObject);
        	return;
		}
		
		DontDestroyOnLoad(this);
		Debug.Log("Application.streamingAssetsPath: " + Application.streamingAssetsPath);
	}
	
	void Start ()
	{
		#region Init Vriables & UI
		indicatorMaskTexture = Resources.Load(TallenorGlobalDefs.ResourceName_TextureWhite, typeof(Texture2D)) as Texture2D;

		mIndicatorMaskArea.Set(0, 0, Screen.width, Screen.height);
		mIndicatorTextSize = Screen.height/640;
		if(mIndicatorTextSize < 1)
			mIndicatorTextSize = 1;

		mIndicatorTextSize *= 16;
		mIndicatorTextArea.Set(0, Screen.height/2+mIndicatorTextSize, Screen.width, mIndicatorTextSize*2);
		#endregion

		#region Init Etcetra Settings
		Debug.LogWarning("SystemInfo.operatingSystem is:" + SystemInfo.operatingSystem);	
		//android version >= 4, init Etcetra with richUI
		int androidVersion = 0;
		string androidVersionStr = SystemInfo.operatingSystem.Replace("Android OS ",string.Empty);
		int.TryParse(androidVersionStr.Split('.', ' ')[0],out androidVersion);	
		if(androidVersion >= 4) 
		{
		#if !UNITY_WEBPLAYER && !UNITY_EDITOR
		EtceteraAndroid.initTTS();
		EtceteraAndroid.setAlertDialogTheme( 2 );
		#endif
		}
		#endregion
	}

	
	void OnApplicationPause (bool paused)
	{
	}	
	
	void OnGUI ()
	{
		if(mIndicatorIsShowing)
		{
			if(indicatorMaskTexture != null)
			{
				GUI.color = new Color(0, 0, 0, 0.5f);
				GUI.DrawTexture(mIndicatorMaskArea, indicatorMaskTexture);
				GUI.color = Color.white;
			}
			if(!string.IsNullOrEmpty(indicatorText))
			{
				mIndicatorTextGuiStyle = new GUIStyle(GUI.skin.label);
				mIndicatorTextGuiStyle.alignment = TextAnchor.MiddleCenter;
				mIndicatorTextGuiStyle.fontSize= mIndicatorTextSize;
				GUI.Label(mIndicatorTextArea, indicatorText, mIndicatorTextGuiStyle);
			}
		}
	}

    #endregion
	
	#region Properties

    #region Setable & Getable
    private static string mAppPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

    public static GamePluginManager ShareManager
    {
        get
        {
            if (mSharedManager == null)
            {
                GameObject go = new GameObject("Main Plugin Manager");
                mSharedManager = go.AddComponent<GamePluginManager>();
                mSharedManager.InitAppSettings();
            }
            return mSharedManager;
        }
    }

    public GameLanguage Language
    {
        get
        {
            return mLanguage;
        }
    }

    public bool IsParentalGateEnabled
    {
        get
        {
            return true;
        }
    }

    public bool IsMoreGameEnabled
    {
        get
        {
            return !string.IsNullOrEmpty(mAppMoreGamesLinkUrl);
        }
    }

    public bool IsPromotionEnabled
    {
        get
        {
            return true;
        }
    }

    public bool IsAppStoreUrlLinkForceOutSide
    {
        get
        {
            return mIsAmazonAppStore;
        }
    }

    public bool IsGFWCustomized
    {
        get
        {
            return false;
        }
    }

    public bool IsSocialAvailable
    {
        get
        {
            return true;
        }
    }

    public bool BackKeyIsTouched
    {
        get
        {
            return Input.GetKeyUp(KeyCode.Escape);
        }
    }

    public bool FrontFacingCameraIsReversed
    {
        get
        {
            return !(SystemInfo.deviceModel.Contains("Amazon KF") && !SystemInfo.deviceModel.Contains("KFJW"));
        }
    }

    public bool BackFacingCameraIsReversed
    {
        get
        {
            return SystemInfo.deviceModel.Contains("Amazon KF");
        }
    }

    public bool ShouldCleanAssetsAfterSceneExited
    {
        get
        {
            return true;
        }
    }
    
    public float ScreenshotScaleRatio
    {
        get
        {
            if (TallenorPlatformSpecialSettings.IsHighResolutionDevice)
            {
                return 0.5f;
            }
            if (TallenorPlatformSpecialSettings.IsLowEndDevice && !TallenorPlatformSpecialSettings.IsLowResolutionDevice)
            {
                return 0.5f;
            }
            return 1.0f;
        }
    }

    public string StoreProductBundleIdentifier(GameStoreProductId pProductId)
    {
        int _productIdInt = (int)pProductId;
        if (_productIdInt >= 0 && _productIdInt < mAppStoreProductBundleIdentifiers.Length)
        {
            return mAppStoreProductBundleIdentifiers[_productIdInt];
        }
        return null;
    }

    public string AppLink
    {
        get
        {
            return Localization.Get("txt_app_display_name") + " : " + mAppLinkUrl;
        }
    }

    public string AppHyperlink
    {
        get
        {
            return "<a href=\"" + mAppLinkUrl + "\">(" + Localization.Get("txt_app_display_name") + ")</a>";
        }
    }

    public static string AppPublicKey
    {
        get
        {
            return mAppPublicKey;
        }
    }

    public string ForeWebCamDeviceName
    {
        get
        {
            return mForeWebCamDeviceName;
        }
    }

    public string BackWebCamDeviceName
    {
        get
        {
            return mBackWebCamDeviceName;
        }
    }

    public bool RestrictForCOPPA
    {
        get
        {
            return true;
        }
    }
    #endregion

	#endregion
	
	#region Initialize & Clean

	public void Init()
	{
		if (mInitialized)
		{
			return;
		}
		mInitialized = true;

		InitPluginInstances();
		InitUnibillData();
		InitLanguage();

		TallenorAppShelfIconController.InitAd("http://games.example/unity_more_apps/index.json");
		TallenorAppShelfIconController.SharedController.transform.parent = transform;

		TallenorCommonAndroid.InitApp();
		StoreProductInfoIsUpdated = false;
	}

	public void Clean()
	{
	}
	
	private void InitAppSettings()
	{
		 mIsAmazonAppStore = false;
  		 mIsIAPSupported = false;

		if (mIsAmazonAppStore) 
		{
			mAppBundleIdentifier = "com.zenmenia.cocowedding";
			mAppLinkUrl = "amzn://apps/android?p=" + mAppBundleIdentifier;
		} 
		else 
		{
			mAppBundleIdentifier = "com.zenmenia.cocowedding_googleplay";
			mAppLinkUrl = "https://play.google.com/store/apps/details?id=" + mAppBundleIdentifier;
		}
		mAppContestLinkUrl = "http://games.example/cocowedding/Tallenor'sWedding/Featured.html";
		mAppStoreProductBundleIdentifiers = new string[]
		{
			mAppBundleIdentifier + ".unlockall", 
			mAppBundleIdentifier + ".dresses",
			mAppBundleIdentifier + ".unlimited_invitations",
			mAppBundleIdentifier + ".jewelry_hair",
			mAppBundleIdentifier + ".veils_gloves_shoes",
		};

		if (mIsAmazonAppStore)
		{
			mAppMoreGamesLinkUrl = "amzn://apps/android?s=zenmenia&showAll=1";
			mFlurryApiKey = "YOUR_FLURRY_API_KEY_AMAZON";
		}
		else
		{
			mAppMoreGamesLinkUrl = "https://play.google.com/store/apps/developer?id=Tallenor+Play";
			mFlurryApiKey = "YOUR_FLURRY_API_KEY_GOOGLE_PLAY";
		}

		mLastAlbumImageId = 0;

		mAppsFlyerApiKey = "YOUR_APPSFLYER_DEV_KEY";
		mAppLikeFacebookAppUrl = "fb://profile/000000000000000";
		mAppLikeFacebookWebUrl = "https://www.facebook.com/zenmenia";

		foreach (WebCamDevice camDevice in WebCamTexture.devices)
		{
			if (mForeWebCamDeviceName == null && camDevice.isFrontFacing)
			{
				mForeWebCamDeviceName = camDevice.name;
			}
			else if (mBackWebCamDeviceName == null && !camDevice.isFrontFacing)
			{
				mBackWebCamDeviceName = camDevice.name;
			}
		}
		
	}
	
	private void InitPluginInstances()
	{
	}
	
	private void InitLanguage()
	{
		mLanguage = GameLanguage.English;
		if (Application.platform == RuntimePlatform.Android)
		{
			string _language = TallenorCommonAndroid.GetCurrentLanguage();
			if (_language == "zh_CN")
			{
				mLanguage = GameLanguage.ChineseSimplified;
			}
			else if (_language.StartsWith("ja"))
			{
				mLanguage = GameLanguage.Japanese;
			}
			else if (_language.StartsWith("ko"))
			{
				mLanguage = GameLanguage.Korean;
			}
			else if (_language.StartsWith("zh_TW") || _language.StartsWith("zh_HK"))
			{
				mLanguage = GameLanguage.ChineseTraditional;
			}
			else if (_language.StartsWith("de"))
			{
				mLanguage = GameLanguage.German;
			}
			else if (_language.StartsWith("pt"))
			{
				mLanguage = GameLanguage.Portuguese;
			}
			else if (_language.StartsWith("fr"))
			{
				mLanguage = GameLanguage.French;
			}
			else if (_language.StartsWith("es"))
			{
				mLanguage = GameLanguage.Spanish;
			}
		}
		else
		{
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Chinese:
					{
						mLanguage = GameLanguage.ChineseSimplified;
						break;
					}
				case SystemLanguage.Japanese:
					{
						mLanguage = GameLanguage.Japanese;
						break;
					}
				case SystemLanguage.Korean:
					{
						mLanguage = GameLanguage.Korean;
						break;
					}
			}
		}

		Localization.localizationHasBeenSet = true;
		switch (mLanguage)
		{
			case GameLanguage.ChineseSimplified:
			{
				Localization.language = "language_zh_hans";
				break;
			}
			case GameLanguage.Japanese:
			{
				Localization.language = "language_ja";
				break;
			}
			case GameLanguage.Korean:
			{
				Localization.language = "language_ko";
				break;
			}
			case GameLanguage.ChineseTraditional:
			{
				Localization.language = "language_zh_hant";
				break;
			}
			case GameLanguage.German:
			{
				Localization.language = "language_de";
				break;
			}
			case GameLanguage.Portuguese:
			{
				Localization.language = "language_pt";
				break;
			}
			case GameLanguage.French:
			{
				Localization.language = "language_fr";
				break;
			}
			case GameLanguage.Spanish:
			{
				Localization.language = "language_es";
				break;
			}
			default:
			{
				Localization.language = "language_en";
				break;
			}
		}
	}
	
	#endregion
	
	#region Public Functions

    #region Activity Indicator
	public void StartActivityIndicator(string pIndicatorText)
	{
		mIndicatorIsShowing = true;
		indicatorText = pIndicatorText;
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
	}
	
	public void StopActivityIndicator()
	{
		mIndicatorIsShowing = false;
		indicatorText = string.Empty;
		Handheld.StopActivityIndicator();
	}
    #endregion

    #region Social Networks
	public IEnumerator ShareContentBySinaWeibo(string pImagePath, string pTitle, string pContent)
	{
		StartActivityIndicator(Localization.Get("txt_loading_info_processing"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;

		TallenorCommonAndroid.shareContentSucceeded += ShareContentSucceed;
		TallenorCommonAndroid.shareContentCancelled += ShareContentCancelled;
		TallenorCommonAndroid.shareContentFailed += ShareContentFailed;
		TallenorCommonAndroid.ShareContentBySinaWeibo(pImagePath, pContent);
		
		if (Application.platform == RuntimePlatform.Android)
		{
			//wait for social completed
			while(mProcessResult == ProcessResult.None)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			yield return new WaitForSeconds(1);
			ShareContentSucceed();
		}

		TallenorCommonAndroid.shareContentSucceeded -= ShareContentSucceed;
		TallenorCommonAndroid.shareContentCancelled -= ShareContentCancelled;
		TallenorCommonAndroid.shareContentFailed -= ShareContentFailed;

		StopActivityIndicator();
		switch (mProcessResult)
		{
			case ProcessResult.ProcessSucceed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                								Localization.Get("txt_prompt_info_share_sinaweibo_succeed"), 
	                								Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessFailed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                								Localization.Get("txt_prompt_info_share_sinaweibo_failed") + "\n" + mProcessResultInfo, 
	                								Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessCancelled:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                								Localization.Get("txt_prompt_info_share_sinaweibo_cancelled"), 
	                								Localization.Get("txt_prompt_button_ok")));
				break;
			}
		}
	}

	public IEnumerator ShareContentByFacebook(string pImagePath, string pTitle, string pContent)
	{
		StartActivityIndicator(Localization.Get("txt_loading_info_processing"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;
		
		TallenorCommonAndroid.shareContentSucceeded += ShareContentSucceed;
		TallenorCommonAndroid.shareContentCancelled += ShareContentCancelled;
		TallenorCommonAndroid.shareContentFailed += ShareContentFailed;
		TallenorCommonAndroid.ShareContentByFacebook(pImagePath, pContent);
		
		if (Application.platform == RuntimePlatform.Android)
		{
			//wait for social completed
			while(mProcessResult == ProcessResult.None)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			yield return new WaitForSeconds(1);
			ShareContentSucceed();
		}


		
		TallenorCommonAndroid.shareContentSucceeded -= ShareContentSucceed;
		TallenorCommonAndroid.shareContentCancelled -= ShareContentCancelled;
		TallenorCommonAndroid.shareContentFailed -= ShareContentFailed;

		StopActivityIndicator();
		switch (mProcessResult)
		{
			case ProcessResult.ProcessSucceed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                								Localization.Get("txt_prompt_info_share_facebook_succeed"), 
	                								Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessFailed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                								Localization.Get("txt_prompt_info_share_facebook_failed") + "\n" + mProcessResultInfo, 
	                								Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessCancelled:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                								Localization.Get("txt_prompt_info_share_facebook_cancelled"), 
	                								Localization.Get("txt_prompt_button_ok")));
				break;
			}
		}
	}
	
	public IEnumerator ShareContentByMail(string pImagePath, string pTitle, string pContent, bool pIsHTML, string pToAddress = null)
    {
		StartActivityIndicator(Localization.Get("txt_loading_info_processing"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;

		EtceteraAndroid.showEmailComposer(pToAddress, pTitle, pContent, pIsHTML, pImagePath);

		StopActivityIndicator();
		switch (mProcessResult)
		{
			case ProcessResult.ProcessSucceed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_share_mail_succeed"), 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessFailed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_share_mail_failed") + "\n" + mProcessResultInfo, 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessCancelled:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_share_mail_cancelled"), 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
		}
    }
	
	private void ShareContentSucceed()
	{
		Debug.Log("GamePluginManager->ShareContentSucceed.");
		mProcessResult = ProcessResult.ProcessSucceed;
	}
	
	private void ShareContentCancelled()
	{
		Debug.Log("GamePluginManager->ShareContentCancelled.");
		mProcessResult = ProcessResult.ProcessCancelled;
	}
	
	private void ShareContentFailed(string pError)
	{
		Debug.Log("GamePluginManager->ShareContentFailed: " + pError);
		mProcessResult = ProcessResult.ProcessFailed;
		mProcessResultInfo = pError;
	}

    public void ShareContentCancelledByUser()
    {
        ShareContentCancelled();
    }
    #endregion

    #region Parental Gate & More Apps
    // Show a parental gate to gurantee children won't enter game's secure area.
    public IEnumerator ShowParentalGate(Action<bool> pEndAction)
	{
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;
		yield return null;

		ParentalGateVerifyFinished(true);

		if (pEndAction != null)
		{
			pEndAction.Invoke(mProcessResult == ProcessResult.ProcessSucceed);
		}
	}
	
	private void ParentalGateVerifyFinished(bool pIsVerified)
	{
		Debug.Log("GamePluginManager->ParentalGateClosed: " + pIsVerified);
		mProcessResult = pIsVerified ? ProcessResult.ProcessSucceed : ProcessResult.ProcessCancelled;
	}

	// Show the privacy policy
	public void ShowForParents()
	{
		TallenorPlatformSpecialSettings.OpenUrl("http://games.example/PrivacyPolicy.html", false);
	}
	
	// Show other games
	public void ShowMoreApps(bool pShow)
	{

	}

    // Save a image to Photo Album
    public IEnumerator PhotoAlbumSaveImage(string pImagePath)
	{
		StartActivityIndicator(Localization.Get("txt_loading_info_processing"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;

		bool res = EtceteraAndroid.saveImageToGallery(pImagePath, Path.GetFileNameWithoutExtension(pImagePath));
		
		yield return null;
		mProcessResult = res ? ProcessResult.ProcessSucceed : ProcessResult.ProcessFailed;
		
		StopActivityIndicator();
		switch (mProcessResult)
		{
			case ProcessResult.ProcessSucceed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_share_photo_album_succeed"), 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessFailed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_share_photo_album_failed") + "\n" + mProcessResultInfo, 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
		}
	}

	// Choose a image from Photo Album
	public IEnumerator PhotoAlbumPickImage(Vector2 pPosition, Action<TallenorTextureRefData> pPhotoAlbumImagePicked)
	{
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;
		mPickedImagePath = null;
		
		EtceteraAndroidManager.albumChooserSucceededEvent += PhotoAlbumChooserSucceededEvent;
		EtceteraAndroidManager.albumChooserCancelledEvent += PhotoAlbumChooserCancelledEvent;
		mLastAlbumImageId = (mLastAlbumImageId + 1) % 20;
		string pictureName = Path.GetFileNameWithoutExtension(GameMainController.SharedController.ScreenshotPath) + mLastAlbumImageId;
		EtceteraAndroid.promptForPictureFromAlbum(pictureName);

		if (Application.platform == RuntimePlatform.Android)
		{
			while (mProcessResult == ProcessResult.None)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			yield return new WaitForSeconds(1);

			string path = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/") + 1);
			PhotoAlbumChooserSucceededEvent(path + "Assets/Game/UIs/dress_bg.png");
		}

		EtceteraAndroidManager.albumChooserSucceededEvent -= PhotoAlbumChooserSucceededEvent;
		EtceteraAndroidManager.albumChooserCancelledEvent -= PhotoAlbumChooserCancelledEvent;
		
		TallenorTextureRefData textureData = null;
		if (mProcessResult == ProcessResult.ProcessSucceed)
		{
			textureData = new TallenorTextureRefData("file://" + mPickedImagePath, -1); 
		}
		
		if (pPhotoAlbumImagePicked != null)
		{
			pPhotoAlbumImagePicked.Invoke(textureData);
		}
	}
	
	private void PhotoAlbumChooserCancelledEvent()
	{
		Debug.Log("GamePluginManager->PhotoAlbumChooserCancelledEvent");
		mProcessResult = ProcessResult.ProcessCancelled;
	}
	
	private void PhotoAlbumChooserSucceededEvent(string pImagePath)
	{
		Debug.Log("GamePluginManager->PhotoAlbumChooserSucceededEvent: " + pImagePath);
		mPickedImagePath = pImagePath;
		mProcessResult = string.IsNullOrEmpty(mPickedImagePath) ? ProcessResult.ProcessFailed : ProcessResult.ProcessSucceed;
	}
    #endregion

    #region AlertView
	// Show same AlertViews like which needs developer has a title, content and one to two buttons.
	// pActionOtherButtonClicked: receives whether a button other than pButtonTitle closed the alert.
	public IEnumerator AlertViewShow(string pTitle, string pContent, string pButtonTitle, string pOtherButtonTitle = null, System.Action<bool> pActionOtherButtonClicked = null)
	{
		Debug.Log("GamePluginManager->AlertViewShow: " + pTitle + ", " + pContent + ", " + pButtonTitle + ", " + pOtherButtonTitle);
		EtceteraAndroidManager.alertButtonClickedEvent += AlertViewButtonClicked;
        EtceteraAndroidManager.alertCancelledEvent += AlertViewCancelled;
        mAlertViewIsShowing = true;
		if (string.IsNullOrEmpty(pOtherButtonTitle))
		{
			EtceteraAndroid.showAlert(pTitle, pContent, pButtonTitle);
		}
		else
		{
			EtceteraAndroid.showAlert(pTitle, pContent, pButtonTitle, pOtherButtonTitle);
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			while(mAlertViewIsShowing)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			yield return new WaitForSeconds(1);
			AlertViewButtonClicked(string.IsNullOrEmpty(pOtherButtonTitle) ? 
                                    pButtonTitle : (UnityEngine.Random.value < 0.5f ? pButtonTitle : pOtherButtonTitle));
		}

		EtceteraAndroidManager.alertButtonClickedEvent -= AlertViewButtonClicked;
        EtceteraAndroidManager.alertCancelledEvent -= AlertViewCancelled;
		if (pActionOtherButtonClicked != null)
		{
			pActionOtherButtonClicked.Invoke(mAlertViewClickedButtonTitle != pButtonTitle);
		}
    }
	
	private void AlertViewButtonClicked(string pButtonTitle)
    {
        Debug.Log(Time.frameCount + "GamePluginManager->AlertViewButtonClicked: " + pButtonTitle);
		mAlertViewClickedButtonTitle = pButtonTitle;
        mAlertViewIsShowing = false;
    }
	
    private void AlertViewCancelled()
    {
        Debug.Log(Time.frameCount + "GamePluginManager->AlertViewCancelled. ");
		mAlertViewClickedButtonTitle = null;
        mAlertViewIsShowing = false;
    }
    #endregion
    #region Store & IAP
	#region unibill

	public bool IsRestoreSucceed
	{
		get { return mIsRestoreSucceed; }
	}

	private void InitUnibillData()
	{
	    if(Resources.Load("unibillInventory.json") == null)
	    {
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
	        gameObject.SetActive(false);
	        return;
	    }

	    // Subscribes to the events raised by Unibill
	    Unibiller.onBillerReady                += onBillerReady;
	    Unibiller.onTransactionsRestored       += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
	    Unibiller.onPurchaseCompleteEvent      += onPurchased;
	    Unibiller.onPurchaseDeferred           += onDeferred;
	
	    // Kicks off the initialisation of Unibill. If you have multiple GameObjects using Unibill, be sure to
	    // only Initialise from one script.
	    Unibiller.Initialise();

		Debug.Log("unibill - init.");
	}
	
	/// <summary>
	/// Called when Unibill has successfully initialised.
	/// </summary>
	private void onBillerReady(UnibillState state) {
	    Debug.Log("unibill : " + state);
	    if (state == UnibillState.SUCCESS) 
		{
            mIsIAPSupported = true;
			Debug.Log("unibill - ready.");
        }
        if (mIsIAPSupported && Application.platform == RuntimePlatform.Android)
        {
            Unibiller.restoreTransactions();
        }
	}
	
	private void onTransactionsRestored(bool success)
	{
	    Debug.Log("unibill - Transactions restored success: " + success);
		if (success)
		{
			mIsRestoreSucceed = true;
			if(Application.platform == RuntimePlatform.Android)
			{
	    		StartCoroutine(RestoreProductData());
			}
		}
	}
	
	//restore item data
	IEnumerator RestoreProductData()
	{
		yield return new WaitForSeconds(2);
		foreach(PurchasableItem item in Unibiller.AllPurchasableItems)
		{
			int count = Unibiller.GetPurchaseCount(item);
			Debug.Log("unibill - purchasable item:" + item.LocalId + " - " + count +"- price:" + item.priceInLocalCurrency+" str:"+item.localizedPriceString);
			if (count > 0)
			{
           		GameData.SharedData.PurchaseStoreProduct(item.LocalId);
				Debug.Log("unibill - restore product:" + item.LocalId);
			}
		}
    	GameMainController.SharedController.UpdateStoreProductItemPriceLabels();
	}
	
    bool IsProductPurchasable(string id) 
	{
        foreach(PurchasableItem item in Unibiller.AllPurchasableItems) 
		{
            if(item.LocalId.EndsWith(id))
			{
				return true;
            }
        }
        return false;
    }

	private void onPurchased(PurchaseEvent e)
	{
		/*
		 * When you restore item, you will also receive this notify
		 */
	    Debug.Log("Receipt: " + e.Receipt);
	    Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        if (mCurrentPurchaseItem == null) 
		{
			Debug.LogWarning("GamePluginManager -> mCurrentPurchaseItem null !");
			return;
		}

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (mCurrentPurchaseItem.LocalId == e.PurchasedItem.LocalId)
            {
                Debug.LogWarning("GamePluginManager -> unibill onPurchased complete !");
                Debug.Log("unibill - purchased: " + e.PurchasedItem.localizedPriceString);
                mProcessResult = ProcessResult.ProcessSucceed;

                //Appsflyer record
                if (TallenorAdRewardController.SharedController.AppFlyerService != null)
                {
                    //get product price in number
                    string priceNumber = Regex.Match(e.PurchasedItem.localizedPriceString, @"[0-9]+\.?[0-9]*").Value;
                    Debug.Log("unibill - appFlyer - " + priceNumber + " " + mCurrentPurchaseItem.isoCurrencySymbol);
                    TallenorAdRewardController.SharedController.AppFlyerService.ReportPurchase(priceNumber, mCurrentPurchaseItem.isoCurrencySymbol);
                }
            }
        }
	}
	
	private void onCancelled(PurchasableItem item)
	{
		if (mCurrentPurchaseItem == null) 
		{
			Debug.LogWarning("GamePluginManager -> unibill onCancelled null !!");
			return;
		}
		mProcessResult = ProcessResult.ProcessCancelled;
        Debug.LogWarning("GamePluginManager -> unibill onCancelled cancelled !!");
	}

	private void onDeferred(PurchasableItem item)
	{

	}

	private void onFailed(PurchasableItem item)
	{
		if (mCurrentPurchaseItem == null) 
		{
			Debug.LogWarning("GamePluginManager -> unibill onFailed null !!");
			return;
		}
		mProcessResult = ProcessResult.ProcessFailed;
        Debug.LogWarning("GamePluginManager -> unibill onFailed failed !!");
	}
	#endregion
    #endregion

    #region StoreKit

    public bool StoreKitIsSupported
    {
        get
        {
            return mIsIAPSupported;
        }
    }
	
	public bool StoreKitShouldShowPrompt
	{
		get
		{
			return true;	
		}
	}
	
	public bool StoreProductInfoIsUpdated
	{
		set;
		get;
	}
	
	// Update info of products in game. Such as product title, product description, product price, etc. 
	public IEnumerator StoreKitUpdateProductInfos()
	{
		StartActivityIndicator(Localization.Get("txt_loading_info_product_info_updating"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;
		
		List<TallenorStoreProductItemData> productDatas = GameData.SharedData.StoreProductDatas;
		mUnibillStoreKitPurchaseItems = new List<PurchasableItem>();
	
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//Get the products from unibill
			foreach (TallenorStoreProductItemData productData in productDatas)
			{
#pragma warning disable 0168
				PurchasableItem[] pTempItems = Unibiller.AllPurchasableItems;
				foreach (PurchasableItem pItem in pTempItems)
				{
					if (pItem.LocalId == productData.BundleId)
					{
						mUnibillStoreKitPurchaseItems.Add(pItem);
						productData.Price = pItem.localizedPriceString;
						break;
					}
				}
			}
		}
		else
		{
			yield return new WaitForSeconds(1);
			foreach (TallenorStoreProductItemData productItem in productDatas)
			{
				productItem.Price = "0.99";
			}
		}
		mProcessResult = ProcessResult.ProcessSucceed;


		GameMainController.SharedController.UpdateStoreProductItemPriceLabels();
		yield return new WaitForEndOfFrame();
		
		if (mProcessResult == ProcessResult.ProcessSucceed)
		{
			StoreKitUpdateProductItemDatas();
		}
		StopActivityIndicator();
	}

	// Begin to purchase, purchasing results come in through the Unibill events.
	public IEnumerator StoreKitPurchaseProduct(string pProductBundleIdentifier)
	{
		PurchasableItem[] pAllPurchaseItems= Unibiller.AllPurchasableItems; //because item's name is somtimes dif

		StartActivityIndicator(Localization.Get("txt_loading_info_processing"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			foreach (PurchasableItem pItem in pAllPurchaseItems)
			{
				if (pItem.LocalId == pProductBundleIdentifier)
				{
					mCurrentPurchaseItem = pItem;
					break;
				}
			}
			
			if (mCurrentPurchaseItem != null) 
            {
                if (Unibiller.GetPurchaseCount(mCurrentPurchaseItem) < 1)
                {
                    Unibiller.initiatePurchase(mCurrentPurchaseItem); 
                }
                else
                {
                    mProcessResult = ProcessResult.ProcessSucceed;
                }
            }
			while (mProcessResult == ProcessResult.None)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			yield return new WaitForSeconds(1);
			mProcessResult = ProcessResult.ProcessSucceed;
		}

		StopActivityIndicator();
		if (mProcessResult == ProcessResult.ProcessSucceed)
		{
			GameData.SharedData.PurchaseStoreProduct(pProductBundleIdentifier);
		}
		
		if (StoreKitShouldShowPrompt)
		{
			switch(mProcessResult)
			{
				case ProcessResult.ProcessSucceed:
				{
					yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
		                                                          Localization.Get("txt_prompt_info_store_purchase_succeed"), 
		                                                          Localization.Get("txt_prompt_button_ok")));
					break;
				}
				case ProcessResult.ProcessFailed:
				{
					yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
		                                                          Localization.Get("txt_prompt_info_store_purchase_failed"), 
		                                                          Localization.Get("txt_prompt_button_ok")));
					break;
				}
				case ProcessResult.ProcessCancelled:
				{
					yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
		                                                          Localization.Get("txt_prompt_info_store_purchase_cancelled"), 
		                                                          Localization.Get("txt_prompt_button_ok")));
					break;
				}
			}
		}
		mCurrentPurchaseItem = null;
	}
	
	// Can player restore his IAP items on other phones.
	public bool StoreKitCanRestore
	{
		get
		{
			return false;
		}
	}
	
	// Restore IAP items.
	public IEnumerator StoreKitRestore()
	{
		if (!StoreKitCanRestore) {
			yield break;
		}

		StartActivityIndicator(Localization.Get("txt_loading_info_processing"));
		mProcessResult = ProcessResult.None;
		mProcessResultInfo = string.Empty;


		StopActivityIndicator();
		switch(mProcessResult)
		{
			case ProcessResult.ProcessSucceed:
			{
				StoreKitRestoreSavedTransactions();
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_store_restore_succeed"), 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
			case ProcessResult.ProcessFailed:
			{
				yield return StartCoroutine(AlertViewShow(Localization.Get("txt_prompt_title_info"), 
	                                                          Localization.Get("txt_prompt_info_store_restore_failed") + "\n" + mProcessResultInfo, 
	                                                          Localization.Get("txt_prompt_button_ok")));
				break;
			}
		}
	}
	
	private void StoreKitUpdateProductItemDatas()
	{
		int pContentCounterTemp = 0;
		List<TallenorStoreProductItemData> productDatas = GameData.SharedData.StoreProductDatas;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			foreach (PurchasableItem pItem in mUnibillStoreKitPurchaseItems)
			{
				foreach (TallenorStoreProductItemData productData in productDatas)
				{
					if (productData.BundleId == pItem.LocalId)
					{
						productData.Price = pItem.localizedPriceString;
						productData.CurrencySymbol = string.Empty;
						pContentCounterTemp++;
						Debug.Log(productData.BundleId+" - "+productData.CurrencySymbol+productData.Price);
						break;
					}
				}
			}
		}
		else
		{
			pContentCounterTemp++;
		}

		if (pContentCounterTemp >= productDatas.Count)
		{
			StoreProductInfoIsUpdated = true;
		}
	}
	
	private void StoreKitRestoreSavedTransactions()
    {
	}
	#endregion

	#region Browser

	public void WebViewShow(string pUrl, bool pForceOutSide = false)
	{

		if (Application.platform == RuntimePlatform.Android && !pForceOutSide)
		{
			EtceteraAndroid.showWebView(pUrl);
		}
		else
		{
			Application.OpenURL(pUrl);
		}
	}

	public void WebViewShowAppUrl(string pAppUrl, string pWebUrl)
	{
		WebViewShow(pWebUrl);
	}

	public void WebViewShowContest()
	{
		WebViewShow(mAppContestLinkUrl);
	}

	public void WebViewShowFacebook()
	{
		WebViewShowAppUrl(mAppLikeFacebookAppUrl, mAppLikeFacebookWebUrl);
	}
	
	public void WebViewShowMoreGames()
	{
		WebViewShow(mAppMoreGamesLinkUrl, IsAppStoreUrlLinkForceOutSide);
	}
    
	#endregion
    #region Notification 

	public void InitLocalNotifications(bool pCancelAllOldOnes)
	{

	}

	public void CleanLocalNotifications()
	{

	}
    
	#endregion

	#endregion
}
