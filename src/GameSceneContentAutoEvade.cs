using UnityEngine;

/// <summary>
/// Put on a panel: while the panel shows, the content root moves aside (horizontally, vertically or
/// both) so the panel does not cover it, and moves back when the panel hides.
/// </summary>
public class GameSceneContentAutoEvade : MonoBehaviour
{
    public bool evadedHorizontally = true;
    public bool evadedVertically = false;

    private Transform mEvadedRootTrans;

    public Transform EvadedRootTrans
    {
        set { mEvadedRootTrans = value; }
    }

    // later (issue 4): while this panel shows, move mEvadedRootTrans out from under it in the
    // allowed directions, and back to its place when it hides.
}
