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

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }

        public int anisoLevel
        {
            get { return m_AnisoLevel; }
            set { m_AnisoLevel = value; }
        }
    }

    public class Texture2D : Texture
    {
        [SerializeField] internal Color32[] m_Pixels = new Color32[0];

        public Texture2D(int pWidth, int pHeight) : this(pWidth, pHeight, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipmap)
        {
            m_Width = Math.Max(0, pWidth);
            m_Height = Math.Max(0, pHeight);
            m_Pixels = new Color32[m_Width * m_Height];
        }

        #region Pixels
        /// <summary>The pixels go to the graphics card in Unity; there is none here.</summary>
        public void Apply()
        {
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
        RGB24 = 3,
        RGBA32 = 4,
    }
}
