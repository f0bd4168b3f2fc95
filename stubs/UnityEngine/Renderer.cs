// Stand-in for UnityEngine.Renderer and its kinds (Unity is not available here): which materials an
// object is drawn with, the renderer's own copy made on the first use of .material as in Unity, and
// the bones of a skinned mesh; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_CastShadows = true;
        [SerializeField] private bool m_ReceiveShadows = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        [SerializeField] private int m_SortingOrder;

        /// <summary>The materials that this renderer made or was given as its own (not cloned again).</summary>
        private readonly List<Material> mOwnMaterials = new List<Material>();

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool castShadows
        {
            get { return m_CastShadows; }
            set { m_CastShadows = value; }
        }

        public bool receiveShadows
        {
            get { return m_ReceiveShadows; }
            set { m_ReceiveShadows = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>Drawn when enabled on an active object (nothing is culled here).</summary>
        public bool isVisible
        {
            get { return m_Enabled && mGameObject != null && mGameObject.activeInHierarchy; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        #region Materials
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>The renderer's own material: on first use a copy of the shared one, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) return null;
                m_Materials[0] = Own(m_Materials[0]);
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null && !mOwnMaterials.Contains(value)) mOwnMaterials.Add(value);
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; ++i) m_Materials[i] = Own(m_Materials[i]);
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (Material tMaterial in m_Materials)
                {
                    if (tMaterial != null && !mOwnMaterials.Contains(tMaterial)) mOwnMaterials.Add(tMaterial);
                }
            }
        }

        private Material Own(Material pShared)
        {
            if (pShared == null || mOwnMaterials.Contains(pShared)) return pShared;
            Material tCopy = new Material(pShared);
            tCopy.name = pShared.name + " (Instance)";
            mOwnMaterials.Add(tCopy);
            return tCopy;
        }
        #endregion
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Transform[] m_Bones = new Transform[0];
        [SerializeField] private Transform m_RootBone;
        [SerializeField] private bool m_UpdateWhenOffscreen;
        [SerializeField] private Bounds m_LocalBounds;

        public Transform[] bones
        {
            get { return (Transform[])m_Bones.Clone(); }
            set { m_Bones = value == null ? new Transform[0] : (Transform[])value.Clone(); }
        }

        public Transform rootBone
        {
            get { return m_RootBone; }
            set { m_RootBone = value; }
        }

        public bool updateWhenOffscreen
        {
            get { return m_UpdateWhenOffscreen; }
            set { m_UpdateWhenOffscreen = value; }
        }

        public Bounds localBounds
        {
            get { return m_LocalBounds; }
            set { m_LocalBounds = value; }
        }
    }
}
