// Stand-in for UnityEngine.Application (Unity is not available here): the platform is Android, the
// data folders lie under the project root (the folder that holds "Assets"), levels load through the
// Engine, and opened URLs are logged.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The variable that points persistentDataPath elsewhere (tests give each run its own folder).</summary>
        public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

        private static string sProjectRoot;

        #region Platform
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static string unityVersion
        {
            get { return "4.6.9f1"; }
        }

        public static int targetFrameRate { get; set; }

        public static bool runInBackground { get; set; }
        #endregion

        #region Paths
        /// <summary>
        /// The folder that holds "Assets", found by walking up from the program's folder (then from
        /// the working folder); the program's folder if there is none.
        /// </summary>
        internal static string ProjectRoot
        {
            get
            {
                if (sProjectRoot == null)
                {
                    sProjectRoot = FindProjectRoot(AppDomain.CurrentDomain.BaseDirectory)
                                ?? FindProjectRoot(Environment.CurrentDirectory)
                                ?? Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
                }
                return sProjectRoot;
            }
        }

        private static string FindProjectRoot(string pStart)
        {
            if (string.IsNullOrEmpty(pStart)) return null;
            for (DirectoryInfo tDir = new DirectoryInfo(pStart); tDir != null; tDir = tDir.Parent)
            {
                if (Directory.Exists(Path.Combine(tDir.FullName, "Assets"))) return tDir.FullName;
            }
            return null;
        }

        private static string Slashed(string pPath)
        {
            return pPath.Replace('\\', '/').TrimEnd('/');
        }

        private static string Ensured(string pPath)
        {
            Directory.CreateDirectory(pPath);
            return Slashed(pPath);
        }

        public static string dataPath
        {
            get { return Slashed(Path.Combine(ProjectRoot, "Assets")); }
        }

        public static string streamingAssetsPath
        {
            get { return Slashed(Path.Combine(Path.Combine(ProjectRoot, "Assets"), "StreamingAssets")); }
        }

        public static string persistentDataPath
        {
            get
            {
                string tOverride = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
                if (!string.IsNullOrEmpty(tOverride)) return Ensured(Path.GetFullPath(tOverride));
                return Ensured(Path.Combine(ProjectRoot, "persistent"));
            }
        }

        public static string temporaryCachePath
        {
            get { return Ensured(Path.Combine(persistentDataPath, "cache")); }
        }
        #endregion

        #region Levels
        public static int loadedLevel
        {
            get { return Engine.LoadedLevelIndex; }
        }

        public static string loadedLevelName
        {
            get { return Engine.LoadedLevelName; }
        }

        public static int levelCount
        {
            get { return Engine.LevelCount; }
        }

        public static void LoadLevel(string pName)
        {
            Engine.RequestLevel(pName);
        }

        public static void LoadLevel(int pIndex)
        {
            Engine.RequestLevel(pIndex);
        }
        #endregion

        public static void OpenURL(string pUrl)
        {
            Engine.Log("plugin", "OpenURL " + pUrl);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        XBOX360 = 10,
        PS3 = 9,
        Android = 11,
        NaCl = 12,
        LinuxPlayer = 13,
        FlashPlayer = 15,
        MetroPlayerX86 = 18,
        MetroPlayerX64 = 19,
        MetroPlayerARM = 20,
        WP8Player = 21,
        BB10Player = 22,
        TizenPlayer = 23,
        PSP2 = 24,
        PS4 = 25,
        PSMPlayer = 26,
        XboxOne = 27,
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        Hungarian = 18,
        Unknown = 40,
    }
}
