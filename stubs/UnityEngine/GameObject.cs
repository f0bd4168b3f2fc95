// Stand-in for UnityEngine.GameObject (Unity is not available here): components, tag, layer,
// active state, lookups by name and tag, and SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mKeptOnLoad;
        /// <summary>A template (prefab, bundle asset): outside the scene, no messages.</summary>
        internal bool mIsAsset;
        private string mTag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string pName) : this(pName, false)
        {
        }

        internal GameObject(string pName, bool pIsAsset)
        {
            name = pName;
            mIsAsset = pIsAsset;
            mTransform = new Transform();
            AttachComponent(mTransform);
            if (!pIsAsset) Engine.RegisterObject(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public string tag
        {
            get { return mTag; }
            set { mTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// Any value is stored here; Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform tTrans = mTransform; tTrans != null; tTrans = tTrans.mParent)
                {
                    if (!tTrans.mGameObject.mActiveSelf) return false;
                }
                return !mIsAsset && !mDestroyed;
            }
        }

        public void SetActive(bool pValue)
        {
            if (mActiveSelf == pValue) return;
            bool tWasActive = activeInHierarchy;
            mActiveSelf = pValue;
            bool tIsActive = activeInHierarchy;
            if (tWasActive == tIsActive) return;
            if (tIsActive)
            {
                Engine.ActivateHierarchy(this);
            }
            else
            {
                Engine.DeactivateHierarchy(this);
            }
        }

        public bool CompareTag(string pTag)
        {
            return mTag == pTag;
        }

        #region Components
        internal void AttachComponent(Component pComponent)
        {
            pComponent.mGameObject = this;
            mComponents.Add(pComponent);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type pType)
        {
            if (pType == typeof(Transform)) return mTransform;
            Component tComponent = (Component)Activator.CreateInstance(pType, true);
            AttachComponent(tComponent);
            if (activeInHierarchy)
            {
                Engine.Awaken(tComponent);
            }
            return tComponent;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type pType)
        {
            foreach (Component tComponent in mComponents)
            {
                if (!tComponent.mDestroyed && pType.IsInstanceOfType(tComponent)) return tComponent;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> tFound = new List<T>();
            CollectComponents(typeof(T), tFound);
            return tFound.ToArray();
        }

        private void CollectComponents<T>(Type pType, List<T> pFound)
        {
            foreach (Component tComponent in mComponents)
            {
                if (!tComponent.mDestroyed && pType.IsInstanceOfType(tComponent)) pFound.Add((T)(object)tComponent);
            }
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        /// <summary>
        /// Depth first, itself first; only active objects, as in Unity 4.
        /// </summary>
        public Component GetComponentInChildren(Type pType)
        {
            if (!activeInHierarchy) return null;
            Component tFound = GetComponent(pType);
            if (tFound != null) return tFound;
            foreach (Transform tChild in mTransform.mChildren)
            {
                tFound = tChild.mGameObject.GetComponentInChildren(pType);
                if (tFound != null) return tFound;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool pIncludeInactive)
        {
            List<T> tFound = new List<T>();
            CollectInChildren(typeof(T), pIncludeInactive, tFound);
            return tFound.ToArray();
        }

        private void CollectInChildren<T>(Type pType, bool pIncludeInactive, List<T> pFound)
        {
            if (!pIncludeInactive && !mActiveSelf) return;
            CollectComponents(pType, pFound);
            foreach (Transform tChild in mTransform.mChildren)
            {
                tChild.mGameObject.CollectInChildren(pType, pIncludeInactive, pFound);
            }
        }
        #endregion

        #region Shortcuts
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        #endregion

        #region Messages
        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object, as Unity does; an inactive
        /// object gets nothing.
        /// </summary>
        public void SendMessage(string pMethodName, object pValue, SendMessageOptions pOptions)
        {
            if (!activeInHierarchy) return;
            bool tReceived = false;
            foreach (Component tComponent in mComponents.ToArray())
            {
                MonoBehaviour tBehaviour = tComponent as MonoBehaviour;
                if (tBehaviour == null || tBehaviour.mDestroyed) continue;
                if (Engine.InvokeMessage(tBehaviour, pMethodName, pValue)) tReceived = true;
            }
            if (!tReceived && pOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + pMethodName + " has no receiver! (" + name + ")");
            }
        }
        #endregion

        #region Lookups
        /// <summary>An active object by name.</summary>
        public static GameObject Find(string pName)
        {
            foreach (GameObject tGo in Engine.SceneObjects)
            {
                // Only the whole name is compared; Unity also reads a name containing '/' as a
                // path through the hierarchy.
                if (tGo.name == pName && tGo.activeInHierarchy) return tGo;
            }
            return null;
        }

        public static GameObject FindWithTag(string pTag)
        {
            return FindGameObjectWithTag(pTag);
        }

        public static GameObject FindGameObjectWithTag(string pTag)
        {
            foreach (GameObject tGo in Engine.SceneObjects)
            {
                // A tag that was never defined simply finds nothing here, while Unity throws for
                // an undefined tag.
                if (tGo.mTag == pTag && tGo.activeInHierarchy) return tGo;
            }
            return null;
        }
        #endregion

        internal override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();
            Engine.UnregisterObject(this);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}
