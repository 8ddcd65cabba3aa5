/*
 * Runs the main menu scene. Start hides buttons based on platform and project settings, fades a
 * black overlay out and starts the menu music. If no profile is selected after the fade, mobile
 * creates a default profile and desktop asks for a name. Panel buttons open windows through
 * windowManager. Quitting goes through a confirm panel whose texts and callbacks sit in the shared
 * static GUIPanelsParams. Leaving for the map or the collection sets the current level, hides the
 * windows and fades to black. It then picks Player.NextScene and loads the "Loader" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TimeManagerEngine
{
    public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
    {
        /// <summary>
        /// This is public because NewPlayerPanel reaches it through MainMenuManager.Instance to
        /// switch windows.
        /// </summary>
        public wqWindowManager windowManager;

        [SerializeField]
        private Animation bottomPanelAnim;

        [SerializeField]
        private tk2dSprite shadowScene;

        [SerializeField]
        private GameObject exitButton;

        [SerializeField]
        private GameObject trophyButton;

        [SerializeField]
        private GameObject welcomeLabel;

        [SerializeField]
        private GameObject profilesButton;

        [SerializeField]
        private GameObject bonusButton;

        [SerializeField]
        private GameObject collectionsButton;

        [SerializeField]
        private GameObject gameNameText;

        [SerializeField]
        private GameObject otherGamesButton;

        // Use this for initialization
        void Start()
        {
			otherGamesButton.gameObject.SetActive(false);

			bonusButton.gameObject.SetActive(false);

            Debug.Log("This is a debug build!");

            Debug.Log("This is a debug build!");

			Debug.Log("This is a debug build!");

			Debug.Log("This is a debug build!");

			Debug.Log("This is a debug build!");

			// On Android and iOS the exit, welcome and profile controls are hidden, and FadeIn
			// creates a default "Player" profile instead of showing the name dialog.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                exitButton.SetActive(false);
                welcomeLabel.SetActive(false);
                profilesButton.SetActive(false);
            }
            StartCoroutine(FadeIn());

            AudioManager.I.PlayMusic(AudioClipId.music_main_menu);

            if (!ProjectSettings.I.isTrophiesEnabled)
            {
                trophyButton.SetActive(false);
            }

            // This is a Unity null check, so the scene may leave gameNameText unassigned.
            if (gameNameText)
            {
                gameNameText.SetActive(ProjectSettings.I.showLocalizedGameName);
            }
		}

        public void OpenPlayerPanel()
        {
            windowManager.ShowWnd("PlayersPanel", true, false, true);
        }

        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true, false, true);
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true, false, true);
        }

        public void OpenBonusPanel()
        {
            windowManager.ShowWnd("BonusPanel", true, false, true);
        }

        public void OpenOtherGames()
        {
        }

        public void MovetoCollectionPanel()
        {
            // Before leaving, the highest unlocked level becomes the current one.
            Player.I.CurrentLevel = Player.I.MaxAvailableLevel;
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(1));
        }

        public void MoveToMap()
        {
            Player.I.CurrentLevel = Player.I.MaxAvailableLevel;
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(0));
        }

        public void OnButtonQuit_Click()
        {
            // The confirm texts and both callbacks must be stored in GUIPanelsParams before
            // ChangeWndTo, because ConfirmPanel takes them from there.
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");

            GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;

            windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        private void OnQuitConfirmYes_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel", true, false);
            // Progress is saved before the application quits.
            Player.Instance.Save();
            Application.Quit();
        }

        private void OnQuitConfirmNo_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel", true, false);
        }

        private IEnumerator FadeIn()
        {
            // Alpha falls by 1.5 per second, so the overlay clears in about 0.67 s, which is about
            // 40 frames at 60 fps. The colour is assigned before each decrement, and the overlay
            // is then deactivated.
            Color col = new Color(0, 0, 0, 1);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_show");
            while (col.a > 0)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }
            shadowScene.gameObject.SetActive(false);

            // The profile check runs only after the fade has finished.
            if (string.IsNullOrEmpty(Player.Instance.SelectedId))
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Player.I.AddPlayer("Player");
                }
                else
                {
                    windowManager.ShowWnd("NewPlayerPanel", true, false, true);
                }
            }
        }

        private IEnumerator FadeOut(int mode)
        {
            // Alpha rises by 2 per second, so the screen is fully black after about 0.5 s.
            Color col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");
            while (col.a < 1)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1, col.a + 2 * Time.deltaTime);
                yield return 0;
            }

            // Mode 0, from MoveToMap, leads to the map or the first comic. Mode 1, from
            // MovetoCollectionPanel, leads to the collection.
            if (mode < 1)
            {
                // The first comic plays only while just level 1 is unlocked. Its flag is saved at
                // once, so it is not shown again.
                if (Player.I.MaxAvailableLevel == 1 && Player.I.comicsShowed[0] == 0)
                {
                    Player.I.NextScene = "Comics01";
                    Player.I.comicsShowed[0] = 1;
                    Player.I.Save();
                }
                else
                {
                    Player.I.NextScene = "MetaMap";
                }
            }
            else
            {
                Player.I.NextScene = "Collection";
                AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel);
            }

            // NextScene is set in every branch before the "Loader" scene is loaded.
            SceneManager.LoadScene("Loader");
        }
    }
}
