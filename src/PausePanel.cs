/*
 * Handles the pause window's buttons. Restart, map and menu do not act at once: each writes a
 * localized title and body plus yes and no callbacks into the shared static GUIPanelsParams and
 * switches to ConfirmPanel, which then calls one of the handlers here. Continue and settings act
 * directly.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class PausePanel : wqWindowCustomClip
    {
        public void OnButtonContinue_Click()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this);
            // Game time scale is set back to 1 so game time advances again at normal speed.
            AppTimer.Instance.gameTimeScale = 1;
        }

        public void OnButtonRestart_Click()
        {
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_restart");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("pause_dlg_confirm_restart");
            GUIPanelsParams.OnConfirmYes = OnRestartConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnConfirmNo_Clicked;

            GameGUIManager.Instance.windowManager.ChangeWndTo("ConfirmPanel");
        }

        public void OnButtonSettings_Clicked()
        {
            GameGUIManager.Instance.windowManager.ChangeWndTo("SettingsPanel");
        }

        public void OnButtonMap_Clicked()
        {
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_exit_to_map");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("pause_dlg_confirm_exit_to_map");
            GUIPanelsParams.OnConfirmYes = OnMapConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnConfirmNo_Clicked;

            GameGUIManager.Instance.windowManager.ChangeWndTo("ConfirmPanel");
        }

        public void OnButtonMenu_Clicked()
        {
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_exit_to_menu");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("pause_dlg_confirm_exit_to_menu");
            GUIPanelsParams.OnConfirmYes = OnMenuConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnConfirmNo_Clicked;

            GameGUIManager.Instance.windowManager.ChangeWndTo("ConfirmPanel");
        }

        public void OnRestartConfirmYes_Clicked()
        {
            // The analytics event name is the restart prefix with the current level number
            // appended, and it is sent before the level is reset.
            AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);
            LevelDataManager.Instance.RestartLevel();
            // All windows, including the confirm dialog, are closed before moving back into the
            // game.
            GameGUIManager.Instance.windowManager.HideAll(true);
            GameGUIManager.Instance.MoveToGame(true);
        }

        public void OnMapConfirmYes_Clicked()
        {
            // Hides this pause window before leaving the level; the map and menu handlers differ
            // only in their destination.
            GameGUIManager.Instance.windowManager.HideWnd(this);
            GameGUIManager.Instance.MoveToMetaMap();
        }

        public void OnMenuConfirmYes_Clicked()
        {
            GameGUIManager.Instance.windowManager.HideWnd(this);
            GameGUIManager.Instance.MoveToMainMenu();
        }

        public void OnConfirmNo_Clicked()
        {
            // Declining any confirmation switches back to the pause window instead of resuming
            // play.
            GameGUIManager.Instance.windowManager.ChangeWndTo("PausePanel");
        }
    }
}
