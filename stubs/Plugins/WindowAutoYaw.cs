// Stand-in for NGUI's example script WindowAutoYaw (not available here): a behaviour that the game
// only switches on and off.
using UnityEngine;

public class WindowAutoYaw : MonoBehaviour
{
}
