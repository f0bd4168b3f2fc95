// Stand-in for the Tallenor app-shelf icon plug-in (not available here): the "more apps" icon fed
// from a JSON index; the request is logged, nothing is downloaded or shown.
using System;
using UnityEngine;

namespace TallenorCommon.EmbeddedAdvertising
{
    public class TallenorAppShelfIconController : MonoBehaviour
    {
        private static TallenorAppShelfIconController sSharedController;

        /// <summary>The controller, made on first use on the object "TallenorAppShelfIconController".</summary>
        public static TallenorAppShelfIconController SharedController
        {
            get
            {
                if (sSharedController == null)
                {
                    GameObject tGo = new GameObject("TallenorAppShelfIconController");
                    sSharedController = tGo.AddComponent<TallenorAppShelfIconController>();
                }
                return sSharedController;
            }
        }

        public static void InitAd(string pIndexJsonUrl)
        {
            Engine.Log("plugin", "TallenorAppShelfIconController.InitAd " + pIndexJsonUrl);
        }
    }
}
