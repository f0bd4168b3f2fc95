using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Put on the "common_screenshot_capture" prefab: takes a screenshot, shows it, lets the user save
/// or share it, then calls onScreenshotProcessFinished and removes itself.
/// </summary>
public class GameScreenshotCapture : MonoBehaviour
{
    public System.Action onScreenshotProcessFinished;

    /// <summary>
    /// The popup of this prefab, hidden until the screenshot is taken; it is then moved under the
    /// screen root to be shown.
    /// </summary>
    public GameObject popupObject;
    public UIPopupPhotoContent popupPhotoContent;
    public GameObject albumButtonObject;
    public GameObject shareButtonObject;
    public GameObject closeButtonObject;

    private GameMainController mGameMainController;
    private GamePluginManager mPluginManager;
    private Texture2D mScreenshotTexture;
    private bool mPopupIsShowed;
    private bool mPluginIsProcessing;

    #region Capture

    private void Start()
    {
        mGameMainController = GameMainController.SharedController;
        mPluginManager = GamePluginManager.ShareManager;

        StartCoroutine(CaptureScreenshot());
    }

    /// <summary>
    /// Reads the screen at the end of a frame in which the UI camera draws nothing, so the HUD is
    /// not in the photo, and writes it to GameMainController.ScreenshotPath.
    /// </summary>
    private IEnumerator CaptureScreenshot()
    {
        Camera uiCamera = NGUITools.FindCameraForLayer(mGameMainController.ScreenRootTrans.gameObject.layer);
        if (uiCamera != null)
        {
            uiCamera.enabled = false;
        }

        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        mScreenshotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
        mScreenshotTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        mScreenshotTexture.Apply();

        if (uiCamera != null)
        {
            uiCamera.enabled = true;
        }

        string path = mGameMainController.ScreenshotPath;
        File.WriteAllBytes(path, mScreenshotTexture.EncodeToPNG());
        mScreenshotTexture.name = Path.GetFileNameWithoutExtension(path);
        Debug.Log("GameScreenshotCapture->CaptureScreenshot: " + path);

        ShowPopup();
    }

    #endregion

    #region Popup

    private void ShowPopup()
    {
        // The mask dims the scene behind the popup and keeps touches from it.
        mGameMainController.ShowScreenMask(true);

        Transform popupTrans = popupObject.transform;
        popupTrans.parent = mGameMainController.ScreenRootTrans;
        popupTrans.localPosition = Vector3.zero;
        popupTrans.localRotation = Quaternion.identity;
        popupTrans.localScale = Vector3.one;
        popupObject.SetActive(true);

        popupPhotoContent.TextureContent = mScreenshotTexture;

        UIEventListener.Get(albumButtonObject).onClick = OnAlbumButtonClicked;
        UIEventListener.Get(shareButtonObject).onClick = OnShareButtonClicked;
        UIEventListener.Get(closeButtonObject).onClick = OnCloseButtonClicked;
        shareButtonObject.SetActive(mPluginManager.IsSocialAvailable);

        mPopupIsShowed = true;
    }

    private void OnAlbumButtonClicked(GameObject pButtonObj)
    {
        if (!mPopupIsShowed || mPluginIsProcessing)
        {
            return;
        }
        StartCoroutine(ProcessPlugin(mPluginManager.PhotoAlbumSaveImage(mGameMainController.ScreenshotPath)));
    }

    private void OnShareButtonClicked(GameObject pButtonObj)
    {
        if (!mPopupIsShowed || mPluginIsProcessing)
        {
            return;
        }

        string path = mGameMainController.ScreenshotPath;
        string title = Localization.Get("txt_app_display_name");
        string content = mPluginManager.AppLink;
        // Where the usual networks are out of reach the picture goes to Sina Weibo instead.
        if (mPluginManager.IsGFWCustomized)
        {
            StartCoroutine(ProcessPlugin(mPluginManager.ShareContentBySinaWeibo(path, title, content)));
        }
        else
        {
            StartCoroutine(ProcessPlugin(mPluginManager.ShareContentByFacebook(path, title, content)));
        }
    }

    private void OnCloseButtonClicked(GameObject pButtonObj)
    {
        if (!mPopupIsShowed || mPluginIsProcessing)
        {
            return;
        }
        ClosePopup();
    }

    /// <summary>
    /// Runs a save or share of the plug-in manager, answering no other button until it and the
    /// alert that reports it are done.
    /// </summary>
    private IEnumerator ProcessPlugin(IEnumerator pProcess)
    {
        mPluginIsProcessing = true;
        yield return StartCoroutine(pProcess);
        mPluginIsProcessing = false;
    }

    /// <summary>
    /// True when the back event was handled.
    /// </summary>
    public bool ProcessBackEvent()
    {
        // While the screen is read, or a save or share is running, back waits for it.
        if (!mPopupIsShowed || mPluginIsProcessing)
        {
            return false;
        }
        ClosePopup();
        return true;
    }

    private void ClosePopup()
    {
        mPopupIsShowed = false;

        mGameMainController.ShowScreenMask(false);
        Destroy(popupObject);
        Destroy(mScreenshotTexture);
        mScreenshotTexture = null;

        if (onScreenshotProcessFinished != null)
        {
            onScreenshotProcessFinished();
        }
        Destroy(gameObject);
    }

    #endregion
}
