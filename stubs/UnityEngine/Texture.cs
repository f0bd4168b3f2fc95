// Stand-in for UnityEngine.Texture and Texture2D (Unity is not available here): a size, sampling
// settings and, for a Texture2D, its pixels as Color32[] (bottom row first, as in Unity).
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] internal int m_Width;
        [SerializeField] internal int m_Height;
        [SerializeField] private int m_AnisoLevel = 1;
        [SerializeField] private FilterMode m_FilterMode = FilterMode.Bilinear;
        [SerializeField] private TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;
        [SerializeField] private float m_MipMapBias;

        public virtual int width
        {
            get { return m_Width; }
            set { throw new Exception("not implemented"); }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { throw new Exception("not implemented"); }
        }

        public int anisoLevel
        {
            get { return m_AnisoLevel; }
            set { m_AnisoLevel = value; }
        }

        public FilterMode filterMode
        {
            get { return m_FilterMode; }
            set { m_FilterMode = value; }
        }

        public TextureWrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public float mipMapBias
        {
            get { return m_MipMapBias; }
            set { m_MipMapBias = value; }
        }

        public Vector2 texelSize
        {
            get { return new Vector2(width == 0 ? 0f : 1f / width, height == 0 ? 0f : 1f / height); }
        }
    }

    public class Texture2D : Texture
    {
        [SerializeField] private TextureFormat m_Format = TextureFormat.RGBA32;
        [SerializeField] private bool m_MipMap = true;
        [SerializeField] internal Color32[] m_Pixels = new Color32[0];

        public Texture2D(int pWidth, int pHeight) : this(pWidth, pHeight, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipmap)
        {
            m_Width = Math.Max(0, pWidth);
            m_Height = Math.Max(0, pHeight);
            m_Format = pFormat;
            m_MipMap = pMipmap;
            m_Pixels = new Color32[m_Width * m_Height];
        }

        public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipmap, bool pLinear) : this(pWidth, pHeight, pFormat, pMipmap)
        {
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }

        public int mipmapCount
        {
            get { return m_MipMap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(m_Width, m_Height)), 2)) : 1; }
        }

        #region Pixels
        private int Index(int pX, int pY)
        {
            // Repeat wrapping, as GetPixel does with the default wrap mode.
            int tX = m_Width == 0 ? 0 : ((pX % m_Width) + m_Width) % m_Width;
            int tY = m_Height == 0 ? 0 : ((pY % m_Height) + m_Height) % m_Height;
            return tY * m_Width + tX;
        }

        public Color GetPixel(int pX, int pY)
        {
            if (m_Pixels.Length == 0) return new Color(1f, 1f, 1f, 1f);
            return m_Pixels[Index(pX, pY)];
        }

        public void SetPixel(int pX, int pY, Color pColor)
        {
            if (pX < 0 || pY < 0 || pX >= m_Width || pY >= m_Height) return;
            m_Pixels[pY * m_Width + pX] = pColor;
        }

        public Color[] GetPixels()
        {
            Color[] tColors = new Color[m_Pixels.Length];
            for (int i = 0; i < m_Pixels.Length; ++i) tColors[i] = m_Pixels[i];
            return tColors;
        }

        public void SetPixels(Color[] pColors)
        {
            if (pColors == null || pColors.Length != m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < pColors.Length; ++i) m_Pixels[i] = pColors[i];
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])m_Pixels.Clone();
        }

        public void SetPixels32(Color32[] pColors)
        {
            if (pColors == null || pColors.Length != m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(pColors, m_Pixels, pColors.Length);
        }

        /// <summary>The pixels go to the graphics card in Unity; there is none here.</summary>
        public void Apply()
        {
        }

        public void Apply(bool pUpdateMipmaps)
        {
        }

        public void Apply(bool pUpdateMipmaps, bool pMakeNoLongerReadable)
        {
        }

        public bool Resize(int pWidth, int pHeight)
        {
            m_Width = Math.Max(0, pWidth);
            m_Height = Math.Max(0, pHeight);
            m_Pixels = new Color32[m_Width * m_Height];
            return true;
        }

        public bool Resize(int pWidth, int pHeight, TextureFormat pFormat, bool pHasMipMap)
        {
            m_Format = pFormat;
            m_MipMap = pHasMipMap;
            return Resize(pWidth, pHeight);
        }

        /// <summary>
        /// Copies a rectangle of the screen into the texture at (pDestX, pDestY). The screen shows
        /// nothing here, so the pixels read are blank (opaque black).
        /// </summary>
        public void ReadPixels(Rect pSource, int pDestX, int pDestY)
        {
            int tWidth = (int)pSource.width;
            int tHeight = (int)pSource.height;
            Color32 tBlank = new Color32(0, 0, 0, 255);
            for (int y = 0; y < tHeight; ++y)
            {
                for (int x = 0; x < tWidth; ++x)
                {
                    int tX = pDestX + x;
                    int tY = pDestY + y;
                    if (tX < 0 || tY < 0 || tX >= m_Width || tY >= m_Height) continue;
                    m_Pixels[tY * m_Width + tX] = tBlank;
                }
            }
        }

        public void ReadPixels(Rect pSource, int pDestX, int pDestY, bool pRecalculateMipMaps)
        {
            ReadPixels(pSource, pDestX, pDestY);
        }
        #endregion

        #region Encoding
        /// <summary>Decodes a PNG or JPG into the texture, resizing it. Returns whether it could.</summary>
        public bool LoadImage(byte[] pData)
        {
            StbImageSharp.ImageResult tImage;
            try
            {
                tImage = StbImageSharp.ImageResult.FromMemory(pData, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            m_Width = tImage.Width;
            m_Height = tImage.Height;
            m_Pixels = new Color32[m_Width * m_Height];
            for (int y = 0; y < m_Height; ++y)
            {
                int tRow = (m_Height - 1 - y) * m_Width * 4;
                for (int x = 0; x < m_Width; ++x)
                {
                    int i = tRow + x * 4;
                    m_Pixels[y * m_Width + x] = new Color32(tImage.Data[i], tImage.Data[i + 1], tImage.Data[i + 2], tImage.Data[i + 3]);
                }
            }
            return true;
        }

        /// <summary>The texture as a PNG file.</summary>
        public byte[] EncodeToPNG()
        {
            byte[] tData = new byte[m_Width * m_Height * 4];
            for (int y = 0; y < m_Height; ++y)
            {
                int tRow = (m_Height - 1 - y) * m_Width * 4;
                for (int x = 0; x < m_Width; ++x)
                {
                    Color32 tPixel = m_Pixels[y * m_Width + x];
                    int i = tRow + x * 4;
                    tData[i] = tPixel.r;
                    tData[i + 1] = tPixel.g;
                    tData[i + 2] = tPixel.b;
                    tData[i + 3] = tPixel.a;
                }
            }
            using (System.IO.MemoryStream tStream = new System.IO.MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(tData, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, tStream);
                return tStream.ToArray();
            }
        }

        /// <summary>A picture file of Assets/Resources as Resources.Load gives it.</summary>
        internal static Texture2D FromPngFile(string pPath, string pName)
        {
            Texture2D tTexture = new Texture2D(2, 2);
            if (!tTexture.LoadImage(System.IO.File.ReadAllBytes(pPath))) return null;
            tTexture.name = pName;
            return tTexture;
        }
        #endregion
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34,
        ATC_RGB4 = 35,
        ATC_RGBA8 = 36,
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }
}
