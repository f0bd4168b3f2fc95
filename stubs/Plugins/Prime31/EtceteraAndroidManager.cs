// Stand-in for Prime31 Etcetera's EtceteraAndroidManager (Prime31 Etcetera is not available here):
// the events that the phone's dialogs raise. On the phone the native side calls the methods below
// by message; here the host does, when the user answers (its answer / album commands).
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
    /// <summary>The name of the object that gets the native side's messages.</summary>
    public const string ObjectName = "EtceteraAndroidManager";

#pragma warning disable 0067 // raised by the native side, which has no stand-in for all of them
    public static event Action<string> alertButtonClickedEvent;
    public static event Action alertCancelledEvent;
    public static event Action<string> albumChooserSucceededEvent;
    public static event Action albumChooserCancelledEvent;
#pragma warning restore 0067

    private static EtceteraAndroidManager sInstance;

    /// <summary>The manager object, made on first use and kept across levels.</summary>
    public static EtceteraAndroidManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject tGo = new GameObject(ObjectName);
                DontDestroyOnLoad(tGo);
                sInstance = tGo.AddComponent<EtceteraAndroidManager>();
            }
            return sInstance;
        }
    }

    /// <summary>The user pressed the button with this title in an alert.</summary>
    public void alertButtonClicked(string pPositiveButton)
    {
        if (alertButtonClickedEvent != null) alertButtonClickedEvent(pPositiveButton);
    }

    /// <summary>The user picked the image at this path from the album.</summary>
    public void albumChooserSucceeded(string pImagePath)
    {
        if (albumChooserSucceededEvent != null) albumChooserSucceededEvent(pImagePath);
    }

    public void albumChooserCancelled(string pEmpty)
    {
        if (albumChooserCancelledEvent != null) albumChooserCancelledEvent();
    }
}
