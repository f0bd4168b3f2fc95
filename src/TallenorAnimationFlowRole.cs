using UnityEngine;

/// <summary>
/// A role that an animation flow plays clips on: its object and the name of its root bone.
/// </summary>
public class TallenorAnimationFlowRole
{
    private GameObject mRoleObject;
    // read by the flow controller (later, issue 8)
    private string mRootBoneName;

    public TallenorAnimationFlowRole(GameObject pRoleObject, string pRootBoneName)
    {
        mRoleObject = pRoleObject;
        mRootBoneName = pRootBoneName;
    }

    public GameObject RoleObject
    {
        get { return mRoleObject; }
    }
}
