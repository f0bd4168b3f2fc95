// Stand-in for UnityEngine.SystemInfo (Unity is not available here): a fixed Android 4.4 tablet.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem
        {
            get { return "Android OS 4.4.2 / API-19"; }
        }

        public static string deviceModel
        {
            get { return "Stand-in Android Tablet"; }
        }

        public static string deviceName
        {
            get { return "Stand-in"; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return "0123456789abcdef0123456789abcdef"; }
        }

        public static int systemMemorySize
        {
            get { return 2048; }
        }

        public static int graphicsMemorySize
        {
            get { return 512; }
        }

        public static int processorCount
        {
            get { return 4; }
        }

        public static bool supportsImageEffects
        {
            get { return true; }
        }

        public static bool supportsRenderTextures
        {
            get { return true; }
        }
    }
}
