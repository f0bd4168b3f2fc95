// Part of the UnityEngine stand-in (Unity is not available here): Unity's serialization rules,
// which decide what Instantiate copies and what a prefab file (Resources, see PrefabLoader) may set.
// A field is serialized when it is public or marked [SerializeField], not static, readonly or
// [NonSerialized], and its type is a primitive, string, enum, a UnityEngine.Object, a
// [Serializable] class or struct, or an array or List<T> of those.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> sFieldCache = new Dictionary<Type, FieldInfo[]>();

        public static FieldInfo[] SerializedFields(Type pType)
        {
            FieldInfo[] tFields;
            if (sFieldCache.TryGetValue(pType, out tFields)) return tFields;
            List<FieldInfo> tFound = new List<FieldInfo>();
            List<Type> tChain = new List<Type>();
            for (Type tType = pType; tType != null && tType != typeof(object) && tType != typeof(Object); tType = tType.BaseType)
            {
                tChain.Insert(0, tType);
            }
            foreach (Type tType in tChain)
            {
                foreach (FieldInfo tField in tType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (tField.IsInitOnly || tField.IsNotSerialized) continue;
                    if (!tField.IsPublic && !Attribute.IsDefined(tField, typeof(SerializeField))) continue;
                    if (!IsSerializableType(tField.FieldType)) continue;
                    tFound.Add(tField);
                }
            }
            tFields = tFound.ToArray();
            sFieldCache[pType] = tFields;
            return tFields;
        }

        public static bool IsSerializableType(Type pType)
        {
            if (pType.IsPrimitive || pType.IsEnum || pType == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(pType)) return true;
            if (pType.IsArray) return pType.GetArrayRank() == 1 && IsSerializableElement(pType.GetElementType());
            if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(pType.GetGenericArguments()[0]);
            if (pType.IsGenericType || pType.IsInterface || typeof(Delegate).IsAssignableFrom(pType)) return false;
            return pType.IsSerializable && pType != typeof(object) && !typeof(IDictionary).IsAssignableFrom(pType);
        }

        private static bool IsSerializableElement(Type pType)
        {
            if (pType.IsArray) return false;
            if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>)) return false;
            return IsSerializableType(pType);
        }

        /// <summary>A new instance as Unity's deserializer makes it: the parameterless constructor if any.</summary>
        public static object CreateInstance(Type pType)
        {
            if (pType.IsValueType) return Activator.CreateInstance(pType);
            ConstructorInfo tCtor = pType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (tCtor != null) return tCtor.Invoke(null);
            return FormatterServices.GetUninitializedObject(pType);
        }
    }

    /// <summary>
    /// Instantiate: a deep copy of a hierarchy with its components' serialized fields; references
    /// into the copied hierarchy point into the copy, others (assets, scene objects) stay.
    /// </summary>
    internal static class ObjectCloner
    {
        private class IdentityComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object pA, Object pB) { return ReferenceEquals(pA, pB); }
            public int GetHashCode(Object pObject) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(pObject); }
        }

        public static Object Clone(Object pOriginal)
        {
            GameObject tGo = pOriginal as GameObject;
            Component tComponent = pOriginal as Component;
            if (tGo == null && tComponent == null) return pOriginal.CloneAsset();

            Dictionary<Object, Object> tMap = new Dictionary<Object, Object>(new IdentityComparer());
            GameObject tSource = tGo ?? tComponent.gameObject;
            GameObject tCopy = CopyHierarchy(tSource, null, tMap);
            tCopy.name = tSource.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> tPair in new List<KeyValuePair<Object, Object>>(tMap))
            {
                if (tPair.Key is Component && !(tPair.Key is Transform))
                {
                    CopySerializedFields(tPair.Key, tPair.Value, tMap);
                }
            }
            if (tCopy.activeInHierarchy) Engine.ActivateHierarchy(tCopy);
            return tGo != null ? (Object)tCopy : tMap[tComponent];
        }

        private static GameObject CopyHierarchy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
        {
            GameObject tCopy = new GameObject(pSource.name, false);
            tCopy.tag = pSource.tag;
            tCopy.layer = pSource.layer;
            tCopy.mActiveSelf = pSource.mActiveSelf;
            pMap[pSource] = tCopy;

            Transform tTrans = tCopy.mTransform;
            tTrans.m_LocalPosition = pSource.mTransform.m_LocalPosition;
            tTrans.m_LocalRotation = pSource.mTransform.m_LocalRotation;
            tTrans.m_LocalScale = pSource.mTransform.m_LocalScale;
            if (pParent != null)
            {
                tTrans.mParent = pParent;
                pParent.mChildren.Add(tTrans);
            }
            pMap[pSource.mTransform] = tTrans;

            foreach (Component tComponent in pSource.mComponents)
            {
                if (tComponent is Transform || tComponent.mDestroyed) continue;
                Component tNew = (Component)Activator.CreateInstance(tComponent.GetType(), true);
                tCopy.AttachComponent(tNew);
                pMap[tComponent] = tNew;
            }
            foreach (Transform tChild in pSource.mTransform.mChildren)
            {
                if (tChild.mDestroyed) continue;
                CopyHierarchy(tChild.mGameObject, tTrans, pMap);
            }
            return tCopy;
        }

        public static void CopySerializedFields(object pSource, object pTarget, Dictionary<Object, Object> pMap)
        {
            foreach (FieldInfo tField in Serialization.SerializedFields(pSource.GetType()))
            {
                tField.SetValue(pTarget, CopyValue(tField.GetValue(pSource), pMap, 0));
            }
        }

        private static object CopyValue(object pValue, Dictionary<Object, Object> pMap, int pDepth)
        {
            if (pValue == null) return null;
            Object tObject = pValue as Object;
            if (!ReferenceEquals(tObject, null))
            {
                Object tMapped;
                if (pMap != null && pMap.TryGetValue(tObject, out tMapped)) return tMapped;
                return tObject;
            }
            Type tType = pValue.GetType();
            if (tType.IsPrimitive || tType.IsEnum || pValue is string) return pValue;
            if (pDepth > 10) return null;
            Array tArray = pValue as Array;
            if (tArray != null)
            {
                Array tNewArray = Array.CreateInstance(tType.GetElementType(), tArray.Length);
                for (int i = 0; i < tArray.Length; ++i) tNewArray.SetValue(CopyValue(tArray.GetValue(i), pMap, pDepth + 1), i);
                return tNewArray;
            }
            if (tType.IsGenericType && tType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList tNewList = (IList)Activator.CreateInstance(tType);
                foreach (object tItem in (IList)pValue) tNewList.Add(CopyValue(tItem, pMap, pDepth + 1));
                return tNewList;
            }
            // A struct is returned as a whole here, so any object reference inside a serialized
            // struct keeps pointing into the original hierarchy. Unity's Instantiate remaps such
            // references to the copy, as it does for any other serialized field.
            if (tType.IsValueType) return pValue;
            if (!tType.IsSerializable) return pValue;
            object tCopy = Serialization.CreateInstance(tType);
            foreach (FieldInfo tField in Serialization.SerializedFields(tType))
            {
                tField.SetValue(tCopy, CopyValue(tField.GetValue(pValue), pMap, pDepth + 1));
            }
            return tCopy;
        }
    }
}
