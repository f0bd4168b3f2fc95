// Stand-in for UnityEngine.Material (Unity is not available here): a shader and the values of its
// named properties (colours, floats, vectors, textures), copied by new Material(Material) and by
// Instantiate; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private const string MainColor = "_Color";
        private const string MainTexture = "_MainTex";

        [SerializeField] private Shader m_Shader;
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

        public Material(Shader pShader)
        {
            m_Shader = pShader;
            name = string.Empty;
        }

        public Material(Material pSource)
        {
            if (pSource == null) throw new ArgumentNullException("source");
            name = pSource.name;
            CopyPropertiesFromMaterial(pSource);
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        #region Main properties
        public Color color
        {
            get { return GetColor(MainColor); }
            set { SetColor(MainColor, value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture(MainTexture); }
            set { SetTexture(MainTexture, value); }
        }
        #endregion

        #region Named properties
        public void SetColor(string pName, Color pColor)
        {
            mColors[pName] = pColor;
        }

        /// <summary>An unset main colour is white, as the shaders' default; any other unset colour is clear.</summary>
        public Color GetColor(string pName)
        {
            Color tColor;
            if (mColors.TryGetValue(pName, out tColor)) return tColor;
            return pName == MainColor ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0f);
        }

        /// <summary>
        /// Floats and vectors can be set but never read back in this stub; Unity's Material also
        /// has GetFloat and GetVector.
        /// </summary>
        public void SetFloat(string pName, float pValue)
        {
            mFloats[pName] = pValue;
        }

        public void SetVector(string pName, Vector4 pVector)
        {
            mVectors[pName] = pVector;
        }

        public void SetTexture(string pName, Texture pTexture)
        {
            mTextures[pName] = pTexture;
        }

        public Texture GetTexture(string pName)
        {
            Texture tTexture;
            return mTextures.TryGetValue(pName, out tTexture) ? tTexture : null;
        }

        public void CopyPropertiesFromMaterial(Material pSource)
        {
            m_Shader = pSource.m_Shader;
            mColors = new Dictionary<string, Color>(pSource.mColors);
            mFloats = new Dictionary<string, float>(pSource.mFloats);
            mVectors = new Dictionary<string, Vector4>(pSource.mVectors);
            mTextures = new Dictionary<string, Texture>(pSource.mTextures);
        }
        #endregion

        internal override Object CloneAsset()
        {
            Material tCopy = (Material)base.CloneAsset();
            tCopy.CopyPropertiesFromMaterial(this);
            return tCopy;
        }
    }
}
