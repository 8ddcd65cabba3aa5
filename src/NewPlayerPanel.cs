/*
 * Dialog for creating a profile name. On show it clears the input and, when no profiles exist,
 * disables Cancel and remembers it is the first launch. Ok trims the name and rejects an empty or
 * existing one through MessagePanel, whose Ok reopens this dialog. A valid name is added with
 * Player.AddPlayer. The dialog then just closes on first launch, or otherwise returns to
 * PlayersPanel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class NewPlayerPanel : wqWindowCustomClip
    {
        [SerializeField]
        private tk2dSpriteButton cancelButton;

        [SerializeField]
        private tk2dUITextInput nameInput;

        private bool isFirstLaunch;

        protected override void Awake()
        {
            base.Awake();
            // The placeholder text is set once, in Awake, from the localized string.
            nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
        }

        protected override void OnStartShow()
        {
            nameInput.Text = "";
            // With no profiles, Cancel is disabled, so a profile must be created.
            if (Player.Instance.Ids.Count <= 0)
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                isFirstLaunch = true;
            }
            else
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                isFirstLaunch = false;
            }
            base.OnStartShow();
        }

        public void OnButtonOk_Clicked()
        {
            // Trimming means "  Ann " is checked and stored as "Ann", and a name of only spaces
            // counts as empty.
            string name = nameInput.Text.Trim();

            if (!string.IsNullOrEmpty(name))
            {
                if (Player.Instance.Ids.Contains(name))
                {
                    GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                    GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_exist");
                    // The message callback set here reopens this dialog after the error is
                    // acknowledged.
                    GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;
                    MainMenuManager.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);
                    return;
                }
                Player.I.AddPlayer(name);
            }
            else
            {
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");
                GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;
                MainMenuManager.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);
                return;
            }

            // On first launch the dialog only hides, leaving the main menu. Otherwise control goes
            // back to the profile list.
            if (isFirstLaunch)
            {
                MainMenuManager.Instance.windowManager.HideWnd(this, true, false);
                isFirstLaunch = false;
            }
            else
            {
                MainMenuManager.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
            }
        }

        public void OnButtonCancel_Clicked()
        {
            MainMenuManager.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
        }

        public void OnMessageOk_Clicked()
        {
            MainMenuManager.Instance.windowManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }
    }
}
