// Stand-in for the Tallenor Android helper plug-in (not available here): the phone's language,
// installed apps and sharing. Requests are logged; a share is reported done in the next frame.
using System;
using UnityEngine;

public static class TallenorCommonAndroid
{
    public static event Action shareContentSucceeded;
#pragma warning disable 0067 // a share here always succeeds
    public static event Action shareContentCancelled;
    public static event Action<string> shareContentFailed;
#pragma warning restore 0067

    private static void Log(string pMessage)
    {
        Engine.Log("plugin", "TallenorCommonAndroid." + pMessage);
    }

    public static void InitApp()
    {
        Log("InitApp");
    }

    /// <summary>The phone's locale, such as "en_US", "zh_CN", "ja".</summary>
    public static string GetCurrentLanguage()
    {
        return "en_US";
    }

    /// <summary>No other app is installed here.</summary>
    public static bool IsAppInstalled(string pPackageName)
    {
        Log("IsAppInstalled " + pPackageName + " -> false");
        return false;
    }

    /// <summary>The phone opens web links (a browser); other schemes have no app here.</summary>
    public static bool CanOpenUrl(string pUrl)
    {
        bool tCan = !string.IsNullOrEmpty(pUrl) && (pUrl.StartsWith("http://") || pUrl.StartsWith("https://"));
        Log("CanOpenUrl " + pUrl + " -> " + tCan);
        return tCan;
    }

    public static void ShareContentBySinaWeibo(string pImagePath, string pContent)
    {
        Share("ShareContentBySinaWeibo image=" + pImagePath + " content=\"" + pContent + "\"");
    }

    public static void ShareContentByFacebook(string pImagePath, string pContent)
    {
        Share("ShareContentByFacebook image=" + pImagePath + " content=\"" + pContent + "\"");
    }

    private static void Share(string pMessage)
    {
        Log(pMessage);
        NativeCallbacks.Later(delegate
        {
            if (shareContentSucceeded != null) shareContentSucceeded();
        });
    }
}
