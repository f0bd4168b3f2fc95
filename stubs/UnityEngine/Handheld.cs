// Stand-in for UnityEngine.Handheld (Unity is not available here): the phone's movie player and
// activity indicator; a movie returns at once, and each request is logged.
using System;

namespace UnityEngine
{
    public static class Handheld
    {
        /// <summary>Logs the movie and returns at once, as if it had been watched to the end.</summary>
        public static bool PlayFullScreenMovie(string pPath, Color pBackgroundColor, FullScreenMovieControlMode pControlMode, FullScreenMovieScalingMode pScalingMode)
        {
            Engine.Log("plugin", "PlayFullScreenMovie " + pPath + " " + pControlMode + " " + pScalingMode);
            return true;
        }

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle pStyle)
        {
            Engine.Log("plugin", "SetActivityIndicatorStyle " + pStyle);
        }

        public static void StartActivityIndicator()
        {
            Engine.Log("plugin", "StartActivityIndicator");
        }

        public static void StopActivityIndicator()
        {
            Engine.Log("plugin", "StopActivityIndicator");
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFit = 1,
    }

    public enum AndroidActivityIndicatorStyle
    {
        Small = 2,
    }
}
