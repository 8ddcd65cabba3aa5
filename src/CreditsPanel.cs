/*
 * Credits window whose OK button switches the shared window manager back to SettingsPanel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class CreditsPanel : wqWindowCustomClip
    {
        public void OnButtonOk_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel");
        }
    }
}
