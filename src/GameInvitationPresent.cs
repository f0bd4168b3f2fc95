using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Put on the daily present prefab: shows the present of invitations, gives them, and calls back
/// when the user closes it.
/// </summary>
public class GameInvitationPresent : MonoBehaviour
{
    #region Inspector Settings
    // Present Popup
    public UIDressPanel presentPanel;
    public UILabel countLabel;

    // Seconds the popup stays fully shown before it closes by itself
    public float showMaxTime = 2.0f;
    #endregion

    private bool mIsPresenting = false;

    #region Public Methods
    /// <summary>
    /// pAppearPos is relative to the UI root.
    /// </summary>
    public IEnumerator PresentInvitation(int pCount, Vector3 pAppearPos, Action pOnClosed)
    {
        GameMainController gameController = GameMainController.SharedController;

        // ScreenPopupIsShowing is shared, so the present waits until no other popup is open.
        while (gameController.ScreenPopupIsShowing)
        {
            yield return new WaitForEndOfFrame();
        }
        gameController.ScreenPopupIsShowing = true;

        // The invitations are given before the popup shows, so they are kept even if it is cut
        // short. GameData saves the new count with its check at once.
        GameData.SharedData.InvitationAddRemainingTimes(pCount);

        // The present joins the screen's UI at the appear position.
        Transform screenRootTrans = gameController.ScreenRootTrans;
        transform.parent = screenRootTrans;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.position = screenRootTrans.position + pAppearPos;

        countLabel.text = "+" + pCount;

        // The mask collider and a dark dim route clicks outside the popup to OnMaskClicked.
        gameController.MainScreenMask.ColliderEnabled = true;
        gameController.ScreenFadeMask(new Color(0f, 0f, 0f, 0.75f), 0.3f);
        gameController.MainScreenMask.onMaskClicked += OnMaskClicked;

        mIsPresenting = true;
        presentPanel.Appear();

        // Time is counted only while the panel is fully shown, not during its appear animation.
        float showTime = showMaxTime;
        while (!presentPanel.IsHided)
        {
            yield return new WaitForEndOfFrame();

            if (presentPanel.IsShowed)
            {
                showTime -= Time.deltaTime;
                if (showTime <= 0f)
                {
                    ClosePopup();
                }
            }
        }
        mIsPresenting = false;

        gameController.MainScreenMask.onMaskClicked -= OnMaskClicked;
        gameController.ScreenFadeMask(Color.clear, 0.3f);
        gameController.MainScreenMask.ColliderEnabled = false;
        gameController.ScreenPopupIsShowing = false;

        if (pOnClosed != null)
        {
            pOnClosed();
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// True when the back event was handled.
    /// </summary>
    public bool ProcessBackEvent()
    {
        // Back is taken by the present while it is up, and closes it once it is fully shown.
        if (!mIsPresenting)
        {
            return false;
        }

        ClosePopup();
        return true;
    }
    #endregion

    #region Private Methods
    private void OnMaskClicked()
    {
        ClosePopup();
    }

    private void ClosePopup()
    {
        // Clicks while the panel is appearing or disappearing are ignored.
        if (!presentPanel.IsShowed)
        {
            return;
        }

        presentPanel.Disappear();
    }
    #endregion
}
