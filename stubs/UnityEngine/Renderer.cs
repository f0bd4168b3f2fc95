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
        [SerializeField] private Material[] m_Materials = new Material[0];

        /// <summary>The materials that this renderer made or was given as its own (not cloned again).</summary>
        private readonly List<Material> mOwnMaterials = new List<Material>();

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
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
        [SerializeField] private bool m_UpdateWhenOffscreen;

        public Transform[] bones
        {
            get { return (Transform[])m_Bones.Clone(); }
            set { m_Bones = value == null ? new Transform[0] : (Transform[])value.Clone(); }
        }

        public bool updateWhenOffscreen
        {
            get { return m_UpdateWhenOffscreen; }
            set { m_UpdateWhenOffscreen = value; }
        }
    }
}
