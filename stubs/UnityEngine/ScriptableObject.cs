// Stand-in for UnityEngine.ScriptableObject (Unity is not available here): a data asset whose
// serialized fields Instantiate copies.

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }
    }
}
