// Stand-in for UnityEngine.Physics (Unity is not available here): rays tested against the world
// boxes of the enabled colliders on active objects whose layer is in the mask; the nearest hit
// wins. Also RaycastHit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        #region Raycast
        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHitInfo, float pDistance, int pLayerMask)
        {
            return Raycast(new Ray(pOrigin, pDirection), out pHitInfo, pDistance, pLayerMask);
        }

        /// <summary>The nearest hit of the ray within pDistance on the layers of pLayerMask.</summary>
        public static bool Raycast(Ray pRay, out RaycastHit pHitInfo, float pDistance, int pLayerMask)
        {
            pHitInfo = new RaycastHit();
            bool tFound = false;
            foreach (RaycastHit tHit in RaycastAll(pRay, pDistance, pLayerMask))
            {
                if (!tFound || tHit.distance < pHitInfo.distance)
                {
                    pHitInfo = tHit;
                    tFound = true;
                }
            }
            return tFound;
        }
        #endregion

        #region RaycastAll
        /// <summary>Every hit of the ray within pDistance on the layers of pLayerMask, in the scene's order.</summary>
        public static RaycastHit[] RaycastAll(Ray pRay, float pDistance, int pLayerMask)
        {
            List<RaycastHit> tHits = new List<RaycastHit>();
            foreach (GameObject tGo in Engine.SceneObjects.ToArray())
            {
                if (!tGo.activeInHierarchy || (pLayerMask & (1 << tGo.layer)) == 0) continue;
                foreach (Collider tCollider in tGo.GetComponents<Collider>())
                {
                    if (!tCollider.enabled) continue;
                    RaycastHit tHit;
                    if (tCollider.Raycast(pRay, out tHit, pDistance)) tHits.Add(tHit);
                }
            }
            return tHits.ToArray();
        }
        #endregion
    }

    /// <summary>Where a ray met a collider.</summary>
    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point
        {
            get { return m_Point; }
        }

        public float distance
        {
            get { return m_Distance; }
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            get { return m_Collider == null ? null : m_Collider.transform; }
        }
    }
}
