// Stand-in for Prime31 Etcetera's EtceteraAndroid (Prime31 Etcetera is not available here): the
// phone's dialogs, web view, mail and gallery. Each request is logged; a dialog waits for the user
// (EtceteraAndroidManager gets the answer), the others are done at once.
using System;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
    private static void Log(string pMessage)
    {
        Engine.Log("plugin", "EtceteraAndroid." + pMessage);
    }

    public static void initTTS()
    {
        Log("initTTS");
    }

    public static void setAlertDialogTheme(int pTheme)
    {
        Log("setAlertDialogTheme " + pTheme);
    }

    /// <summary>Shows an alert with one button; the answer comes through EtceteraAndroidManager.</summary>
    public static void showAlert(string pTitle, string pMessage, string pPositiveButton)
    {
        Log("showAlert title=\"" + pTitle + "\" message=\"" + pMessage + "\" buttons=\"" + pPositiveButton + "\"");
    }

    /// <summary>Shows an alert with two buttons; the answer comes through EtceteraAndroidManager.</summary>
    public static void showAlert(string pTitle, string pMessage, string pPositiveButton, string pNegativeButton)
    {
        Log("showAlert title=\"" + pTitle + "\" message=\"" + pMessage + "\" buttons=\"" + pPositiveButton + "\",\"" + pNegativeButton + "\"");
    }

    /// <summary>Opens the album picker; the chosen file comes through EtceteraAndroidManager.</summary>
    public static void promptForPictureFromAlbum(string pName)
    {
        Log("promptForPictureFromAlbum " + pName);
    }

    /// <summary>Adds the image file to the gallery; false when there is no such file.</summary>
    public static bool saveImageToGallery(string pPathToPhoto, string pTitle)
    {
        bool tExists = !string.IsNullOrEmpty(pPathToPhoto) && File.Exists(pPathToPhoto);
        Log("saveImageToGallery " + pPathToPhoto + " \"" + pTitle + "\" -> " + (tExists ? "saved" : "no such file"));
        return tExists;
    }

    public static void showEmailComposer(string pToAddress, string pSubject, string pText, bool pIsHTML, string pAttachmentFilePath)
    {
        Log("showEmailComposer to=" + pToAddress + " subject=\"" + pSubject + "\" html=" + pIsHTML + " attachment=" + pAttachmentFilePath);
    }

    public static void showWebView(string pUrl)
    {
        Log("showWebView " + pUrl);
    }
}
