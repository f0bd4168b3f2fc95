using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A content appended to the roles while an idle animation plays: a Resources prefab (such as a
/// particle system), and for each part or role name the bone names it attaches to.
/// </summary>
public class TallenorRoleIdleAnimAppendContentData
{
    // read by the idle player (later, issue 4)
    private string mAppendClassName;
    private Dictionary<string, string[]> mParams;

    public TallenorRoleIdleAnimAppendContentData(string appendClassName, Dictionary<string, string[]> params_Dict)
    {
        mAppendClassName = appendClassName;
        mParams = params_Dict;
    }
}
