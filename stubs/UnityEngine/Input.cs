// Stand-in for UnityEngine.Input (Unity is not available here): keys and touches are what the host
// feeds in for the coming frame (SimulateKeyUp, SetTouches); the mouse follows the first touch, as
// on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly List<KeyCode> sKeysUp = new List<KeyCode>();
        private static int sKeysUpFrame = -1;
        private static Touch[] sTouches = new Touch[0];
        private static int sTouchesFrame = -1;
        private static Vector3 sMousePosition;

        #region Simulation (the host)
        /// <summary>GetKeyUp(pKey) is true during the next Engine.Frame only (the Android back key is Escape).</summary>
        public static void SimulateKeyUp(KeyCode pKey)
        {
            int tFrame = Engine.FrameCount + 1;
            if (sKeysUpFrame != tFrame)
            {
                sKeysUp.Clear();
                sKeysUpFrame = tFrame;
            }
            sKeysUp.Add(pKey);
        }

        /// <summary>The touches of the coming frame; a touch held over several frames is set again for each.</summary>
        public static void SetTouches(params Touch[] pTouches)
        {
            sTouches = pTouches == null ? new Touch[0] : (Touch[])pTouches.Clone();
            sTouchesFrame = Engine.FrameCount + 1;
            if (sTouches.Length > 0) sMousePosition = sTouches[0].position;
        }

        private static Touch[] CurrentTouches
        {
            get { return sTouchesFrame == Engine.FrameCount ? sTouches : new Touch[0]; }
        }
        #endregion

        #region Keys
        public static bool GetKeyUp(KeyCode pKey)
        {
            return sKeysUpFrame == Engine.FrameCount && sKeysUp.Contains(pKey);
        }

        /// <summary>A simulated key press is one frame long: down and up in the same frame.</summary>
        public static bool GetKeyDown(KeyCode pKey)
        {
            return GetKeyUp(pKey);
        }

        public static bool GetKey(KeyCode pKey)
        {
            return GetKeyUp(pKey);
        }

        public static bool anyKey
        {
            get { return sKeysUpFrame == Engine.FrameCount && sKeysUp.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return anyKey; }
        }

        public static float GetAxis(string pAxisName)
        {
            return 0f;
        }
        #endregion

        #region Touches
        public static int touchCount
        {
            get { return CurrentTouches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])CurrentTouches.Clone(); }
        }

        public static Touch GetTouch(int pIndex)
        {
            Touch[] tTouches = CurrentTouches;
            if (pIndex < 0 || pIndex >= tTouches.Length) throw new ArgumentException("Index out of bounds.");
            return tTouches[pIndex];
        }

        public static bool multiTouchEnabled { get; set; }

        public static DeviceOrientation deviceOrientation
        {
            get { return DeviceOrientation.LandscapeLeft; }
        }

        public static Vector3 acceleration
        {
            get { return new Vector3(0f, 0f, -1f); }
        }
        #endregion

        #region Mouse (the first touch)
        public static Vector3 mousePosition
        {
            get { return sMousePosition; }
        }

        public static bool GetMouseButton(int pButton)
        {
            Touch[] tTouches = CurrentTouches;
            return pButton == 0 && tTouches.Length > 0 && tTouches[0].phase != TouchPhase.Ended && tTouches[0].phase != TouchPhase.Canceled;
        }

        public static bool GetMouseButtonDown(int pButton)
        {
            Touch[] tTouches = CurrentTouches;
            return pButton == 0 && tTouches.Length > 0 && tTouches[0].phase == TouchPhase.Began;
        }

        public static bool GetMouseButtonUp(int pButton)
        {
            Touch[] tTouches = CurrentTouches;
            return pButton == 0 && tTouches.Length > 0 && (tTouches[0].phase == TouchPhase.Ended || tTouches[0].phase == TouchPhase.Canceled);
        }
        #endregion
    }

    /// <summary>One finger on the screen during one frame.</summary>
    public struct Touch
    {
        public Touch(int pFingerId, Vector2 pPosition, Vector2 pDeltaPosition, TouchPhase pPhase) : this()
        {
            fingerId = pFingerId;
            position = pPosition;
            deltaPosition = pDeltaPosition;
            deltaTime = Time.deltaTime;
            tapCount = 1;
            phase = pPhase;
        }

        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }
}
