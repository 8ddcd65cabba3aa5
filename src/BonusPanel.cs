/*
 * Window whose buttons close it or send the window manager to other named windows: Cancel goes to
 * SettingsPanel, the music, sketch and guide buttons go to the collector panels, and Create goes
 * to NewPlayerPanel. Delete hands a confirmation to ConfirmPanel through static GUIPanelsParams
 * fields, and either callback then returns to PlayersPanel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class BonusPanel : wqWindowCustomClip
    {
        private int complexityInt;

        void Start() {
        }

        protected override void OnStartShow()
        {
            base.OnStartShow();
            // Reads the selected profile's complexity on each show; selectedId must pick an
            // existing entry of ids.
            complexityInt = PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity;
        }

       
        private void UpdateButtons() {
            
        }

        public void OnButtonOk_Clicked() {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this,true);
        }

        public void OnButtonCancel_Clicked() {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
        }

        public void OnButtonMusic_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("CollectorsMusicPanel", true, true, true);
        }

        public void OnButtonSketch_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("CollectorsSketchPanel", true, true, true);
        }

        public void OnButtonGuide_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("CollectorsGuidePanel", true, true, true);
        }

        /// <summary>
        /// Unlike the collector buttons, Create switches windows without first hiding this one.
        /// </summary>
        public void OnButtonCreate_Clicked() {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }

        public void OnButtonDelete_Clicked() {
            
			// With a single profile left, nothing happens and no confirmation opens.
			if (Player.Instance.Ids.Count == 1) {
				return;
			}
			
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("profiles_txt_header");
            // The selected id fills the {0} placeholder of the localized confirmation text.
            GUIPanelsParams.confirmBody = string.Format(LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm"), Player.Instance.SelectedId);
            GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
            GUIPanelsParams.OnConfirmNo = OnDeleteConfirm_No;
            
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        public void OnDeleteConfirm_Yes() {
            // The window switch is requested before DeletePlayer runs.
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
            Player.I.DeletePlayer();
            UpdateButtons();
        }

        public void OnDeleteConfirm_No() {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
        }
    }
}
