/*
 * Platform-dependent answers for the game: a device id, screen-size device classes with the asset
 * suffix and Resources loading that follow from them, streaming-asset URLs, the UI language, and
 * opening links and store pages. Most values are fixed here, with the store platform set to Google
 * Play, or read from Unity's Screen, SystemInfo and Application. Android queries go through
 * TallenorCommonAndroid and in-app web pages through EtceteraAndroid. ShowAppInStore builds a
 * store web URL and a deep URL, then CanOpenUrl and OpenUrl decide which one opens and where.
 */
using UnityEngine;
using System;
using System.Collections;

public class TallenorPlatformSpecialSettings
{
    public static string UUID { get { return SystemInfo.deviceUniqueIdentifier; } }

    public static bool IsVideoSupported { get { return false; } }

	public static bool IsIOS5
	{
		get
		{
            int ver = 0;
            // Drops the OS name prefix and parses only the first character, so "iPhone OS 5.1"
            // gives 5; a non-digit there leaves ver at 0 and the result false.
            string os = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
            int.TryParse(os.Substring(0, 1), out ver);

            return (ver == 5);
		}
	}

    // ---------------------------------------
    // Device Settings
    public static bool IsLowEndDevice { get { return IsLowResolutionDevice; } }

    public static bool IsHighEndDevice { get { return IsHighResolutionDevice; } }

    /// <summary>
    /// Screen heights under 600 count as low end and over 1024 as high end; heights from 600 to
    /// 1024 are neither, e.g. 768 makes both false and DeviceAssetSuffix empty.
    /// </summary>
    public static bool IsLowResolutionDevice { get { return Screen.height < 600; } }

    public static bool IsHighResolutionDevice { get { return Screen.height > 1024; } }

    public static bool CameraDeviceIsAvailable { get { return true; } }

    public static string LocalPathProtocalHeader { get { return "file://"; } }
    public static string EmbeddedPathProtocalHeader
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WP8Player:
                    return LocalPathProtocalHeader;
                default:
                    return string.Empty;
            }
        }
    }
	/// <summary>
	/// Root for building URLs to files under StreamingAssets, ending in a slash so a relative file
	/// name can be appended.
	/// </summary>
	public static string AssetEmbeddedRootUrl { get { return EmbeddedPathProtocalHeader + Application.streamingAssetsPath + "/"; } }

    public static string DefaultImageFormat // the encoding
    {
        get { return "png"; }
    }
    public static string LowEndDeviceAssetSuffix
    {
        get { return "_1x"; }
    }
	public static string HightEndDeviceAssetSuffix
    {
        get { return "_4x"; }
    }
    public static string DeviceAssetSuffix
    {
        get
        {
            // Low end is tested first; the two classes cannot both hold, since their height bounds
            // do not overlap.
            if (IsLowEndDevice)
			{
				return LowEndDeviceAssetSuffix;
			}
			if (IsHighEndDevice)
			{
				return HightEndDeviceAssetSuffix;
			}
            return string.Empty;
        }
    }
#region Common
	public static T LoadResourceMatchDevice<T>(string pResName) where T : UnityEngine.Object
    {
        // Tries the device-specific variant first, e.g. "bg" on a low-end device loads "bg_1x",
        // then falls back to the plain name; on mid-range devices the suffix is empty, so both
        // loads ask for the same path.
        T res = Resources.Load(pResName + DeviceAssetSuffix, typeof(T)) as T;
        if (res != null)
		{
			return res;
		}
        res = Resources.Load(pResName, typeof(T)) as T;
		return res;
    }
#endregion    

    // ---------------------------------------
    // Special store Settings
    public static TallenorPlatform Platform { get { return TallenorPlatform.GooglePlay; } }

    // ---------------------------------------
    // Language Settings
    public static TallenorLanguage Language
    {
        get 
        {
            // Android reads the OS locale string through TallenorCommonAndroid; other platforms
            // use Unity's systemLanguage. Anything not matched falls through to English.
            switch (Application.platform)
			{
				case RuntimePlatform.Android:
				{
					string lanStr = TallenorCommonAndroid.GetCurrentLanguage();
					// Only the exact "zh_CN" maps to simplified Chinese; "zh_TW" and "zh_HK"
					// prefixes map to traditional, and other Chinese locales such as "zh_SG" end
					// up as English.
					if (lanStr == "zh_CN")
					{
						return TallenorLanguage.ChineseSimplified;
					}
					else if (lanStr.StartsWith("ja"))
					{
						return TallenorLanguage.Japanese;
					}
					else if (lanStr.StartsWith("ko"))
					{
						return TallenorLanguage.Korean;
					}
					else if (lanStr.StartsWith("zh_TW") || lanStr.StartsWith("zh_HK"))
					{
						return TallenorLanguage.ChineseTraditional;
					}
					break;
				}
				default:
				{
				    switch (Application.systemLanguage)
				    {
				        // SystemLanguage.Chinese carries no simplified or traditional split here,
				        // so it maps to simplified.
				        case SystemLanguage.Chinese:
				            return TallenorLanguage.ChineseSimplified;
				        case SystemLanguage.Japanese:
				            return TallenorLanguage.Japanese;
				        case SystemLanguage.Korean:
				            return TallenorLanguage.Korean;
				    }
		            break;
				}
			}
            return TallenorLanguage.English;
        }
    }

    // AppStore settings
    public static bool IsAppInstalled(string pAppPackageName, string pAppUrlScheme)
    {
        // An empty package name answers false without asking the Android helper; otherwise the
        // helper is called whatever the platform.
        if (string.IsNullOrEmpty(pAppPackageName))
        {
            return false;
        }
        if (TallenorCommonAndroid.IsAppInstalled(pAppPackageName))
        {
            return true;
        }
        return false;
    }
    public static bool CanOpenUrl(string pUrl)
    {
        if (string.IsNullOrEmpty(pUrl))
        {
            return false;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            return TallenorCommonAndroid.CanOpenUrl(pUrl);
        }
        return pUrl.StartsWith("http://") || pUrl.StartsWith("https://");
    }
    public static void OpenUrl(string pUrl, bool pForceOutSide = false)
    {
        // Android devices that are not low end show the page in an in-app web view; low-end
        // devices, other platforms and forced calls hand the URL to the system.
        if (!IsLowEndDevice && !pForceOutSide && Application.platform == RuntimePlatform.Android)
        {
            EtceteraAndroid.showWebView(pUrl);
        }
        else
        {
            Application.OpenURL(pUrl);
        }
    }
    public static IEnumerator DownloadExpansion(Action<bool> pEndAction)
    {
        bool result = false;

        // Off Android the callback gets true after one frame; on Android it gets false at once,
        // without yielding.
        if (Application.platform != RuntimePlatform.Android)
        {
            yield return null;
            result = true;
        }

        if (pEndAction != null)
        {
            pEndAction(result);
        }
    }
    
    private static string AppStoreUrl(string pAppPackageName, long pAppId = -1)
    {
        // Platform is fixed to GooglePlay, so this gives the Play Store page for the package, or
        // an empty string for a null or empty name.
        switch (Platform)
        {
            case TallenorPlatform.iOS:
                if (pAppId > 0)
                {
                    return "https://itunes.apple.com/app/id" + pAppId + "?mt=8";
                }
                break;
            case TallenorPlatform.Amazon:
                if (!string.IsNullOrEmpty(pAppPackageName))
                {
                    return "http://www.amazon.com/gp/mas/dl/android?p=" + pAppPackageName;
                }
                break;
            case TallenorPlatform.GooglePlay:
                if (!string.IsNullOrEmpty(pAppPackageName))
                {
                    return "https://play.google.com/store/apps/details?id=" + pAppPackageName;
                }
                break;
        }
        return string.Empty;
    }
    private static string AppStoreDeepUrl(string pAppPackageName, long pAppId = -1)
    {
        // Only iOS and Amazon have deep links here, so under GooglePlay this returns empty and
        // ShowAppInStore opens the web URL.
        switch (Platform)
        {
            case TallenorPlatform.iOS:
                if (pAppId > 0)
                {
                    return "itms-apps://itunes.apple.com/app/id" + pAppId + "?mt=8";
                }
                break;
            case TallenorPlatform.Amazon:
                if (!string.IsNullOrEmpty(pAppPackageName))
                {
                    return "amzn://apps/android?p=" + pAppPackageName;
                }
                break;
        }
        return string.Empty;
    }

    public static void ShowAppInStore(string pUrl, string pDeepUrl = null, long pAppId = -1)
    {
        // A deep URL that can be opened is forced outside so the store app handles it; otherwise
        // the web URL opens, possibly in the in-app view.
        if (CanOpenUrl(pDeepUrl))
        {
            OpenUrl(pDeepUrl, true);
        }
        else
        {
            OpenUrl(pUrl);
        }
    }
    public static void ShowAppInStore(string pAppPackageName, long pAppId = -1)
    {
        ShowAppInStore(AppStoreUrl(pAppPackageName, pAppId), AppStoreDeepUrl(pAppPackageName, pAppId), pAppId);
    }
}
