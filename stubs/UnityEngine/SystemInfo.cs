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

        public static string deviceUniqueIdentifier
        {
            get { return "0123456789abcdef0123456789abcdef"; }
        }
    }
}
