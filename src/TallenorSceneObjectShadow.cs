using UnityEngine;

/// <summary>
/// A ground shadow that follows a root bone on the ground: it takes the bone's x and z and keeps
/// its own height.
/// </summary>
public class TallenorSceneObjectShadow : MonoBehaviour
{
    public Transform followingRootTrans;

    private void LateUpdate()
    {
        // After the animation has moved the bone this frame.
        if (followingRootTrans == null)
        {
            return;
        }
        Vector3 pos = followingRootTrans.position;
        pos.y = transform.position.y;
        transform.position = pos;
    }
}
