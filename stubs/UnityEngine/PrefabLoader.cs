// Part of the UnityEngine stand-in (Unity is not available here): reads a prefab written as JSON
// (Assets/Resources/<name>.prefab) into a template GameObject, and fills any object's serialized
// fields from JSON (the same rules serve the dress bundles' main assets).
//
// Prefab: { "name", "tag", "layer", "active", "position": [x,y,z], "rotation": [x,y,z] (Euler
// degrees), "scale": [x,y,z], "components": [ { "type": "TypeName", field: value, ... } ],
// "children": [ prefab, ... ] }. Fields left out keep their initializers; a component may also set
// a public property of a stand-in (e.g. "spriteName").
// Values: numbers, booleans and strings; enums by name; vectors as arrays ([x,y,z], values left
// out are 0), a quaternion as Euler angles [x,y,z]; arrays and lists as arrays; [Serializable]
// classes as objects (a "type" key picks a subclass). A UnityEngine.Object field takes "#" (the prefab's
// root) or "#path/to/child" (an object of this prefab; a component-typed field gets that object's
// component), any other string is a Resources name loaded with the field's type, and an object
// makes a new asset of the field's type (or its "type") with those fields, such as an
// AnimationClip {"name": "in", "length": 0.5}, or, for a GameObject or component field, a prefab
// written in place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        private class Context
        {
            public GameObject root;
            public string source;
        }

        private static readonly Dictionary<string, Type> sTypeCache = new Dictionary<string, Type>();

        /// <summary>The template GameObject described by a prefab file; it is an asset, outside the scene.</summary>
        public static GameObject Load(string pFilePath, string pDefaultName)
        {
            return BuildTemplate(JObject.Parse(File.ReadAllText(pFilePath)), pDefaultName, pFilePath);
        }

        private static GameObject BuildTemplate(JObject pJson, string pDefaultName, string pSource)
        {
            Context tContext = new Context { source = pSource };
            List<KeyValuePair<Component, JObject>> tPending = new List<KeyValuePair<Component, JObject>>();
            GameObject tRoot = Build(pJson, null, pDefaultName, tContext, tPending);
            tContext.root = tRoot;
            foreach (KeyValuePair<Component, JObject> tItem in tPending)
            {
                SetMembers(tItem.Key, tItem.Value, tContext);
            }
            foreach (Component tComponent in tRoot.GetComponentsInChildren<Component>(true))
            {
                FillDefaults(tComponent, 0);
            }
            return tRoot;
        }

        /// <summary>A new object of the JSON's "type" (or pType) with its fields filled.</summary>
        public static object ReadObject(JObject pJson, Type pType, string pSource)
        {
            return ReadValue(pJson, pType, new Context { source = pSource });
        }

        public static Type FindType(string pName)
        {
            Type tType;
            if (sTypeCache.TryGetValue(pName, out tType)) return tType;
            foreach (Assembly tAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] tTypes;
                try { tTypes = tAssembly.GetTypes(); }
                catch (ReflectionTypeLoadException tException) { tTypes = tException.Types; }
                foreach (Type tCandidate in tTypes)
                {
                    if (tCandidate == null) continue;
                    if (tCandidate.FullName == pName || (tCandidate.Name == pName && !tCandidate.IsNested))
                    {
                        tType = tCandidate;
                        break;
                    }
                }
                if (tType != null) break;
            }
            sTypeCache[pName] = tType;
            return tType;
        }

        private static GameObject Build(JObject pJson, Transform pParent, string pDefaultName, Context pContext, List<KeyValuePair<Component, JObject>> pPending)
        {
            GameObject tGo = new GameObject((string)pJson["name"] ?? pDefaultName, true);
            if (pJson["tag"] != null) tGo.tag = (string)pJson["tag"];
            if (pJson["layer"] != null) tGo.layer = (int)pJson["layer"];
            if (pJson["active"] != null) tGo.mActiveSelf = (bool)pJson["active"];
            Transform tTrans = tGo.mTransform;
            if (pJson["position"] != null) tTrans.m_LocalPosition = (Vector3)ReadValue(pJson["position"], typeof(Vector3), pContext);
            if (pJson["rotation"] != null) tTrans.m_LocalRotation = (Quaternion)ReadValue(pJson["rotation"], typeof(Quaternion), pContext);
            if (pJson["scale"] != null) tTrans.m_LocalScale = (Vector3)ReadValue(pJson["scale"], typeof(Vector3), pContext);
            if (pParent != null)
            {
                tTrans.mParent = pParent;
                pParent.mChildren.Add(tTrans);
            }

            JArray tComponents = pJson["components"] as JArray;
            if (tComponents != null)
            {
                foreach (JToken tToken in tComponents)
                {
                    JObject tComponentJson = (JObject)tToken;
                    string tTypeName = (string)tComponentJson["type"];
                    Type tType = FindType(tTypeName);
                    if (tType == null || !typeof(Component).IsAssignableFrom(tType))
                    {
                        Debug.LogError(pContext.source + ": unknown component type " + tTypeName);
                        continue;
                    }
                    Component tComponent = tType == typeof(Transform) ? tTrans : (Component)Activator.CreateInstance(tType, true);
                    if (!(tComponent is Transform)) tGo.AttachComponent(tComponent);
                    pPending.Add(new KeyValuePair<Component, JObject>(tComponent, tComponentJson));
                }
            }

            JArray tChildren = pJson["children"] as JArray;
            if (tChildren != null)
            {
                foreach (JToken tChild in tChildren)
                {
                    Build((JObject)tChild, tTrans, "GameObject", pContext, pPending);
                }
            }
            return tGo;
        }

        private static void SetMembers(object pTarget, JObject pJson, Context pContext)
        {
            Type tType = pTarget.GetType();
            foreach (JProperty tProperty in pJson.Properties())
            {
                if (tProperty.Name == "type") continue;
                FieldInfo tField = FindField(tType, tProperty.Name);
                if (tField != null)
                {
                    tField.SetValue(pTarget, ReadValue(tProperty.Value, tField.FieldType, pContext));
                    continue;
                }
                PropertyInfo tSetter = tType.GetProperty(tProperty.Name, BindingFlags.Instance | BindingFlags.Public);
                if (tSetter != null && tSetter.CanWrite)
                {
                    tSetter.SetValue(pTarget, ReadValue(tProperty.Value, tSetter.PropertyType, pContext), null);
                    continue;
                }
                Debug.LogWarning(pContext.source + ": " + tType.Name + " has no field " + tProperty.Name);
            }
        }

        /// <summary>
        /// Unity's rule for what a file leaves out: strings, arrays, lists and serializable classes
        /// are never null (nested classes up to Unity's depth limit).
        /// </summary>
        private static void FillDefaults(object pTarget, int pDepth)
        {
            foreach (FieldInfo tField in Serialization.SerializedFields(pTarget.GetType()))
            {
                if (tField.GetValue(pTarget) != null) continue;
                Type tType = tField.FieldType;
                if (tType == typeof(string)) tField.SetValue(pTarget, string.Empty);
                else if (tType.IsArray) tField.SetValue(pTarget, Array.CreateInstance(tType.GetElementType(), 0));
                else if (tType.IsGenericType) tField.SetValue(pTarget, Activator.CreateInstance(tType));
                else if (!typeof(Object).IsAssignableFrom(tType) && !tType.IsAbstract && pDepth < 7)
                {
                    object tValue = Serialization.CreateInstance(tType);
                    FillDefaults(tValue, pDepth + 1);
                    tField.SetValue(pTarget, tValue);
                }
            }
        }

        private static FieldInfo FindField(Type pType, string pName)
        {
            foreach (FieldInfo tField in Serialization.SerializedFields(pType))
            {
                if (tField.Name == pName) return tField;
            }
            return null;
        }

        private static object ReadValue(JToken pToken, Type pType, Context pContext)
        {
            if (pType == typeof(string)) return (string)pToken;
            if (pType.IsEnum) return Enum.Parse(pType, (string)pToken);
            if (pType.IsPrimitive) return pToken.ToObject(pType);
            if (pType == typeof(Vector3) || pType == typeof(Vector4) || pType == typeof(Quaternion))
            {
                return ReadStruct((JArray)pToken, pType);
            }
            if (pType.IsArray)
            {
                JArray tArray = (JArray)pToken;
                Array tResult = Array.CreateInstance(pType.GetElementType(), tArray.Count);
                for (int i = 0; i < tArray.Count; ++i) tResult.SetValue(ReadValue(tArray[i], pType.GetElementType(), pContext), i);
                return tResult;
            }
            if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type tItemType = pType.GetGenericArguments()[0];
                IList tList = (IList)Activator.CreateInstance(pType);
                foreach (JToken tItem in (JArray)pToken) tList.Add(ReadValue(tItem, tItemType, pContext));
                return tList;
            }
            if (typeof(Object).IsAssignableFrom(pType))
            {
                return ReadObjectReference(pToken, pType, pContext);
            }
            JObject tJson = (JObject)pToken;
            Type tActualType = SubType(tJson, pType, pContext);
            object tValue = Serialization.CreateInstance(tActualType);
            SetMembers(tValue, tJson, pContext);
            FillDefaults(tValue, 0);
            return tValue;
        }

        private static Type SubType(JObject pJson, Type pType, Context pContext)
        {
            string tTypeName = (string)pJson["type"];
            if (string.IsNullOrEmpty(tTypeName)) return pType;
            Type tType = FindType(tTypeName);
            if (tType == null || !pType.IsAssignableFrom(tType))
            {
                Debug.LogError(pContext.source + ": " + tTypeName + " is not a " + pType.Name);
                return pType;
            }
            return tType;
        }

        private static object ReadObjectReference(JToken pToken, Type pType, Context pContext)
        {
            JObject tJson = pToken as JObject;
            if (tJson != null && (pType == typeof(GameObject) || typeof(Component).IsAssignableFrom(pType)))
            {
                // a prefab written in place, such as a dress model inside its bundle
                GameObject tTemplate = BuildTemplate(tJson, "GameObject", pContext.source);
                return pType == typeof(GameObject) ? (object)tTemplate : tTemplate.GetComponent(pType);
            }
            if (tJson != null)
            {
                Type tType = SubType(tJson, pType, pContext);
                Object tAsset = (Object)Serialization.CreateInstance(tType);
                if (tJson["name"] != null) tAsset.name = (string)tJson["name"];
                SetMembers(tAsset, tJson, pContext);
                FillDefaults(tAsset, 0);
                return tAsset;
            }
            string tName = (string)pToken;
            if (string.IsNullOrEmpty(tName)) return null;
            if (tName.StartsWith("#"))
            {
                if (pContext.root == null)
                {
                    Debug.LogError(pContext.source + ": " + tName + " refers into a prefab outside one");
                    return null;
                }
                Transform tTrans = tName.Length == 1 ? pContext.root.mTransform : pContext.root.mTransform.Find(tName.Substring(1));
                if (tTrans == null)
                {
                    Debug.LogError(pContext.source + ": no object at " + tName);
                    return null;
                }
                if (pType == typeof(GameObject) || pType == typeof(Object)) return tTrans.mGameObject;
                Component tComponent = tTrans.mGameObject.GetComponent(pType);
                if (tComponent == null) Debug.LogError(pContext.source + ": " + tName + " has no " + pType.Name);
                return tComponent;
            }
            Object tLoaded = Resources.Load(tName, pType);
            if (tLoaded == null) Debug.LogError(pContext.source + ": no resource " + tName + " (" + pType.Name + ")");
            return tLoaded;
        }

        /// <summary>A vector, or a rotation as Euler angles, written as an array.</summary>
        private static object ReadStruct(JArray pArray, Type pType)
        {
            float[] tValues = new float[4];
            for (int i = 0; i < pArray.Count; ++i) tValues[i] = (float)pArray[i];
            if (pType == typeof(Vector4)) return new Vector4(tValues[0], tValues[1], tValues[2], tValues[3]);
            if (pType == typeof(Quaternion)) return Quaternion.Euler(tValues[0], tValues[1], tValues[2]);
            return new Vector3(tValues[0], tValues[1], tValues[2]);
        }
    }
}
