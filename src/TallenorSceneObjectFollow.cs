using UnityEngine;

/// <summary>
/// An orbit camera: keeps this object looking at a target from a distance, turned and zoomed by
/// the user within limits, and kept clear of the obstruction layers.
/// </summary>
public class TallenorSceneObjectFollow : MonoBehaviour
{
    public float followDistanceMin = 10f;
    public float followDistanceMax = 100f;
    public float rotationElevationAngleMin = 0f;
    public float rotationElevationAngleMax = 85f;
    public int obstructionLayerMask = 0;

    private Transform mFollowTargetTrans;
    private Vector3 mFollowOffset;

    /// <summary>
    /// The point looked at is the target's position plus pOffset.
    /// </summary>
    public void SetFollowTarget(Transform pTargetTrans, Vector3 pOffset)
    {
        mFollowTargetTrans = pTargetTrans;
        mFollowOffset = pOffset;
        // later (issue 8): take the current distance and angles from this object's place.
    }

    public void Rotate(Vector2 pDelta)
    {
        // later (issue 8): turn around the target by pDelta.x and tilt by pDelta.y, the elevation
        // kept within its limits.
    }

    public void Zoom(float pDelta)
    {
        // later (issue 8): move nearer or farther by pDelta, within the distance limits.
    }

    // later (issue 8): LateUpdate places this object at its distance and angles from the target,
    // nearer where obstructionLayerMask geometry is in between, and looks at the target.
}
