using UnityEngine;

public class ExpansionDownloadSceneManager : MonoBehaviour
{
  private UITexture mBgUiTexture;

  // Use this for initialization
  void Start()
  {
    InitUI();
  }

  void OnDestroy()
  {
    CleanUI();
  }

  private void StartGame()
  {
    // Loads the scene at build index 1.
    Application.LoadLevel(1);
  }

  private void ExitGame()
  {
    Application.Quit();
  }

  #region Init and Clean UI
  private void InitUI()
  {
    mBgUiTexture = GetComponentInChildren<UITexture>();
    if (mBgUiTexture == null)
    {
      return;
    }

    // Stretches the texture widget to the full screen, then crops the texture's UVs so it fills
    // the screen without distortion.
    mBgUiTexture.width = Screen.width;
    mBgUiTexture.height = Screen.height;
    mBgUiTexture.transform.localScale = Vector3.one;

    Texture _texture = mBgUiTexture.mainTexture;
    float _uiRatio = Mathf.Abs((float)mBgUiTexture.width / mBgUiTexture.height);
    float _texRatio = (float)_texture.width / _texture.height;
    if (_uiRatio > _texRatio)
    {
      // The UI is wider than the texture, so we need to modify the texture,
      // by zooming it on vertical.
      float _yRatio = _texRatio / _uiRatio;
      // Example: screen 16:9 (1.78) and texture 4:3 (1.33) give _yRatio 0.75, so the middle 75% of
      // the texture height is shown, starting at 0.125.
      mBgUiTexture.uvRect = new Rect(0, (1 - _yRatio) / 2, 1, _yRatio);
    }
    else
    {
      // The UI is higher than the texture, so we need to modify the texture,
      // by zooming it on horizontal.
      float _xRatio = _uiRatio / _texRatio;
      mBgUiTexture.uvRect = new Rect((1 - _xRatio) / 2, 0, _xRatio, 1);
    }
  }

  /// <summary>
  /// Frees the background texture when the scene goes; the widget reference is cleared first so
  /// nothing draws an unloaded texture.
  /// </summary>
  private void CleanUI()
  {
    if (mBgUiTexture == null)
    {
      return;
    }
    
    Texture _texture = mBgUiTexture.mainTexture;
    mBgUiTexture.mainTexture = null;

    Resources.UnloadAsset(_texture);
  }
  #endregion
}
