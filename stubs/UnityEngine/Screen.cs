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

        public static ScreenOrientation orientation { get; set; }

        public static int sleepTimeout { get; set; }

        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }

        public static bool fullScreen { get; set; }

        static Screen()
        {
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = SleepTimeout.SystemSetting;
            autorotateToLandscapeLeft = true;
            autorotateToLandscapeRight = true;
            fullScreen = true;
        }
    }

    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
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
