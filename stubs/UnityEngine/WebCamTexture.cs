// Stand-in for UnityEngine.WebCamTexture (Unity is not available here): a tablet with a back and a
// front camera; a camera texture delivers blank frames of the requested size once it plays, and is
// named after its camera so that the screen can tell which one it shows.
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

        private readonly int mRequestedWidth;
        private readonly int mRequestedHeight;
        private bool mIsPlaying;

        public WebCamTexture(string pDeviceName, int pRequestedWidth, int pRequestedHeight, int pRequestedFPS)
        {
            name = string.IsNullOrEmpty(pDeviceName) ? sDevices[0].name : pDeviceName;
            mRequestedWidth = pRequestedWidth;
            mRequestedHeight = pRequestedHeight;
            m_Width = PlaceholderSize;
            m_Height = PlaceholderSize;
        }

        public static WebCamDevice[] devices
        {
            get { return (WebCamDevice[])sDevices.Clone(); }
        }

        public bool isPlaying
        {
            get { return mIsPlaying; }
        }

        /// <summary>Starts the camera; its frames have the requested size (640 x 480 if none).</summary>
        public void Play()
        {
            mIsPlaying = true;
            m_Width = mRequestedWidth > 0 ? mRequestedWidth : 640;
            m_Height = mRequestedHeight > 0 ? mRequestedHeight : 480;
        }

        /// <summary>No frame comes while paused or stopped; the last one, blank, stays.</summary>
        public void Pause()
        {
            mIsPlaying = false;
        }

        public void Stop()
        {
            mIsPlaying = false;
        }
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
