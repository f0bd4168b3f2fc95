// Stand-in for UnityEngine.WWW (Unity is not available here): reads a local file (a file:// URL or
// a plain path) at once when made; there is no network, so other URLs end with an error.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private readonly string mUrl;
        private byte[] mBytes;
        private string mError;
        private bool mDisposed;

        public WWW(string pUrl)
        {
            mUrl = pUrl ?? string.Empty;
            Read();
        }

        private void Read()
        {
            string tPath = LocalPath(mUrl);
            if (tPath == null)
            {
                mError = "Couldn't resolve host name (no network here): " + mUrl;
                Engine.Log("plugin", "WWW " + mUrl + " -> " + mError);
                return;
            }
            try
            {
                mBytes = File.ReadAllBytes(tPath);
            }
            catch (Exception tException)
            {
                mError = "Couldn't open file " + tPath + ": " + tException.Message;
            }
        }

        /// <summary>The file a URL names, or null for a URL of the network.</summary>
        internal static string LocalPath(string pUrl)
        {
            if (pUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string tPath = Uri.UnescapeDataString(pUrl.Substring("file://".Length));
                // file:///C:/x on Windows
                if (tPath.Length > 2 && tPath[0] == '/' && tPath[2] == ':') tPath = tPath.Substring(1);
                return tPath;
            }
            if (pUrl.IndexOf("://", StringComparison.Ordinal) >= 0) return null;
            return pUrl;
        }

        public string url
        {
            get { return mUrl; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public float uploadProgress
        {
            get { return 1f; }
        }

        public string error
        {
            get { return mError; }
        }

        public byte[] bytes
        {
            get { return mBytes == null ? new byte[0] : mBytes; }
        }

        public int size
        {
            get { return mBytes == null ? 0 : mBytes.Length; }
        }

        public string text
        {
            get
            {
                if (mBytes == null) return string.Empty;
                string tText = Encoding.UTF8.GetString(mBytes);
                return tText.Length > 0 && tText[0] == '\uFEFF' ? tText.Substring(1) : tText;
            }
        }

        /// <summary>A new texture made from the downloaded image.</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D tTexture = new Texture2D(2, 2);
                if (mBytes != null) tTexture.LoadImage(mBytes);
                return tTexture;
            }
        }

        public void LoadImageIntoTexture(Texture2D pTexture)
        {
            if (pTexture != null && mBytes != null) pTexture.LoadImage(mBytes);
        }

        public AssetBundle assetBundle
        {
            get
            {
                // later: read the bundle file (JSON, see the bundle classes) into an AssetBundle
                return null;
            }
        }

        public AudioClip audioClip
        {
            get
            {
                // later: decode the downloaded sound
                return null;
            }
        }

        public static WWW LoadFromCacheOrDownload(string pUrl, int pVersion)
        {
            return new WWW(pUrl);
        }

        public static string EscapeURL(string pText)
        {
            return pText == null ? null : Uri.EscapeDataString(pText).Replace("%20", "+");
        }

        public static string UnEscapeURL(string pText)
        {
            return pText == null ? null : Uri.UnescapeDataString(pText.Replace("+", " "));
        }

        public void Dispose()
        {
            mDisposed = true;
            mBytes = null;
        }
    }
}
