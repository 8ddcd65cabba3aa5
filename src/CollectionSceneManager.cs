/*
 * Drives the collection scene's screen transitions. On Start it refreshes the collection and fades
 * a black overlay away. Each Move method hides all windows, fades the overlay in, sets
 * Player.I.NextScene and loads the "Loader" scene. The class also toggles the buy and restore
 * buttons and raises OnMapButtonUpdate. ShowLoading and HideLoading fade a separate loading shadow
 * and animation sprite.
 */
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectionSceneManager : wqLocalSingletonBehaviour<CollectionSceneManager>
    {
        public wqWindowManager windowManager;
        [SerializeField] private CollectionManager collectionManager;
        [SerializeField] private Animation bottomPanelAnim;
        [SerializeField] private tk2dSprite shadowScene;
        [SerializeField] public GameObject selectEffect;
        
        [Header("Panel Buttons")]
        public tk2dSpriteButton m_BuyButton;
        public tk2dTextMesh m_BuyButtonLabel;
        public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
        public tk2dSpriteButton m_RestoreButton;
        public tk2dTextMesh m_RestoreButtonLabel;

        [Header("Loading Animation")]
        public tk2dSprite m_ShadowBack;
        public tk2dSprite m_SpriteAnim;

        public delegate void LevelsDataChanged();
        public event LevelsDataChanged OnMapButtonUpdate;

        /// <summary>
        /// Starts the main menu music each time the object is enabled, not only when the scene
        /// first loads.
        /// </summary>
        private void OnEnable()
        {
            AudioManager.I.PlayMusic(AudioClipId.music_main_menu);
        }
        
        void Start()
        {
            collectionManager.LoadCollection();
            StartCoroutine(FadeIn());
        }

        /// <summary>
        /// Each label color change is followed by Commit, so the text mesh is rebuilt with the new
        /// color. Both buttons always share one state.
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

        public void OnGameBought(bool _result)
        {

        }

        /// <summary>
        /// Mode 0 leads to the main menu and mode 1 leads to the meta map, both through FadeOut.
        /// </summary>
        public void MoveToMainMenu()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(0));
        }

        public void MoveToMetaMap()
        {
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(1));
        }

        /// <summary>
        /// Turns the selection effect on if it was off, then notifies subscribers. With no
        /// subscribers the event is null and is skipped.
        /// </summary>
        public void UpdateButtons()
        {
            if (!selectEffect.gameObject.activeSelf)
            {
                selectEffect.gameObject.SetActive(true);
            }
            if (OnMapButtonUpdate != null)
            {
                OnMapButtonUpdate();
            }
        }

        private void Update()
        {
        } 

        IEnumerator FadeIn()
        {
            Color col = new Color(0, 0, 0, 1);
            shadowScene.color = col;
            
            shadowScene.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);

            // After a 0.1 second hold at full black, alpha falls by 1.5 per second of scaled frame
            // time. The fade lasts about two thirds of a second before the overlay is switched
            // off.
            while (col.a > 0)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }
            
            shadowScene.gameObject.SetActive(false);
        }

        IEnumerator FadeOut(int mode)
        {
            Color col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);

            while (col.a < 1)
            {
                shadowScene.color = col;
                // Alpha rises by 2 per second, so the screen darkens over about half a second
                // before the scene changes.
                col.a = Mathf.Min(1, col.a + 2f * Time.deltaTime);
                yield return 0;
            }

            // Переход
            if (mode == 0)
            {
                // Any mode other than 0 or 1 leaves NextScene unchanged but still loads the Loader
                // scene.
                Player.I.NextScene = "MainMenu";
            }
            else if (mode == 1)
            {
                Player.I.NextScene = "MetaMap";
            }

            // Send Statistics for Loading New Level
            AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel.ToString());
            // The analytics event is sent first, named m_PlayingOnLevel followed by the current
            // level as text. The Loader scene then replaces this one.
            Application.LoadLevel("Loader");

        }

        IEnumerator ShowLoading()
        {
            float col = 0;
            m_ShadowBack.gameObject.SetActive(true);
            m_SpriteAnim.gameObject.SetActive(true);

            // The back shadow stays at half the animation's alpha, so it ends at 0.5 while the
            // animation ends at 1, after about half a second.
            while (col < 1)
            {
                m_ShadowBack.alpha = col / 2;
                m_SpriteAnim.alpha = col;
                col = Mathf.Min(1, col + 2f * Time.deltaTime);
                yield return 0;
            }

        }

        IEnumerator HideLoading()
        {
            float col = 1;

            // Reverses ShowLoading at 1.5 per second, then deactivates both sprites once alpha
            // reaches 0.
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
    }
}
