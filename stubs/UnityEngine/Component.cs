// Stand-in for UnityEngine.Component and Behaviour (Unity is not available here): the parts every
// component shares, forwarding to its GameObject.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject == null ? null : mGameObject.mTransform; }
        }

        public override string name
        {
            get { return mGameObject == null ? base.name : mGameObject.name; }
            set { if (mGameObject == null) base.name = value; else mGameObject.name = value; }
        }

        public bool CompareTag(string pTag)
        {
            return mGameObject.CompareTag(pTag);
        }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool pIncludeInactive) { return mGameObject.GetComponentsInChildren<T>(pIncludeInactive); }

        #region Shortcuts
        public Animation animation { get { return mGameObject.animation; } }
        public AudioSource audio { get { return mGameObject.audio; } }
        public Collider collider { get { return mGameObject.collider; } }
        public Renderer renderer { get { return mGameObject.renderer; } }
        public ParticleSystem particleSystem { get { return mGameObject.particleSystem; } }
        #endregion

        #region Engine hooks of the built-in components
        internal bool mEngineAwoken;

        /// <summary>Once, when the object is first active (MonoBehaviours get Awake instead).</summary>
        internal virtual void OnEngineAwake() { }

        /// <summary>When the component or its object is switched on or off.</summary>
        internal virtual void OnEngineEnabledChanged() { }

        /// <summary>Once a frame for the components registered with Engine.AddTicker.</summary>
        internal virtual void OnEngineTick() { }

        internal virtual void OnEngineDestroy() { }
        #endregion

        internal override void OnObjectDestroyed()
        {
            if (mGameObject != null) mGameObject.mComponents.RemoveAll(delegate(Component pItem) { return ReferenceEquals(pItem, this); });
            base.OnObjectDestroyed();
        }
    }

    /// <summary>
    /// A component that can be switched on and off; MonoBehaviours get OnEnable/OnDisable.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField]
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.OnBehaviourEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !mDestroyed && mGameObject != null && mGameObject.activeInHierarchy; }
        }
    }
}
