// Stand-in for UnityEngine.Screen (Unity is not available here): a 1024 x 768 landscape screen,
// neither a low- nor a high-resolution device.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1024; }
        }

        public static int height
        {
            get { return 768; }
        }

        public static ScreenOrientation orientation
        {
            get { return ScreenOrientation.LandscapeLeft; }
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        LandscapeLeft = 3,
        LandscapeRight = 4,
    }

    public enum DeviceOrientation
    {
        LandscapeLeft = 3,
    }
}
