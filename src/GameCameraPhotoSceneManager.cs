/*
 * Shows a live camera feed as the photo scene's background and switches between the back and front
 * cameras with a flip animation. InitBackground creates the background UITexture and starts a
 * forced switch. SwitchBackgroundCamera turns the background edge-on, stops and destroys the
 * current WebCamTexture, and waits for PrepareNextWebCamTexture to raise mNextTextureIsReady. It
 * then installs the new texture and shader and turns the background back to face the viewer. While
 * mCameraIsSwitching is set, HUD and scene touches are refused, and every PlayUpdate re-checks
 * screen orientation to mirror the background's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameCameraPhotoSceneManager : GamePhotoSceneManager
{
  private GamePluginManager mPluginManager;

  public Shader backCameraShader;
  public Shader frontCameraShader;

  private WebCamTexture mCurrWebCamTexture;
  private WebCamTexture mNextWebCamTexture;

  private bool mNextTextureIsReady;

  private bool mCurrIsForeCamera;

  private ScreenOrientation mCurrScreenOrientation;

  private bool mCameraIsSwitching;

  private UITexture mBackground;
  private Transform mBackgroundTrans;

  protected override void Init()
  {
    base.Init();

    mPluginManager = GamePluginManager.ShareManager;
  }

  #region Background
  protected override void InitBackground()
  {
    base.InitBackground();

    mBackground = GenerateBackgroundUiTexture(Vector3.one, 0, null, null);
    mBackgroundTrans = mBackground.transform;

    mCurrWebCamTexture = null;
    mNextWebCamTexture = null;

    // The initial switch inverts this flag, so a non-null back camera name makes the first switch
    // land on the back camera; otherwise it lands on the front one.
    mCurrIsForeCamera = (mPluginManager.BackWebCamDeviceName != null);

    // Switch to back camera by default
    StartCoroutine(SwitchBackgroundCamera(2f, true));
  }

  protected override void CleanBackground()
  {
    // Stops any running switch first, so the coroutine cannot touch the background or textures
    // after they are destroyed below.
    StopAllCoroutines();

    if (mBackground != null)
    {
      Destroy(mBackground.gameObject);
      mBackground = null;
    }

    if (mCurrWebCamTexture != null)
    {
      mCurrWebCamTexture.Stop();

      Destroy(mCurrWebCamTexture);
      mCurrWebCamTexture = null;
    }

    if (mNextWebCamTexture != null)
    {
      mNextWebCamTexture.Stop();

      Destroy(mNextWebCamTexture);
      mNextWebCamTexture = null;
    }

    base.CleanBackground();
  }

  protected override void PlayUpdate()
  {
    base.PlayUpdate();

    UpdatePhotoBackgroundTextureDirection();
  }
  #endregion

#region For Game HUD
  protected override void InitHudButtonSettings(GameUISpriteIDButton pButton)
  {
    switch (pButton.buttonId)
    {
      case GameButtonId.Photo_CameraSwitch:
        // Hidden unless both device names are non-empty, because a switch would have nowhere to
        // go.
        if (!CanSwitchCamera)
        {
          pButton.gameObject.SetActive(false);
        }
        break;
      case GameButtonId.Photo_ImageAlbum:
      case GameButtonId.Photo_ImagePrev:
      case GameButtonId.Photo_ImageNext:
          pButton.gameObject.SetActive(false);
          break;
      default:
        break;
    }
  }
#endregion

#region Hud Touch Event
  protected override bool AllowHudButtonTouch
  {
    get
    {
      if (mCameraIsSwitching)
      {
        return false;
      }
      return base.AllowHudButtonTouch;
    }
  }

  protected override bool ProcessHudButtonClick(GameUISpriteIDButton pButton)
  {
    // The base class gets the first chance; its true return means the click is already handled.
    if (base.ProcessHudButtonClick(pButton))
    {
      return true;
    }

    switch (pButton.buttonId)
    {
      case GameButtonId.Photo_CameraSwitch:
        // Not forced, so with only one camera the coroutine just sets and clears
        // mCameraIsSwitching.
        StartCoroutine(SwitchBackgroundCamera(2f, false));
        break;
      default:
        return false;
    }

    return true;
  }
  #endregion

  #region Touch Event
  protected override bool AllowSceneTouch
  {
    get
    {
      if (mCameraIsSwitching)
      {
        return false;
      }
      return base.AllowSceneTouch;
    }
  }
  #endregion

  #region Camera
  private bool CanSwitchCamera
  {
    get
    {
      return (!string.IsNullOrEmpty(mPluginManager.BackWebCamDeviceName)) &&
          (!string.IsNullOrEmpty(mPluginManager.ForeWebCamDeviceName));
    }
  }

  /// <summary>
  /// Each rotation half takes pDuration / 2, so 2f gives one second edge-on and one second back.
  /// pIsForced lets the initial setup run even when only one camera exists.
  /// </summary>
  private IEnumerator SwitchBackgroundCamera(float pDuration, bool pIsForced = false)
  {
    mCameraIsSwitching = true;

    if (CanSwitchCamera || pIsForced)
    {

      if (mCurrWebCamTexture != null)
      {
        mCurrWebCamTexture.Pause();
      }

      Vector3 _eulerAngle = Vector3.zero;
      Vector3 _targetEulerAngle =  Vector3.zero;
      Vector3 _middleEulerAngle = Vector3.zero;

      // Front camera frames are shown at x = 180 and back camera frames at x = 0. Leaving the
      // front camera goes 180 -> 90 -> 0, and leaving the back camera goes 0 -> 90 -> 180.
      _middleEulerAngle.x = 90;

      if (mCurrIsForeCamera)
      {
        _eulerAngle.x = 180;
      }
      else
      {
        _targetEulerAngle.x = 180;
      }

      // Rotate to 90 degree, to remove the background texture
      yield return StartCoroutine(RotateBackground(pDuration / 2,
          _eulerAngle, _middleEulerAngle));

      // Remove current background texture
      mBackground.mainTexture = null;
      if (mCurrWebCamTexture != null)
      {
        mCurrWebCamTexture.Stop();

        Destroy(mCurrWebCamTexture);
        mCurrWebCamTexture = null;
      }

      StartCoroutine(PrepareNextWebCamTexture(!mCurrIsForeCamera));
      // Polls once per frame; PrepareNextWebCamTexture always sets the flag in the end, so this
      // loop ends even when no camera starts.
      while (!mNextTextureIsReady)
      {
        yield return new WaitForEndOfFrame();
      }

      // Switch to next background texture
      mCurrIsForeCamera = !mCurrIsForeCamera;
      // Unknown never equals Screen.orientation, so the next PlayUpdate recomputes the mirroring
      // for the newly current camera.
      mCurrScreenOrientation = ScreenOrientation.Unknown;
      mCurrWebCamTexture = mNextWebCamTexture;
      mBackground.shader = mCurrIsForeCamera ? frontCameraShader : backCameraShader;

      // The next texture is null when the target device name is empty; the background then stays
      // blank but still finishes its rotation.
      if (mCurrWebCamTexture != null)
      {
        mBackground.mainTexture = mCurrWebCamTexture;
        TallenorGlobalDefs.NormalizeUITextureUVRect(mBackground, true);
      }

      // Rotate to the target angle
      yield return StartCoroutine(RotateBackground(pDuration / 2, 
          _middleEulerAngle, _targetEulerAngle));
    }

    mCameraIsSwitching = false;
  }

  private IEnumerator RotateBackground(float pDuration, Vector3 pFromEulerAngle, Vector3 pToEulerAngle)
  {
    mBackgroundTrans.localEulerAngles = pFromEulerAngle;
    
    float _time = 0f;
    // pFromEulerAngle.x is overwritten each frame and then lerped again with a growing t, so the
    // motion eases out instead of being linear. The final assignment snaps to the exact target.
    while (_time < pDuration)
    {
      yield return new WaitForEndOfFrame();
      _time += Time.deltaTime;
      pFromEulerAngle.x = Mathf.LerpAngle(pFromEulerAngle.x, pToEulerAngle.x,
          _time / pDuration);
      mBackgroundTrans.localEulerAngles = pFromEulerAngle;
    }
    
    mBackgroundTrans.localEulerAngles = pToEulerAngle;
  }

  /// <summary>
  /// Runs only when orientation changes. LandscapeRight negates x and y, which turns the image 180
  /// degrees in the plane. A camera flagged reversed flips both signs again, so LandscapeRight with
  /// a reversed camera ends up with positive scale.
  /// </summary>
  private void UpdatePhotoBackgroundTextureDirection()
  {
    if (mCurrScreenOrientation == Screen.orientation)
    {
      return;
    }

    mCurrScreenOrientation = Screen.orientation;
    Debug.Log("DeviceOrientation: " + Input.deviceOrientation + 
        ", ScreenOrientation: " + Screen.orientation);

    Vector3 _scale = mBackground.transform.localScale;
    if (mCurrScreenOrientation == ScreenOrientation.LandscapeRight)
    {
      _scale.x = -Mathf.Abs(_scale.x);
      _scale.y = -Mathf.Abs(_scale.y);
    }
    else
    {
      _scale.x = Mathf.Abs(_scale.x);
      _scale.y = Mathf.Abs(_scale.y);
    }

    if ((mCurrIsForeCamera && mPluginManager.FrontFacingCameraIsReversed)
        || (!mCurrIsForeCamera && mPluginManager.BackFacingCameraIsReversed))
    {
      _scale.x = -_scale.x;
      _scale.y = -_scale.y;
    }

    mBackground.transform.localScale = _scale;
  }

  private IEnumerator PrepareNextWebCamTexture(bool pIsForeCamera)
  {
    mNextTextureIsReady = false;
    mNextWebCamTexture = null;

    string _webCamDeviceName = pIsForeCamera ? mPluginManager.ForeWebCamDeviceName :
        mPluginManager.BackWebCamDeviceName;

    if (!string.IsNullOrEmpty(_webCamDeviceName))
    {
      // Requests a size scaled from the screen; for example, 1280x720 with ratio 0.5 asks for
      // 640x360 at 12 fps.
      float _textureRatio = mPluginManager.ScreenshotScaleRatio;
      int _textureWidth = (int)(Screen.width * _textureRatio);
      int _textureHeight = (int)(Screen.height * _textureRatio);
      int _textureFPS = 12;
      
      mNextWebCamTexture = new WebCamTexture(_webCamDeviceName,
          _textureWidth,
          _textureHeight,
          _textureFPS);
      Debug.LogWarning("WebCamTexture: fore-" + pIsForeCamera +
          ", (" + _textureWidth + ", " + _textureHeight + "), fps-" + _textureFPS);
    }

    if (mNextWebCamTexture != null)
    {
      mNextWebCamTexture.Play();
      // Before a camera starts delivering frames the texture reports a tiny placeholder size, so
      // sizes under 64 mean not ready yet. A camera that fails to start (no permission, device
      // busy) stops playing, and the wait ends without its frames.
      while (mNextWebCamTexture.isPlaying &&
          (mNextWebCamTexture.width < 64 ||
          mNextWebCamTexture.height < 64))
      {
        yield return new WaitForEndOfFrame();
      }
    }

    // Set even when no texture was created, which lets the waiting switch continue.
    mNextTextureIsReady = true;
  }
  #endregion
}
