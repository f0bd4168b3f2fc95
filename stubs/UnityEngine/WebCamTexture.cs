// Stand-in for UnityEngine.WebCamTexture (Unity is not available here): a tablet with a back and a
// front camera; a playing camera texture has the requested size and blank frames.
using System;

namespace UnityEngine
{
    public sealed class WebCamTexture : Texture
    {
        /// <summary>The size Unity reports before a camera delivers its first frame.</summary>
        private const int PlaceholderSize = 16;

        private static readonly WebCamDevice[] sDevices = new WebCamDevice[]
        {
            new WebCamDevice("Camera 0", false),
            new WebCamDevice("Camera 1", true),
        };

        private string mDeviceName;
        private int mRequestedWidth;
        private int mRequestedHeight;
        private float mRequestedFPS;
        private bool mPlaying;
        private bool mStarted;

        public WebCamTexture() : this(string.Empty, 0, 0, 0)
        {
        }

        public WebCamTexture(string pDeviceName) : this(pDeviceName, 0, 0, 0)
        {
        }

        public WebCamTexture(int pRequestedWidth, int pRequestedHeight) : this(string.Empty, pRequestedWidth, pRequestedHeight, 0)
        {
        }

        public WebCamTexture(int pRequestedWidth, int pRequestedHeight, int pRequestedFPS) : this(string.Empty, pRequestedWidth, pRequestedHeight, pRequestedFPS)
        {
        }

        public WebCamTexture(string pDeviceName, int pRequestedWidth, int pRequestedHeight) : this(pDeviceName, pRequestedWidth, pRequestedHeight, 0)
        {
        }

        public WebCamTexture(string pDeviceName, int pRequestedWidth, int pRequestedHeight, int pRequestedFPS)
        {
            mDeviceName = string.IsNullOrEmpty(pDeviceName) ? sDevices[0].name : pDeviceName;
            mRequestedWidth = pRequestedWidth;
            mRequestedHeight = pRequestedHeight;
            mRequestedFPS = pRequestedFPS;
            m_Width = PlaceholderSize;
            m_Height = PlaceholderSize;
        }

        public static WebCamDevice[] devices
        {
            get { return (WebCamDevice[])sDevices.Clone(); }
        }

        #region Settings
        public string deviceName
        {
            get { return mDeviceName; }
            set { mDeviceName = value; }
        }

        public int requestedWidth
        {
            get { return mRequestedWidth; }
            set { mRequestedWidth = value; }
        }

        public int requestedHeight
        {
            get { return mRequestedHeight; }
            set { mRequestedHeight = value; }
        }

        public float requestedFPS
        {
            get { return mRequestedFPS; }
            set { mRequestedFPS = value; }
        }

        public override int width
        {
            get { return m_Width; }
            set { }
        }

        public override int height
        {
            get { return m_Height; }
            set { }
        }

        public int videoRotationAngle
        {
            get { return 0; }
        }

        public bool videoVerticallyMirrored
        {
            get { return false; }
        }

        public bool isReadable
        {
            get { return true; }
        }
        #endregion

        #region Playing
        public bool isPlaying
        {
            get { return mPlaying; }
        }

        /// <summary>A new frame every frame while playing.</summary>
        public bool didUpdateThisFrame
        {
            get { return mPlaying; }
        }

        /// <summary>Starts the camera; it delivers frames of the requested size (640 x 480 if none).</summary>
        public void Play()
        {
            mPlaying = true;
            if (!mStarted)
            {
                mStarted = true;
                m_Width = mRequestedWidth > 0 ? mRequestedWidth : 640;
                m_Height = mRequestedHeight > 0 ? mRequestedHeight : 480;
            }
        }

        public void Pause()
        {
            mPlaying = false;
        }

        public void Stop()
        {
            mPlaying = false;
        }

        /// <summary>The current frame: blank (opaque black).</summary>
        public Color32[] GetPixels32()
        {
            Color32[] tPixels = new Color32[m_Width * m_Height];
            for (int i = 0; i < tPixels.Length; ++i) tPixels[i] = new Color32(0, 0, 0, 255);
            return tPixels;
        }

        public Color GetPixel(int pX, int pY)
        {
            return new Color(0f, 0f, 0f, 1f);
        }
        #endregion
    }

    public struct WebCamDevice
    {
        private readonly string mName;
        private readonly bool mIsFrontFacing;

        internal WebCamDevice(string pName, bool pIsFrontFacing)
        {
            mName = pName;
            mIsFrontFacing = pIsFrontFacing;
        }

        public string name
        {
            get { return mName; }
        }

        public bool isFrontFacing
        {
            get { return mIsFrontFacing; }
        }
    }
}
