// Stand-in for NGUI's example script WindowAutoYaw (not available here): a behaviour that the game
// only switches on and off.
using UnityEngine;

public class WindowAutoYaw : MonoBehaviour
{
    // later: yaw the object as NGUI's example does, if the game needs it
}
