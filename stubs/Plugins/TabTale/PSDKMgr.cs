// Stand-in for TabTale PSDK's PSDKMgr (TabTale PSDK is not available here): the PSDK services'
// manager; no PSDK popup is ever open, so it never takes the back button.
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
    public class PSDKMgr
    {
        /// <summary>Whether a PSDK popup used the back button (none is shown here).</summary>
        public bool OnBackPressed()
        {
            Engine.Log("plugin", "PSDKMgr.OnBackPressed -> false");
            return false;
        }
    }
}
