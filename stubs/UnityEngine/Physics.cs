// Stand-in for UnityEngine.Physics (Unity is not available here): rays tested against the world
// boxes of the enabled colliders on active objects whose layer is in the mask; the nearest hit
// wins. Also RaycastHit and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        #region Raycast
        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection)
        {
            RaycastHit tHit;
            return Raycast(new Ray(pOrigin, pDirection), out tHit, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, float pDistance)
        {
            RaycastHit tHit;
            return Raycast(new Ray(pOrigin, pDirection), out tHit, pDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, float pDistance, int pLayerMask)
        {
            RaycastHit tHit;
            return Raycast(new Ray(pOrigin, pDirection), out tHit, pDistance, pLayerMask);
        }

        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHitInfo)
        {
            return Raycast(new Ray(pOrigin, pDirection), out pHitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHitInfo, float pDistance)
        {
            return Raycast(new Ray(pOrigin, pDirection), out pHitInfo, pDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHitInfo, float pDistance, int pLayerMask)
        {
            return Raycast(new Ray(pOrigin, pDirection), out pHitInfo, pDistance, pLayerMask);
        }

        public static bool Raycast(Ray pRay)
        {
            RaycastHit tHit;
            return Raycast(pRay, out tHit, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray pRay, float pDistance)
        {
            RaycastHit tHit;
            return Raycast(pRay, out tHit, pDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray pRay, float pDistance, int pLayerMask)
        {
            RaycastHit tHit;
            return Raycast(pRay, out tHit, pDistance, pLayerMask);
        }

        public static bool Raycast(Ray pRay, out RaycastHit pHitInfo)
        {
            return Raycast(pRay, out pHitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray pRay, out RaycastHit pHitInfo, float pDistance)
        {
            return Raycast(pRay, out pHitInfo, pDistance, DefaultRaycastLayers);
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
        public static RaycastHit[] RaycastAll(Ray pRay)
        {
            return RaycastAll(pRay, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static RaycastHit[] RaycastAll(Ray pRay, float pDistance)
        {
            return RaycastAll(pRay, pDistance, DefaultRaycastLayers);
        }

        public static RaycastHit[] RaycastAll(Vector3 pOrigin, Vector3 pDirection, float pDistance, int pLayerMask)
        {
            return RaycastAll(new Ray(pOrigin, pDirection), pDistance, pLayerMask);
        }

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
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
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

    /// <summary>A set of layers as bits; layer names are Unity's defaults.</summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] sLayerNames = new string[32];

        [SerializeField] private int m_Mask;

        static LayerMask()
        {
            sLayerNames[0] = "Default";
            sLayerNames[1] = "TransparentFX";
            sLayerNames[2] = "Ignore Raycast";
            sLayerNames[4] = "Water";
            sLayerNames[5] = "UI";
        }

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask pMask)
        {
            return pMask.m_Mask;
        }

        public static implicit operator LayerMask(int pValue)
        {
            LayerMask tMask = new LayerMask();
            tMask.m_Mask = pValue;
            return tMask;
        }

        public static string LayerToName(int pLayer)
        {
            if (pLayer < 0 || pLayer >= 32) return string.Empty;
            return sLayerNames[pLayer] ?? string.Empty;
        }

        public static int NameToLayer(string pLayerName)
        {
            for (int i = 0; i < 32; ++i)
            {
                if (sLayerNames[i] != null && sLayerNames[i] == pLayerName) return i;
            }
            return -1;
        }

        public static int GetMask(params string[] pLayerNames)
        {
            int tMask = 0;
            foreach (string tName in pLayerNames)
            {
                int tLayer = NameToLayer(tName);
                if (tLayer >= 0) tMask |= 1 << tLayer;
            }
            return tMask;
        }
    }
}
