// Stand-in for UnityEngine.Input (Unity is not available here): the keys and touches of a frame are
// what the host feeds in for the coming frame (SimulateKeyUp, SetTouches); UICamera and the
// FingerGestures recognizers read the touches.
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

        /// <summary>
        /// The touches of the coming frame (the next Engine.Frame); a finger held over several frames
        /// is set again for each, with its phase. No touches: no finger is down.
        /// </summary>
        public static void SetTouches(params Touch[] pTouches)
        {
            sTouches = (Touch[])pTouches.Clone();
            sTouchesFrame = Engine.FrameCount + 1;
        }
        #endregion

        public static bool GetKeyUp(KeyCode pKey)
        {
            return sKeysUpFrame == Engine.FrameCount && sKeysUp.Contains(pKey);
        }

        /// <summary>The touches of this frame, ended and cancelled ones included (their last frame).</summary>
        public static Touch[] touches
        {
            get { return sTouchesFrame == Engine.FrameCount ? (Touch[])sTouches.Clone() : new Touch[0]; }
        }

        /// <summary>A phone in the landscape the game is played in.</summary>
        public static DeviceOrientation deviceOrientation
        {
            get { return DeviceOrientation.LandscapeLeft; }
        }
    }

    /// <summary>One finger on the screen during one frame (pixels, origin bottom left).</summary>
    public struct Touch
    {
        public Touch(int pFingerId, Vector2 pPosition, TouchPhase pPhase) : this()
        {
            fingerId = pFingerId;
            position = pPosition;
            phase = pPhase;
        }

        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4,
    }

    public enum KeyCode
    {
        Escape = 27,
    }
}
