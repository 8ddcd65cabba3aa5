/*
 * Drives the map screen. On enable it plays menu music and hides the optional buttons, and on
 * Start it picks which of two maps to show and fades the scene in from black. Button handlers
 * either open panels through the window manager, or fade to black and load the Loader scene after
 * writing the next scene into Player. A successful purchase or restore unlocks all 60 levels,
 * saves, and raises OnMapButtonUpdate so subscribed map buttons refresh. A loading overlay fades
 * in when a purchase or restore starts and fades out when its result arrives.
 */
namespace TimeManagerEngine
{
    using System.Collections;
    using System.Collections.Generic;

    using UnityEngine;

    /// <summary>
    /// Scene-local single instance; other code reaches it as MetaMapManager.I, for example to call
    /// UpdateButtons.
    /// </summary>
    public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
    {
        // Window manager
        public wqWindowManager windowManager;

        // Links
        [SerializeField]
        private Animation bottomPanelAnim;
        [SerializeField]
        private tk2dSprite shadowScene;
        [SerializeField]
        private GameObject trophyButton;
        [SerializeField]
        private GameObject changeMapButton;
        [SerializeField]
        private GameObject changeMapButtonLabel1;
        [SerializeField]
        private GameObject changeMapButtonLabel2;
        public GameObject selectEffect;
        [SerializeField]
        private GameObject otherGamesButton;
        
        // Panel Buttons
        [Header("Panel Buttons")]
        public tk2dSpriteButton m_BuyButton = null;
        public tk2dTextMesh m_BuyButtonLabel = null;
        /// <summary>
        /// Half-grey colour given to the buy and restore labels when ActivateButton(false) disables
        /// them.
        /// </summary>
        public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public tk2dSpriteButton m_RestoreButton = null;
        public tk2dTextMesh m_RestoreButtonLabel = null;

        // Loading Animation
        [Header("Loading Animation")]
        public tk2dSprite m_ShadowBack = null;
        public tk2dSprite m_SpriteAnim = null;

        // Maps
        [Header("Decor")]
        public GameObject[] Decor;
        [Header("Maps")]
        public GameObject Map1;
        public GameObject Map2;
        // Internal values
        int lastOpenMap;
        /// <summary>
        /// Raised by UpdateButtons so that subscribers can redraw after unlocks or star changes.
        /// </summary>
        public delegate void LevelsDataChanged();
        public event LevelsDataChanged OnMapButtonUpdate;

        #region MonoBehaviours
        /// <summary>
        /// OnEnable this instance.
        /// </summary>
        void OnEnable()
        {
            AudioManager.I.PlayMusic(AudioClipId.music_main_menu);

            // These four buttons start hidden on every enable.
            otherGamesButton.gameObject.SetActive(false);
            changeMapButton.gameObject.SetActive(false);

            m_BuyButton.gameObject.SetActive(false);
            m_RestoreButton.gameObject.SetActive(false);

            if (!ProjectSettings.I.isTrophiesEnabled)
            {
                trophyButton.SetActive(false);
            }
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            // Map1 is forced on and Map2 off first, because ChangeMap only toggles. Past level 50,
            // one toggle leaves Map2 showing: CurrentLevel 51 shows Map2, while 50 keeps Map1.
            Map1.SetActive(true);
            Map2.SetActive(false);

            if (Player.I.CurrentLevel > 50)
                ChangeMap();

            // FadeIn starts after the map choice, so the right map is already active under the
            // black overlay.
            StartCoroutine(FadeIn());
        }

        #endregion

        #region Button Actions
       
        public void GetProductData(bool _connected)
        {
          
        }

        /// <summary>
        /// Occurs when product data is received.
        /// </summary>
        public void OnGetProductsData(bool _result, HashSet<string> _products)
        {
            // Only the success flag is read; the product set is not used, and any failure greys
            // both buttons.
            if (_result)
                this.ActivateButton(true);
            else
                this.ActivateButton(false);
        }

        /// <summary>
        /// Sets label colour and button state together for both buy and restore. Commit applies
        /// each colour change to its text mesh.
        /// </summary>
        public void ActivateButton(bool _activate)
        {
            if (_activate)
            {
                m_BuyButtonLabel.color = Color.white;
                m_BuyButtonLabel.Commit();
                m_RestoreButtonLabel.color = Color.white;
                m_RestoreButtonLabel.Commit();
                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
            else
            {
                m_BuyButtonLabel.color = m_DisabledColor;
                m_BuyButtonLabel.Commit();
                m_RestoreButtonLabel.color = m_DisabledColor;
                m_RestoreButtonLabel.Commit();
                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                m_RestoreButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }

        }

        public void OnButtonBuy_Clicked()
        {

            // Only the overlay starts here; OnGameBought or OnRestorePurchases ends it when the
            // store answers.
            StartCoroutine(ShowLoading());
        }


        /// <summary>
        /// Occurs when game is bought.
        /// </summary>
        public void OnGameBought(bool _result)
        { 
            if (_result)
            {
                // Covers indices 0 to 59, so levelUnlock must hold at least 60 entries.
                for (int i = 0; i < 60; i++)
                    Player.I.levelUnlock[i] = 1;
                UpdateButtons();
                Player.I.Save();

                Player.I.isGameBought = true;

                PlayerProfile.I.Save();
                
                // Once the game is bought, buy and restore stay hidden for the rest of this
                // screen.
                m_BuyButton.gameObject.SetActive(false);
                m_RestoreButton.gameObject.SetActive(false);
            }
            else
            {
                Debug.Log("Game wasn't bought!");
            }
            // StopAllCoroutines halts every coroutine on this behaviour, including ShowLoading and
            // any FadeIn still running, so HideLoading is the only thing changing the overlay
            // alphas.
            StopAllCoroutines();
            StartCoroutine(HideLoading());
        }

        public void OnButtonRestore_Clicked()
        {
            StartCoroutine(ShowLoading());
        }

        /// <summary>
        /// Occurs when purchases are restored.
        /// </summary>
        public void OnRestorePurchases(bool _result, HashSet<string> _products)
        {
            if (_result)
            {
                // Each product named BuyFullGame takes the full purchase path. That call starts
                // its own HideLoading, which the lines below stop and restart, so only one
                // fade-out runs.
                foreach (var item in _products)
                {
                    if (item == "BuyFullGame")
                        OnGameBought(true);
                }
            }


            StopAllCoroutines();
            StartCoroutine(HideLoading());
        }
        /// <summary>
        /// Opens the achievements panel.
        /// </summary>
        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true, false, true);
        }

        public void OpenOtherGames()
        {
        }

        /// <summary>
        /// Opens the settings panel.
        /// </summary>
        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true, false, true);
         
        }
        /// <summary>
        /// Moves to main menu.
        /// </summary>
        public void MoveToMainMenu()
        {
            // All windows hide before the fade. The FadeOut argument picks the destination: 0 is
            // the main menu, 1 the game and 2 the collection.
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(0));
        }
        /// <summary>
        /// Moves to levels collection
        /// </summary>
        public void MoveToCollection()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(2));
        }
        /// <summary>
        /// Moves to game.
        /// </summary>
        public void MoveToGame()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(1));
        }
        public void UpdateButtons()
        {
            // The select effect is switched on whenever the buttons refresh.
            if (!selectEffect.gameObject.activeSelf)
                selectEffect.gameObject.SetActive(true);
            // The null check skips raising the event when there are no subscribers.
            if (OnMapButtonUpdate != null)
            OnMapButtonUpdate();
        }

        public void ChangeMap()
        {
            // Each object flips on its own, so the maps and the labels stay opposite only if each
            // pair starts opposite. Start sets the maps but not the labels.
            Map1.SetActive(!Map1.activeSelf);
            Map2.SetActive(!Map2.activeSelf);
            changeMapButtonLabel1.SetActive(!changeMapButtonLabel1.activeSelf);
            changeMapButtonLabel2.SetActive(!changeMapButtonLabel2.activeSelf);
        }

        #endregion

        #region Private functions
        void Update()
        {
            // Cheat keys work only when ProjectSettings enables them.
            if (!ProjectSettings.I.isCheatEnabled)
                return;
            
            if (Input.GetKeyDown(KeyCode.O))
            {
				// Pressing O makes all 60 levels available, gives three stars to the first 48
				// entries and one star to every later entry, then refreshes the buttons.
				Player.Instance.MaxAvailableLevel = 60;
                for (int i = 0; i < Player.Instance.levelStars.Length; i++)
                {
                    if (i < 48)
                        Player.Instance.levelStars[i] = 3;
                    else
                        Player.Instance.levelStars[i] = 1;
                }
                UpdateButtons();
            }      

        }

        /// <summary>
        /// Starts fully black and waits 0.1 s while the bottom panel animation begins. Alpha then
        /// drops by 1.5 per second, so the fade takes about 0.67 s, and the overlay is deactivated
        /// once clear.
        /// </summary>
        IEnumerator FadeIn()
        {
            Color col = new Color(0, 0, 0, 1);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_show");
            yield return new WaitForSeconds(0.1f);

            while (col.a > 0)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }
            shadowScene.gameObject.SetActive(false);
        }
        /// <summary>
        /// Fades to black at 2 per second, about 0.5 s. It then sets Player.I.NextScene from the
        /// mode, sends the playing-on-level event once, and loads Loader.
        /// </summary>
        IEnumerator FadeOut(int mode)
        {
            Color col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");
            while (col.a < 1)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1, col.a + 2f * Time.deltaTime);
                yield return 0;
            }

            if (mode == 0)
            {
                Player.I.NextScene = "MainMenu";
            }

            else if (mode == 2)
            {
                AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
                Player.I.NextScene = "Collection";
            }
            else
            {
                // With comic 5 not yet shown, level 50 goes to the game, while level 51 reloads
                // MetaMap through the loader once, and the flag is saved.
                if (Player.I.comicsShowed[5] == 0 && Player.I.CurrentLevel == 50)
                {
                    Player.I.NextScene = "Game_temp";
                }
                else if (Player.I.comicsShowed[5] == 0 && Player.I.CurrentLevel == 51)
                {
                    Player.I.NextScene = "MetaMap";
                    Player.I.comicsShowed[5] = 1;
                    Player.I.Save();
                }
                else
                {
                    Player.I.NextScene = "Game_temp";
                }
            }
            // Mode 2 has already sent this same event, so it is not sent again for it.
            if (mode != 2)
                AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
            // Loader is loaded in every mode; only NextScene differs.
            Application.LoadLevel("Loader");
        }

        /// <summary>
        /// The backdrop reaches half the spinner's alpha, rising at 2 per second. Nothing hides the
        /// overlay at the end, so it stays visible until HideLoading runs.
        /// </summary>
        IEnumerator ShowLoading()
        {
            float col = 0;
            m_ShadowBack.gameObject.SetActive(true);
            m_SpriteAnim.gameObject.SetActive(true);
            while (col < 1)
            {
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                col = Mathf.Min(1, col + 2f * Time.deltaTime);
                yield return 0;
            }
        }

        /// <summary>
        /// Fades both sprites out at 1.5 per second, about 0.67 s, and then deactivates them.
        /// </summary>
        IEnumerator HideLoading()
        {
            float col = 1;
            while (col > 0)
            {
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                col = Mathf.Max(0, col - 1.5f * Time.deltaTime);
                yield return 0;
            }
            m_ShadowBack.gameObject.SetActive(false);
            m_SpriteAnim.gameObject.SetActive(false);
        }

        /// <summary>
        /// Uses immediate-mode GUI, so it only works when called during an OnGUI pass.
        /// </summary>
        private void DrawComplexityGUI()
        {
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;

            // The selected profile's complexity is used as an index into Easy, Medium and Hard.
            int cur = PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity;

            // The 310 by 65 box is centred on the top edge. Its rect starts at y = -32.5, so half
            // of it lies above the screen.
            Vector2 center = new Vector2(Screen.width / 2, 0);
            Vector2 size = new Vector2(310, 65);
            Rect rect = new Rect(center.x - size.x / 2, center.y - size.y / 2, size.x, size.y);
            GUI.Box(rect, "");

            GUILayout.BeginArea(rect);
            GUILayout.BeginHorizontal();
            GUILayout.Space(10);
            GUILayout.BeginVertical();
            GUILayout.Space(10);

            GUILayout.BeginHorizontal();
            GUILayout.Label("Complexity: ",
               GUILayout.ExpandWidth(false)
            );

            GUILayout.EndHorizontal();
            // Shows three buttons in one row. A click returns that button's index; otherwise cur
            // comes back unchanged.
            cur = GUILayout.SelectionGrid(
                cur,
                new string[] { "Easy", "Medium", "Hard" },
                3
            );
            GUILayout.Space(10);
            GUILayout.EndVertical();
            GUILayout.Space(10);
            GUILayout.EndHorizontal();
            GUILayout.EndArea();

            // Written back on every call, even when nothing was clicked.
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity = cur;

        }
		
        #endregion
    }
}
