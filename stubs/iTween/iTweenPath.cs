// Stand-in for iTween's iTweenPath (iTween is not available here): a named list of points that a
// level holds; GetPath gives the points of the enabled path of that name (names match in any case),
// or null.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = string.Empty;
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string pRequestedName)
    {
        foreach (iTweenPath tPath in FindObjectsOfType(typeof(iTweenPath)))
        {
            if (tPath.isActiveAndEnabled && string.Equals(tPath.pathName, pRequestedName, System.StringComparison.OrdinalIgnoreCase))
            {
                return tPath.nodes.ToArray();
            }
        }
        return null;
    }
}
