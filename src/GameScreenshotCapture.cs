using UnityEngine;

/// <summary>
/// Put on the "common_screenshot_capture" prefab: takes a screenshot, shows it, lets the user save
/// or share it, then calls onScreenshotProcessFinished and removes itself.
/// </summary>
public class GameScreenshotCapture : MonoBehaviour
{
    public System.Action onScreenshotProcessFinished;

    /// <summary>
    /// True when the back event was handled.
    /// </summary>
    public bool ProcessBackEvent()
    {
        // later (issue 7): close the popup, ending the process.
        return false;
    }

    // later (issue 7): take the screenshot into GameMainController.ScreenshotPath, show it in the
    // UIPopupPhotoContent behind the screen mask, save it to the album or share it through
    // GamePluginManager (PhotoAlbumSaveImage, ShareContentBy...), then call
    // onScreenshotProcessFinished and destroy this object.
}
