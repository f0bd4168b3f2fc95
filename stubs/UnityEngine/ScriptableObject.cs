// Stand-in for UnityEngine.ScriptableObject (Unity is not available here): a data asset whose
// serialized fields Instantiate copies.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static ScriptableObject CreateInstance(string pClassName)
        {
            foreach (System.Reflection.Assembly tAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type tType = tAssembly.GetType(pClassName, false);
                if (tType != null && typeof(ScriptableObject).IsAssignableFrom(tType)) return CreateInstance(tType);
            }
            Debug.LogWarning("Instance of " + pClassName + " couldn't be created because there is no script with that name.");
            return null;
        }

        public static ScriptableObject CreateInstance(Type pType)
        {
            ScriptableObject tInstance = (ScriptableObject)Serialization.CreateInstance(pType);
            tInstance.name = string.Empty;
            return tInstance;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
