using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A content appended to the roles while an idle animation plays: a Resources prefab (such as a
/// particle system), and for each part or role name the bone names it attaches to.
/// </summary>
public class TallenorRoleIdleAnimAppendContentData
{
    private string mAppendClassName;
    private Dictionary<string, string[]> mParams;

    public TallenorRoleIdleAnimAppendContentData(string appendClassName, Dictionary<string, string[]> params_Dict)
    {
        mAppendClassName = appendClassName;
        mParams = params_Dict;
    }

    public string AppendClassName
    {
        get { return mAppendClassName; }
    }

    /// <summary>
    /// Part or role name to the names of the bones the content attaches to.
    /// </summary>
    public Dictionary<string, string[]> Params
    {
        get { return mParams; }
    }
}
