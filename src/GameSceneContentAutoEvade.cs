using UnityEngine;

/// <summary>
/// Put on a panel: while the panel shows, the content root moves aside (horizontally, vertically or
/// both) so the panel does not cover it, and moves back when the panel hides. The content goes to
/// the middle of the part of the screen that the panel's clipped region leaves free. Only the
/// offset it adds is taken back, so moves made meanwhile by others stay.
/// </summary>
public class GameSceneContentAutoEvade : MonoBehaviour
{
    public bool evadedHorizontally = true;
    public bool evadedVertically = false;

    private Transform mEvadedRootTrans;

    private const float EvadeDuration = 0.25f;

    private UIDressPanel mPanel;
    private bool mIsEvaded;
    // the world offset now added to the root, and the one it glides to
    private Vector3 mEvadeOffset = Vector3.zero;
    private Vector3 mEvadeTargetOffset = Vector3.zero;
    private Vector3 mEvadeStartOffset = Vector3.zero;
    private float mEvadeTime = EvadeDuration;

    public Transform EvadedRootTrans
    {
        set { mEvadedRootTrans = value; }
    }

    private void Start()
    {
        mPanel = GetComponent<UIDressPanel>();
    }

    private void Update()
    {
        if (mPanel == null || mEvadedRootTrans == null)
        {
            return;
        }

        // The panel's place is known once it is shown (an appear clip has moved it in), so the
        // root moves aside then, and back as soon as the panel starts to leave.
        bool lShouldEvade = mPanel.IsShowed;
        if (lShouldEvade != mIsEvaded)
        {
            mIsEvaded = lShouldEvade;
            mEvadeStartOffset = mEvadeOffset;
            mEvadeTargetOffset = mIsEvaded ? EvadeOffset() : Vector3.zero;
            mEvadeTime = 0f;
        }

        if (mEvadeTime < EvadeDuration)
        {
            mEvadeTime = Mathf.Min(mEvadeTime + Time.deltaTime, EvadeDuration);
            Vector3 lOffset = Vector3.Lerp(mEvadeStartOffset, mEvadeTargetOffset, mEvadeTime / EvadeDuration);
            mEvadedRootTrans.position += lOffset - mEvadeOffset;
            mEvadeOffset = lOffset;
        }
    }

    /// <summary>
    /// How far the root must move (world space) so that it stands in the middle of the screen
    /// part beside the panel: right of a panel on the left half, left of one on the right half,
    /// and likewise up or down.
    /// </summary>
    private Vector3 EvadeOffset()
    {
        UIPanel lClipPanel = GetComponentInChildren<UIPanel>();
        Camera lUiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        Camera lMainCamera = Camera.main;
        if (lClipPanel == null || lUiCamera == null || lMainCamera == null)
        {
            return Vector3.zero;
        }

        // the clipped region's corners on the screen
        Vector4 lRegion = lClipPanel.baseClipRegion;
        Transform lPanelTrans = lClipPanel.transform;
        Vector3 lMin = lUiCamera.WorldToScreenPoint(lPanelTrans.TransformPoint(new Vector3(lRegion.x - lRegion.z / 2f, lRegion.y - lRegion.w / 2f, 0f)));
        Vector3 lMax = lUiCamera.WorldToScreenPoint(lPanelTrans.TransformPoint(new Vector3(lRegion.x + lRegion.z / 2f, lRegion.y + lRegion.w / 2f, 0f)));

        Vector3 lRootPos = mEvadedRootTrans.position - mEvadeOffset;
        Vector3 lRootScreenPos = lMainCamera.WorldToScreenPoint(lRootPos);
        Vector3 lTargetScreenPos = lRootScreenPos;
        if (evadedHorizontally)
        {
            bool lPanelOnLeft = (lMin.x + lMax.x) / 2f < Screen.width / 2f;
            lTargetScreenPos.x = lPanelOnLeft ? (lMax.x + Screen.width) / 2f : lMin.x / 2f;
        }
        if (evadedVertically)
        {
            bool lPanelOnBottom = (lMin.y + lMax.y) / 2f < Screen.height / 2f;
            lTargetScreenPos.y = lPanelOnBottom ? (lMax.y + Screen.height) / 2f : lMin.y / 2f;
        }

        Vector3 lFrom = TallenorGlobalDefs.GetWorldPos(lMainCamera, lRootScreenPos, lRootPos.z);
        Vector3 lTo = TallenorGlobalDefs.GetWorldPos(lMainCamera, lTargetScreenPos, lRootPos.z);
        return lTo - lFrom;
    }
}
