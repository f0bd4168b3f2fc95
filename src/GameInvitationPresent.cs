using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Put on the daily present prefab: shows the present of invitations, gives them, and calls back
/// when the user closes it.
/// </summary>
public class GameInvitationPresent : MonoBehaviour
{
    /// <summary>
    /// pAppearPos is relative to the UI root.
    /// </summary>
    public IEnumerator PresentInvitation(int pCount, Vector3 pAppearPos, Action pOnClosed)
    {
        // later (issue 5): show the popup with pCount at pAppearPos, give the invitations through
        // GameData.InvitationAddRemainingTimes, wait for the user to close it, then call pOnClosed
        // and destroy this object.
        yield break;
    }

    /// <summary>
    /// True when the back event was handled.
    /// </summary>
    public bool ProcessBackEvent()
    {
        // later (issue 5): close the popup.
        return false;
    }
}
