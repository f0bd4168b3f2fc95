// Stand-in for the Tallenor ad controller plug-in (not available here): interstitial ads, the
// more-apps shelf and the AppsFlyer purchase report. Requests are logged; an interstitial "shows"
// for one frame, then reports closed through mInterstitialEnd.
using System;
using System.Collections;
using UnityEngine;

public class TallenorAdRewardController : MonoBehaviour
{
    private static TallenorAdRewardController sSharedController;

    /// <summary>Set to true by the controller when the interstitial shown last has closed.</summary>
    public bool mInterstitialEnd = true;

    private AppFlyerService mAppFlyerService;

    /// <summary>The controller, made on first use on the object "TallenorAdRewardController" kept across levels.</summary>
    public static TallenorAdRewardController SharedController
    {
        get
        {
            if (sSharedController == null)
            {
                GameObject tGo = new GameObject("TallenorAdRewardController");
                DontDestroyOnLoad(tGo);
                sSharedController = tGo.AddComponent<TallenorAdRewardController>();
            }
            return sSharedController;
        }
    }

    private static void Log(string pMessage)
    {
        Engine.Log("plugin", "TallenorAdRewardController." + pMessage);
    }

    public void InitAdReward()
    {
        Log("InitAdReward");
    }

    /// <summary>
    /// Shows an interstitial at the location: true, and mInterstitialEnd becomes true one frame
    /// later, when the ad closes.
    /// </summary>
    public bool InterstitialShow(string pLocation)
    {
        Log("InterstitialShow " + pLocation);
        StartCoroutine(CloseInterstitialNextFrame());
        return true;
    }

    private IEnumerator CloseInterstitialNextFrame()
    {
        yield return null;
        Log("interstitial closed");
        mInterstitialEnd = true;
    }

    public void AppShelfShow(string pLocation)
    {
        Log("AppShelfShow " + pLocation);
    }

    /// <summary>Whether the app shelf has loaded its location; no shelf loads here.</summary>
    public bool IsAppShelfLocationSucceed
    {
        get { return false; }
    }

    /// <summary>Shows a popup ad at the location; none is shown here.</summary>
    public bool showPopUp(string pLocation)
    {
        Log("showPopUp " + pLocation);
        return false;
    }

    /// <summary>The AppsFlyer reporter.</summary>
    public AppFlyerService AppFlyerService
    {
        get
        {
            if (mAppFlyerService == null) mAppFlyerService = new AppFlyerService();
            return mAppFlyerService;
        }
    }
}

/// <summary>Stand-in for the AppsFlyer reporter of the ad controller: reports are logged.</summary>
public class AppFlyerService
{
    public void ReportPurchase(string pPrice, string pCurrency)
    {
        Engine.Log("plugin", "AppFlyerService.ReportPurchase " + pPrice + " " + pCurrency);
    }
}
