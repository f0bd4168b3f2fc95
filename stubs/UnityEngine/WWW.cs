// Stand-in for UnityEngine.WWW (Unity is not available here): reads a local file (a file:// URL or
// a plain path) at once when made, so it is done when made (a coroutine that yields it goes on the
// next frame); there is no network, so other URLs end with an error. The file is then a picture
// (texture) or an asset bundle (see AssetBundle for how a bundle file is written here).
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private readonly string mUrl;
        private readonly string mPath;
        private byte[] mBytes;
        private string mError;
        private AssetBundle mAssetBundle;

        public WWW(string pUrl)
        {
            mUrl = pUrl ?? string.Empty;
            mPath = LocalPath(mUrl);
            if (mPath == null)
            {
                mError = "Couldn't resolve host name (no network here): " + mUrl;
                Engine.Log("plugin", "WWW " + mUrl + " -> " + mError);
                return;
            }
            try
            {
                mBytes = File.ReadAllBytes(mPath);
            }
            catch (Exception tException)
            {
                mError = "Couldn't open file " + mPath + ": " + tException.Message;
            }
        }

        /// <summary>The file a URL names, or null for a URL of the network.</summary>
        private static string LocalPath(string pUrl)
        {
            if (pUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return Uri.UnescapeDataString(pUrl.Substring("file://".Length));
            }
            if (pUrl.IndexOf("://", StringComparison.Ordinal) >= 0) return null;
            return pUrl;
        }

        /// <summary>A bundle with a version goes through the cache in Unity; here every file is local.</summary>
        public static WWW LoadFromCacheOrDownload(string pUrl, int pVersion)
        {
            return new WWW(pUrl);
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        /// <summary>Null when the file was read.</summary>
        public string error
        {
            get { return mError; }
        }

        /// <summary>A new texture made from the downloaded picture.</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D tTexture = new Texture2D(2, 2);
                if (mBytes != null) tTexture.LoadImage(mBytes);
                return tTexture;
            }
        }

        /// <summary>The downloaded file as a bundle (the same one each time), or null.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (mAssetBundle == null && mBytes != null) mAssetBundle = AssetBundle.FromFile(mBytes, mPath);
                return mAssetBundle;
            }
        }

        public void Dispose()
        {
            mBytes = null;
        }
    }
}
