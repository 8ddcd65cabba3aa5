/*
 * Runs a window that unlocks levels either by purchase or by watching a rewarded video. Video
 * callbacks only set flag pairs; Update applies them on the next frame. While a video plays,
 * Update disables the AudioManager object, and it swaps the play button between an icon and a
 * spinner. On show, the buy button waits disabled behind a spinner until OnProductsDataResult
 * reports success. A finished video unlocks the highest available level, makes it current,
 * refreshes its map button and closes the window; a purchase unlocks all 60 levels.
 */
namespace TimeManagerEngine
{
    using System.Collections;
    using System.Collections.Generic;

    using UnityEngine;

    public class UnlockLevelsPanel : wqWindowCustomClip
    {
        // Labels
        [Header("Panel Labels")]
        public tk2dTextMesh unlockLevelsLabel  = null;
        public tk2dTextMesh noAdvertisementLabel = null;
        public tk2dTextMesh noInternetLabel = null;

        // Panel Buttons
        [Header("Panel Buttons")]
        public tk2dSpriteButton m_BuyButton = null;
        public tk2dSpriteAnimator m_BuyAnim = null;
        public tk2dTextMesh m_BuyLabel = null;
        public Color m_DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public tk2dSpriteButton m_PlayButton = null;
        public tk2dSpriteAnimator m_PlayAnim = null;
        public tk2dSprite m_PlayIcon = null;

        // Loading Animation
        [Header("Loading Animation")]
        public tk2dSprite m_ShadowBack = null;
        public tk2dSprite m_SpriteAnim = null;

        /// <summary>
        /// Each state field is paired with a changed flag. Update acts only when the flag is set,
        /// and then clears it.
        /// </summary>
        private bool m_PlayButtonActive = true;
        private bool m_PlayButtonStatechanged = false;
        private bool m_ShowNoAdText = false;

        private bool m_VideoShown = false;
        private bool m_VideoStateChanged = false;

        void Update()
        {
            // Disabling the AudioManager object silences it while the video plays. It is enabled
            // again when the video finishes or closes.
            if (m_VideoStateChanged)
            {
                if (m_VideoShown)
                {
                    AudioManager.I.gameObject.SetActive(false);
                }
                else
                {
                    AudioManager.I.gameObject.SetActive(true);
                }

                m_VideoStateChanged = false;
            }

            if (m_PlayButtonStatechanged)
            {
                if (m_PlayButtonActive)
                {
                    m_PlayAnim.Stop();
                    m_PlayAnim.gameObject.SetActive(false);
                    m_PlayIcon.gameObject.SetActive(true);
                    m_PlayButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;                    
                }
                else
                {
                    // When the play button is disabled, the spinner starts from frame 5 and the
                    // no-advertisement label replaces the others. This happens after a click or
                    // after a failed load.
                    m_PlayIcon.gameObject.SetActive(false);
                    m_PlayAnim.gameObject.SetActive(true);
                    m_PlayAnim.SetFrame(5);
                    m_PlayAnim.Play();
                    m_PlayButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;

                    unlockLevelsLabel.gameObject.SetActive(false);
                    noAdvertisementLabel.gameObject.SetActive(true);
                    noInternetLabel.gameObject.SetActive(false);
                }

                m_PlayButtonStatechanged = false;
            }
        }

        protected override void OnStartShow()
        {
            // IsLoaded marks the play button ready one frame later, so the panel opens with a
            // usable play button before any load callback arrives.
            StartCoroutine(IsLoaded());
            m_PlayIcon.gameObject.SetActive(true);
            m_BuyLabel.gameObject.SetActive(false);
            m_BuyAnim.gameObject.SetActive(true);
            m_PlayAnim.gameObject.SetActive(false);
            m_BuyAnim.SetFrame(3);
            m_BuyAnim.Play();

            m_PlayButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            // Buy stays disabled behind its spinner until the products data succeeds.
            m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;

            unlockLevelsLabel.gameObject.SetActive(true);

            noAdvertisementLabel.gameObject.SetActive(false);
            noInternetLabel.gameObject.SetActive(false);

            base.OnStartShow();
        }

        protected override void OnStartHide()
        {
            // Saves both stores, then refreshes the map through MetaMapManager.I, so that
            // singleton must be present in the scene.
            Player.I.Save();
            PlayerProfile.I.Save();
            MetaMapManager.I.UpdateButtons();
            base.OnStartHide();
        }

        private IEnumerator IsLoaded()
        {
            yield return null;
            m_PlayButtonActive = true;
            m_PlayButtonStatechanged = true;
        }

        public void OnProductsDataResult(bool _result, HashSet<string> _products)
        {
            if (_result)
            {
                m_BuyAnim.Stop();
                m_BuyAnim.gameObject.SetActive(false);
                m_BuyLabel.gameObject.SetActive(true);
                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
            else
            {
                m_BuyLabel.gameObject.SetActive(false);
                m_BuyAnim.gameObject.SetActive(true);
                m_BuyAnim.SetFrame(3);
                m_BuyAnim.Play();
                m_BuyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
        }

        public void OnButtonVideo_Clicked()
        {
            // Clicking play disables the button at once. It shows the spinner and the
            // no-advertisement label until onRewardedVideoLoaded turns it back on.
            m_PlayButtonActive = false;
            m_PlayButtonStatechanged = true;
        }

        public void OnButtonBuy_Clicked()
        {
            StartCoroutine(this.ShowLoading());
        }

        public void OnButtonClose_Clicked()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnGameBought(bool _result)
        {
            if (_result)
            {
                // Unlocks indices 0 to 59. Nothing is saved here; saving happens in OnStartHide.
                for (int i = 0; i < 60; i++)
                    Player.I.levelUnlock[i] = 1;
                Player.I.isGameBought = true;
               wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
            }
            // StopAllCoroutines ends ShowLoading, and also a pending IsLoaded, before the fade-out
            // starts.
            StopAllCoroutines();
            StartCoroutine(HideLoading());
        }

        public void OnVideoWatched()
        {
            // MaxAvailableLevel is one-based: with 12, levelUnlock[11] is set and CurrentLevel
            // becomes 12. Above 60 the unlock is skipped, but CurrentLevel still moves.
            if (Player.I.MaxAvailableLevel <= 60)
                Player.I.levelUnlock[Player.I.MaxAvailableLevel - 1] = 1;
			Player.I.CurrentLevel = Player.I.MaxAvailableLevel;

            // Searches every MapLevelButton in the scene and refreshes only the one whose levelNum
            // equals the new current level.
            MapLevelButton[] mapstuff = FindObjectsOfType<MapLevelButton>();

            if (mapstuff != null && mapstuff.Length > 0)
            {
                for (int i = 0; i < mapstuff.Length; i++)
                {
                    if (Player.I.CurrentLevel == mapstuff[i].levelNum)
                    {
                        mapstuff[i].HandleOnMapButtonUpdate();
                    }
                }
            }

            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }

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

        IEnumerator HideLoading()
        {
            // Starts from full rather than from where ShowLoading stopped, so a half-finished
            // fade-in jumps to full before fading out.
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

        public void onRewardedVideoLoaded()
        {
            m_PlayButtonActive = true;
            m_PlayButtonStatechanged = true;
        }

        public void onRewardedVideoFailedToLoad()
        {
            m_PlayButtonActive = false;
            m_PlayButtonStatechanged = true;
        }

        public void onRewardedVideoShown()
        {
            m_VideoShown = true;
            m_VideoStateChanged = true;
         }

        /// <summary>
        /// The reward is given only here; amount and name are not read. onRewardedVideoClosed turns
        /// audio back on without unlocking anything.
        /// </summary>
        public void onRewardedVideoFinished(int amount, string name)
        {
            m_VideoShown = false;
            m_VideoStateChanged = true;
            this.OnVideoWatched();
        }

        public void onRewardedVideoClosed()
        {
            m_VideoShown = false;
            m_VideoStateChanged = true;
        }
    }
}
