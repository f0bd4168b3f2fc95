// Stand-in for UnityEngine.Debug (Unity is not available here): messages go to Engine.Logged,
// which the host prints or keeps.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object pMessage) { Engine.Log("log", Text(pMessage)); }
        public static void LogWarning(object pMessage) { Engine.Log("warning", Text(pMessage)); }
        public static void LogError(object pMessage) { Engine.Log("error", Text(pMessage)); }
        public static void LogException(Exception pException) { Engine.Log("error", pException.ToString()); }

        private static string Text(object pMessage)
        {
            return pMessage == null ? "Null" : pMessage.ToString();
        }
    }
}
