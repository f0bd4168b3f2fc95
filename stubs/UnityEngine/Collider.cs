// Stand-in for UnityEngine.Collider and its shapes (Unity is not available here): each shape gives
// a box around itself in world space (from the transform's position, rotation and scale), which
// the ray tests of Physics use. A trigger sends OnTriggerEnter / OnTriggerExit (with the other
// collider) to its own object when another collider's box starts or stops overlapping its box,
// checked once a frame before the behaviours' Update; there are no rigidbodies, so any enabled
// collider of an active object counts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        /// <summary>The colliders a trigger overlapped at its last check.</summary>
        private List<Collider> mTouching = new List<Collider>();

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// <summary>The shape's box in the object's own space; a collider without a shape has none.</summary>
        internal virtual void LocalBox(out Vector3 pCenter, out Vector3 pSize)
        {
            pCenter = Vector3.zero;
            pSize = Vector3.zero;
        }

        /// <summary>The world-space box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 tCenter, tSize;
                LocalBox(out tCenter, out tSize);
                return WorldBox(tCenter, tSize);
            }
        }

        /// <summary>The world box around a box of the object's space (all eight corners transformed).</summary>
        internal Bounds WorldBox(Vector3 pCenter, Vector3 pSize)
        {
            Transform tTrans = transform;
            Vector3 tHalf = pSize * 0.5f;
            Bounds tBounds = new Bounds(tTrans.TransformPoint(pCenter), Vector3.zero);
            for (int i = 0; i < 8; ++i)
            {
                Vector3 tCorner = new Vector3(
                    pCenter.x + ((i & 1) == 0 ? -tHalf.x : tHalf.x),
                    pCenter.y + ((i & 2) == 0 ? -tHalf.y : tHalf.y),
                    pCenter.z + ((i & 4) == 0 ? -tHalf.z : tHalf.z));
                tBounds.Encapsulate(tTrans.TransformPoint(tCorner));
            }
            return tBounds;
        }

        /// <summary>
        /// The ray against the collider's box: where it enters, within pMaxDistance. A ray that
        /// starts inside the box does not hit it, as in Unity.
        /// </summary>
        public bool Raycast(Ray pRay, out RaycastHit pHitInfo, float pMaxDistance)
        {
            pHitInfo = new RaycastHit();
            Bounds tBounds = bounds;
            if (tBounds.size == Vector3.zero || tBounds.Contains(pRay.origin)) return false;
            float tDistance;
            if (!tBounds.IntersectRay(pRay, out tDistance) || tDistance > pMaxDistance) return false;
            Vector3 tPoint = pRay.GetPoint(tDistance);
            pHitInfo.m_Point = tPoint;
            pHitInfo.m_Distance = tDistance;
            pHitInfo.m_Collider = this;
            return true;
        }

        #region Triggers
        internal override void OnEngineAwake()
        {
            Engine.AddTicker(this, Engine.TickPhase.BeforeUpdate);
        }

        internal override void OnEngineTick()
        {
            if (!m_IsTrigger || !m_Enabled)
            {
                mTouching.Clear();
                return;
            }
            Bounds tBox = bounds;
            List<Collider> tTouching = new List<Collider>();
            if (tBox.size != Vector3.zero)
            {
                foreach (GameObject tGo in Engine.SceneObjects.ToArray())
                {
                    if (tGo == mGameObject || !tGo.activeInHierarchy) continue;
                    foreach (Collider tOther in tGo.GetComponents<Collider>())
                    {
                        if (!tOther.enabled) continue;
                        Bounds tOtherBox = tOther.bounds;
                        if (tOtherBox.size != Vector3.zero && tBox.Intersects(tOtherBox)) tTouching.Add(tOther);
                    }
                }
            }
            List<Collider> tBefore = mTouching;
            mTouching = tTouching;
            foreach (Collider tOther in tBefore)
            {
                if (tOther != null && !tTouching.Contains(tOther)) Send("OnTriggerExit", tOther);
            }
            foreach (Collider tOther in tTouching)
            {
                if (!tBefore.Contains(tOther)) Send("OnTriggerEnter", tOther);
            }
        }

        private void Send(string pMessage, Collider pOther)
        {
            if (mDestroyed || mGameObject == null || !mGameObject.activeInHierarchy) return;
            mGameObject.SendMessage(pMessage, pOther, SendMessageOptions.DontRequireReceiver);
        }
        #endregion
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override void LocalBox(out Vector3 pCenter, out Vector3 pSize)
        {
            pCenter = m_Center;
            pSize = m_Size;
        }
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private float m_Radius = 0.5f;
        [SerializeField] private float m_Height = 2f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>An upright capsule (along y).</summary>
        internal override void LocalBox(out Vector3 pCenter, out Vector3 pSize)
        {
            pCenter = m_Center;
            pSize = Vector3.one * (m_Radius * 2f);
            pSize.y = Math.Max(m_Height, m_Radius * 2f);
        }
    }
}
