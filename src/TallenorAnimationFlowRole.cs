using UnityEngine;

/// <summary>
/// A role that an animation flow plays clips on: its object and the name of its root bone.
/// </summary>
public class TallenorAnimationFlowRole
{
    private GameObject mRoleObject;
    private string mRootBoneName;
    private Transform mRootBoneTrans;

    public TallenorAnimationFlowRole(GameObject pRoleObject, string pRootBoneName)
    {
        mRoleObject = pRoleObject;
        mRootBoneName = pRootBoneName;
    }

    public GameObject RoleObject
    {
        get { return mRoleObject; }
    }

    /// <summary>
    /// The transform named as the root bone below the role object (hidden ones too), found once;
    /// the role object itself when there is no such bone.
    /// </summary>
    public Transform RootBoneTrans
    {
        get
        {
            if (mRootBoneTrans == null && mRoleObject != null)
            {
                foreach (Transform t in mRoleObject.GetComponentsInChildren<Transform>(true))
                {
                    if (t.name == mRootBoneName)
                    {
                        mRootBoneTrans = t;
                        break;
                    }
                }
                if (mRootBoneTrans == null)
                {
                    mRootBoneTrans = mRoleObject.transform;
                }
            }
            return mRootBoneTrans;
        }
    }
}
