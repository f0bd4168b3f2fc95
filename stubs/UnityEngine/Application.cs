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

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }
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
        public static string loadedLevelName
        {
            get { return Engine.LoadedLevelName; }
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
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        WP8Player = 21,
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        Korean = 23,
    }
}
