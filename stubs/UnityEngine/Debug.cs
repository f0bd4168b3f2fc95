// Stand-in for UnityEngine.Debug (Unity is not available here): messages go to Engine.Logged,
// which the host prints or keeps.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object pMessage) { Engine.Log("log", Text(pMessage)); }
        public static void Log(object pMessage, Object pContext) { Log(pMessage); }
        public static void LogWarning(object pMessage) { Engine.Log("warning", Text(pMessage)); }
        public static void LogWarning(object pMessage, Object pContext) { LogWarning(pMessage); }
        public static void LogError(object pMessage) { Engine.Log("error", Text(pMessage)); }
        public static void LogError(object pMessage, Object pContext) { LogError(pMessage); }
        public static void LogException(Exception pException) { Engine.Log("error", pException.ToString()); }
        public static void LogException(Exception pException, Object pContext) { LogException(pException); }
        public static void DrawLine(Vector3 pStart, Vector3 pEnd) { }
        public static void DrawLine(Vector3 pStart, Vector3 pEnd, Color pColor, float pDuration = 0f) { }
        public static void DrawRay(Vector3 pStart, Vector3 pDirection) { }
        public static void DrawRay(Vector3 pStart, Vector3 pDirection, Color pColor, float pDuration = 0f) { }
        public static void Break() { }

        private static string Text(object pMessage)
        {
            return pMessage == null ? "Null" : pMessage.ToString();
        }
    }
}
