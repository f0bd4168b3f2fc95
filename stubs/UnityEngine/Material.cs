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
        [SerializeField] private int m_RenderQueue = -1;
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> mTextureOffsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> mTextureScales = new Dictionary<string, Vector2>();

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

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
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

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset(MainTexture); }
            set { SetTextureOffset(MainTexture, value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale(MainTexture); }
            set { SetTextureScale(MainTexture, value); }
        }
        #endregion

        #region Named properties
        /// <summary>Whether the property has a value: set on this material or the main colour.</summary>
        public bool HasProperty(string pName)
        {
            if (pName == null) return false;
            return pName == MainColor || mColors.ContainsKey(pName) || mFloats.ContainsKey(pName)
                || mVectors.ContainsKey(pName) || mTextures.ContainsKey(pName);
        }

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

        public void SetFloat(string pName, float pValue)
        {
            mFloats[pName] = pValue;
        }

        public float GetFloat(string pName)
        {
            float tValue;
            return mFloats.TryGetValue(pName, out tValue) ? tValue : 0f;
        }

        public void SetInt(string pName, int pValue)
        {
            SetFloat(pName, pValue);
        }

        public int GetInt(string pName)
        {
            return (int)GetFloat(pName);
        }

        public void SetVector(string pName, Vector4 pVector)
        {
            mVectors[pName] = pVector;
        }

        public Vector4 GetVector(string pName)
        {
            Vector4 tVector;
            if (mVectors.TryGetValue(pName, out tVector)) return tVector;
            Color tColor;
            if (mColors.TryGetValue(pName, out tColor)) return new Vector4(tColor.r, tColor.g, tColor.b, tColor.a);
            return new Vector4(0f, 0f, 0f, 0f);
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

        public void SetTextureOffset(string pName, Vector2 pOffset)
        {
            mTextureOffsets[pName] = pOffset;
        }

        public Vector2 GetTextureOffset(string pName)
        {
            Vector2 tOffset;
            return mTextureOffsets.TryGetValue(pName, out tOffset) ? tOffset : new Vector2(0f, 0f);
        }

        public void SetTextureScale(string pName, Vector2 pScale)
        {
            mTextureScales[pName] = pScale;
        }

        public Vector2 GetTextureScale(string pName)
        {
            Vector2 tScale;
            return mTextureScales.TryGetValue(pName, out tScale) ? tScale : new Vector2(1f, 1f);
        }

        public void CopyPropertiesFromMaterial(Material pSource)
        {
            m_Shader = pSource.m_Shader;
            m_RenderQueue = pSource.m_RenderQueue;
            mColors = new Dictionary<string, Color>(pSource.mColors);
            mFloats = new Dictionary<string, float>(pSource.mFloats);
            mVectors = new Dictionary<string, Vector4>(pSource.mVectors);
            mTextures = new Dictionary<string, Texture>(pSource.mTextures);
            mTextureOffsets = new Dictionary<string, Vector2>(pSource.mTextureOffsets);
            mTextureScales = new Dictionary<string, Vector2>(pSource.mTextureScales);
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
