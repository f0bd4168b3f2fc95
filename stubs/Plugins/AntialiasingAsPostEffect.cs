// Stand-in for Unity Standard Assets' AntialiasingAsPostEffect (not available here): an image
// effect on a camera; nothing is drawn, so it does nothing.
using UnityEngine;

[AddComponentMenu("Image Effects/Antialiasing (Fullscreen)")]
public class AntialiasingAsPostEffect : MonoBehaviour
{
}
