// Stand-in for UnityEngine.Object (Unity is not available here): names, ids, Unity's null rule
// (a destroyed object equals null and is false), Instantiate as a deep copy, Destroy at the end of
// the frame and DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextInstanceId = 1;

        private string mName = string.Empty;
        internal int mInstanceId;
        internal bool mDestroyed;
        internal bool mDestroyScheduled;

        public Object()
        {
            mInstanceId = NextInstanceId();
        }

        internal static int NextInstanceId()
        {
            return sNextInstanceId++;
        }

        /// <summary>
        /// Instantiate of an asset that is not a GameObject or Component: a copy of its serialized
        /// state. Assets with more state (a Material's properties) override this.
        /// </summary>
        internal virtual Object CloneAsset()
        {
            Object tCopy = (Object)MemberwiseClone();
            tCopy.mInstanceId = NextInstanceId();
            tCopy.mDestroyScheduled = false;
            ObjectCloner.CopySerializedFields(this, tCopy, null);
            tCopy.name = name + "(Clone)";
            return tCopy;
        }

        public virtual string name
        {
            get { return mName; }
            set { mName = value ?? string.Empty; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return mInstanceId;
        }

        internal static bool IsAlive(Object pObject)
        {
            return !ReferenceEquals(pObject, null) && !pObject.mDestroyed;
        }

        public static bool operator ==(Object pA, Object pB)
        {
            bool tAliveA = IsAlive(pA);
            bool tAliveB = IsAlive(pB);
            if (!tAliveA || !tAliveB)
            {
                return tAliveA == tAliveB;
            }
            return ReferenceEquals(pA, pB);
        }

        public static bool operator !=(Object pA, Object pB)
        {
            return !(pA == pB);
        }

        public static implicit operator bool(Object pObject)
        {
            return IsAlive(pObject);
        }

        public override bool Equals(object pOther)
        {
            Object tOther = pOther as Object;
            if (tOther == null && pOther != null) return false;
            return this == tOther;
        }

        public override int GetHashCode()
        {
            return mInstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object pOriginal)
        {
            if (!IsAlive(pOriginal))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return ObjectCloner.Clone(pOriginal);
        }

        public static Object Instantiate(Object pOriginal, Vector3 pPosition, Quaternion pRotation)
        {
            Object tClone = Instantiate(pOriginal);
            Transform tTrans = tClone is GameObject ? ((GameObject)tClone).transform
                             : tClone is Component ? ((Component)tClone).transform : null;
            if (tTrans != null)
            {
                tTrans.position = pPosition;
                tTrans.rotation = pRotation;
            }
            return tClone;
        }

        public static void Destroy(Object pObject)
        {
            Destroy(pObject, 0f);
        }

        public static void Destroy(Object pObject, float pDelay)
        {
            if (!IsAlive(pObject)) return;
            Engine.ScheduleDestroy(pObject, pDelay);
        }

        public static void DestroyObject(Object pObject)
        {
            Destroy(pObject, 0f);
        }

        public static void DestroyObject(Object pObject, float pDelay)
        {
            Destroy(pObject, pDelay);
        }

        public static void DestroyImmediate(Object pObject)
        {
            if (!IsAlive(pObject)) return;
            Engine.DestroyNow(pObject);
        }

        public static void DestroyImmediate(Object pObject, bool pAllowDestroyingAssets)
        {
            DestroyImmediate(pObject);
        }

        public static void DontDestroyOnLoad(Object pTarget)
        {
            GameObject tGo = pTarget as GameObject;
            if (tGo == null && pTarget is Component) tGo = ((Component)pTarget).gameObject;
            if (tGo != null) tGo.mKeptOnLoad = true;
        }

        public static Object FindObjectOfType(Type pType)
        {
            Object[] tFound = FindObjectsOfType(pType);
            return tFound.Length > 0 ? tFound[0] : null;
        }

        public static Object[] FindObjectsOfType(Type pType)
        {
            List<Object> tFound = new List<Object>();
            foreach (GameObject tGo in Engine.SceneObjects)
            {
                if (!tGo.activeInHierarchy) continue;
                if (pType.IsInstanceOfType(tGo)) tFound.Add(tGo);
                foreach (Component tComp in tGo.mComponents)
                {
                    if (pType.IsInstanceOfType(tComp)) tFound.Add(tComp);
                }
            }
            return tFound.ToArray();
        }

        /// <summary>
        /// Called once when the object is destroyed; GameObject and Component add their own work.
        /// </summary>
        internal virtual void OnObjectDestroyed()
        {
            mDestroyed = true;
        }
    }

    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSave = 4,
        NotEditable = 8,
        HideAndDontSave = 13,
    }
}
