// Stand-in for UnityEngine.Handheld (Unity is not available here): the phone's movie player and
// activity indicator; a movie returns at once, and each request is logged.
using System;

namespace UnityEngine
{
    public static class Handheld
    {
        private static AndroidActivityIndicatorStyle sActivityIndicatorStyle = AndroidActivityIndicatorStyle.DontShow;

        public static bool PlayFullScreenMovie(string pPath)
        {
            return PlayFullScreenMovie(pPath, new Color(0f, 0f, 0f, 1f), FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string pPath, Color pBackgroundColor)
        {
            return PlayFullScreenMovie(pPath, pBackgroundColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
        }

        public static bool PlayFullScreenMovie(string pPath, Color pBackgroundColor, FullScreenMovieControlMode pControlMode)
        {
            return PlayFullScreenMovie(pPath, pBackgroundColor, pControlMode, FullScreenMovieScalingMode.AspectFit);
        }

        /// <summary>Logs the movie and returns at once, as if it had been watched to the end.</summary>
        public static bool PlayFullScreenMovie(string pPath, Color pBackgroundColor, FullScreenMovieControlMode pControlMode, FullScreenMovieScalingMode pScalingMode)
        {
            Engine.Log("plugin", "PlayFullScreenMovie " + pPath + " " + pControlMode + " " + pScalingMode);
            return true;
        }

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle pStyle)
        {
            sActivityIndicatorStyle = pStyle;
            Engine.Log("plugin", "SetActivityIndicatorStyle " + pStyle);
        }

        public static void SetActivityIndicatorStyle(iOSActivityIndicatorStyle pStyle)
        {
            Engine.Log("plugin", "SetActivityIndicatorStyle " + pStyle);
        }

        public static int GetActivityIndicatorStyle()
        {
            return (int)sActivityIndicatorStyle;
        }

        public static void StartActivityIndicator()
        {
            Engine.Log("plugin", "StartActivityIndicator");
        }

        public static void StopActivityIndicator()
        {
            Engine.Log("plugin", "StopActivityIndicator");
        }

        public static void Vibrate()
        {
            Engine.Log("plugin", "Vibrate");
        }

        public static bool use32BitDisplayBuffer { get; set; }
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3,
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3,
    }

    public enum AndroidActivityIndicatorStyle
    {
        DontShow = -1,
        Large = 0,
        InversedLarge = 1,
        Small = 2,
        InversedSmall = 3,
    }

    public enum iOSActivityIndicatorStyle
    {
        DontShow = -1,
        WhiteLarge = 0,
        White = 1,
        Gray = 2,
    }
}
