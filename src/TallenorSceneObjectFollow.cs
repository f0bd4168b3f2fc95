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

    // This object's place seen from the followed point: how far, how far round the up axis
    // (degrees, 0 along +z) and how high above the horizon (degrees).
    private float mDistance;
    private float mAzimuthAngle;
    private float mElevationAngle;
    private bool mPlaceIsTaken;

    #region Mono Life Cycle
    void OnEnable()
    {
        // Whoever places this object while it is off, or in the frame it is turned on, decides
        // where following starts.
        mPlaceIsTaken = false;
    }

    void LateUpdate()
    {
        if (mFollowTargetTrans == null)
            return;

        if (!mPlaceIsTaken)
            TakeCurrentPlace();

        Vector3 followPoint = FollowPoint;
        float azimuth = mAzimuthAngle * Mathf.Deg2Rad;
        float elevation = mElevationAngle * Mathf.Deg2Rad;
        Vector3 direction = new Vector3(Mathf.Sin(azimuth) * Mathf.Cos(elevation), Mathf.Sin(elevation), Mathf.Cos(azimuth) * Mathf.Cos(elevation));

        // Geometry of the obstruction layers between the point and this object brings it nearer.
        float distance = mDistance;
        RaycastHit hitInfo;
        if (obstructionLayerMask != 0 && Physics.Raycast(followPoint, direction, out hitInfo, distance, obstructionLayerMask))
        {
            distance = hitInfo.distance;
        }

        transform.position = followPoint + direction * distance;
        transform.LookAt(followPoint);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// The point looked at is the target's position plus pOffset.
    /// </summary>
    public void SetFollowTarget(Transform pTargetTrans, Vector3 pOffset)
    {
        mFollowTargetTrans = pTargetTrans;
        mFollowOffset = pOffset;

        TakeCurrentPlace();
    }

    /// <summary>
    /// Turns around the target by pDelta.x degrees and tilts by pDelta.y degrees, the elevation
    /// kept within its limits.
    /// </summary>
    public void Rotate(Vector2 pDelta)
    {
        mAzimuthAngle = TallenorGlobalDefs.WrapAngle(mAzimuthAngle + pDelta.x);
        mElevationAngle = Mathf.Clamp(mElevationAngle + pDelta.y, rotationElevationAngleMin, rotationElevationAngleMax);
    }

    /// <summary>
    /// Moves farther by pDelta (nearer when negative), within the distance limits.
    /// </summary>
    public void Zoom(float pDelta)
    {
        mDistance = Mathf.Clamp(mDistance + pDelta, followDistanceMin, followDistanceMax);
    }
    #endregion

    private Vector3 FollowPoint
    {
        get { return mFollowTargetTrans.position + mFollowOffset; }
    }

    /// <summary>
    /// The distance and angles of this object's current place, within the limits.
    /// </summary>
    private void TakeCurrentPlace()
    {
        if (mFollowTargetTrans == null)
            return;

        mPlaceIsTaken = true;

        Vector3 offset = transform.position - FollowPoint;
        float length = offset.magnitude;

        mDistance = Mathf.Clamp(length, followDistanceMin, followDistanceMax);
        mAzimuthAngle = Mathf.Atan2(offset.x, offset.z) * Mathf.Rad2Deg;
        mElevationAngle = Mathf.Clamp((length > 0f ? Mathf.Asin(offset.y / length) * Mathf.Rad2Deg : 0f), rotationElevationAngleMin, rotationElevationAngleMax);
    }
}
