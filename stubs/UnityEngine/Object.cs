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

        public static void DontDestroyOnLoad(Object pTarget)
        {
            GameObject tGo = pTarget as GameObject;
            if (tGo == null && pTarget is Component) tGo = ((Component)pTarget).gameObject;
            if (tGo != null) tGo.mKeptOnLoad = true;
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
}
