/*
 * Settings window that writes sound, music, fullscreen and cursor choices to Player as soon as
 * each control changes. On show it caches the current values, so Decline can restore the volumes
 * and fullscreen before saving, while OK only saves. Both buttons then hide the window in the map
 * or menu scenes and go back to the pause panel elsewhere. UpdateIcons and UpdateScrollbars keep
 * the controls in step with Player.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace TimeManagerEngine
{
    public class SettingsPanel : wqWindowCustomClip
    {
        public tk2dSpriteButton soundButton;
        public tk2dSpriteButton musicButton;

        public tk2dUIScrollbar soundSlider;
        public tk2dUIScrollbar musicSlider;

        public tk2dUIToggleButton fullScreenToggle;
        public tk2dUIToggleButton systemCursorToggle;
        public tk2dSpriteButton complexityButton;

        public UnityEvent m_ShowCreditsEvent;

        private int soundVolumeCachedValue;
        private int musicVolumeCachedValue;
        private bool fullscreenCachedValue;
        private bool systemCursorCachedValue;

        protected override void OnStartShow()
        {
            base.OnStartShow();

            // On Android and iOS the fullscreen and cursor toggles are hidden, and their cached
            // values are not refreshed.
            if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                fullScreenToggle.gameObject.SetActive(false);
                systemCursorToggle.gameObject.SetActive(false);
            }
            else
            {
                fullscreenCachedValue = Player.Instance.Fullscreen;
                fullScreenToggle.IsOn = fullscreenCachedValue;

                systemCursorCachedValue = Player.Instance.SystemCursor;
                systemCursorToggle.IsOn = systemCursorCachedValue;
            }

            soundVolumeCachedValue = Player.Instance.SoundVolume;
            musicVolumeCachedValue = Player.Instance.MusicVolume;

            UpdateIcons();
            UpdateScrollbars();
        }

        public void OnSliderSound_ValueChanged(tk2dUIScrollbar soundScrollbar)
        {
            // The slider runs from 0 to 1 and the volume is stored as a whole percent, so 0.35
            // becomes 35. Convert.ToInt32 rounds rather than truncating.
            Player.Instance.SoundVolume = Convert.ToInt32(soundScrollbar.Value * 100);

            UpdateIcons();
        }

        public void OnSliderMusic_ValueChanged(tk2dUIScrollbar musicScrollbar)
        {
            Player.Instance.MusicVolume = Convert.ToInt32(musicScrollbar.Value * 100);

            UpdateIcons();
        }

        public void OnToggleFullscreen_Toggle(tk2dUIToggleButton fullscreenToggleButton)
        {
            Player.Instance.Fullscreen = fullscreenToggleButton.IsOn;
        }

        public void OnToggleSystemCursor_Changed(tk2dUIToggleButton systemCursorToggleButton)
        {
            Player.Instance.SystemCursor = systemCursorToggleButton.IsOn;

            // A null texture returns to the system cursor; otherwise the project's cursor texture
            // is used with its hotspot at the top-left corner.
            if(Player.Instance.SystemCursor == true)
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            else
                Cursor.SetCursor(ProjectSettings.I.cursorTexture, Vector2.zero, CursorMode.Auto);
        }

        public void OnButtonSound_Clicked()
        {
            // Flips the mute flag, then refreshes both icons and both sliders from Player.
            Player.Instance.IsMuteSound = !Player.Instance.IsMuteSound;

            UpdateIcons();
            UpdateScrollbars();
        }

        public void OnButtonMusic_Clicked()
        {
            Player.Instance.IsMuteMusic = !Player.Instance.IsMuteMusic;

            UpdateIcons();
            UpdateScrollbars();
        }

        public void OnButtonDecline_Clicked()
        {
            // Only the two volumes and fullscreen are restored from the cache; the cursor choice
            // and mute flags keep their current values when saved.
            Player.Instance.SoundVolume = soundVolumeCachedValue;
            Player.Instance.MusicVolume = musicVolumeCachedValue;

            Player.Instance.Fullscreen = fullscreenCachedValue;

            Player.Instance.Save();

            // In MetaMap and the main menu the panel is hidden; in any other scene it returns to
            // the pause panel.
            if (Application.loadedLevelName.Equals("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
                wqSingleWindowManager.Instance.wndManager.HideWnd(this);
            else
                wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel");
        }

        public void OnButtonOk_Clicked()
        {
            // Changes were already written to Player as the controls moved, so OK only saves them.
            Player.Instance.Save();

            if (Application.loadedLevelName.Equals("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
                wqSingleWindowManager.Instance.wndManager.HideWnd(this);
            else
                wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel");
        }

        public void OnButtonCredits_Clicked()
        {
            // Raises m_ShowCreditsEvent instead of switching windows directly.
            m_ShowCreditsEvent.Invoke();
        }

        public void OnButtonComplexity_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ComplexityPanel");
        }

        private void UpdateScrollbars()
        {
            // Inverse of the slider handlers: a stored volume of 35 sets the slider to 0.35.
            soundSlider.Value = Player.Instance.SoundVolume / 100f;
            musicSlider.Value = Player.Instance.MusicVolume / 100f;
        }

        private void UpdateIcons()
        {
            // The ICON state marks a muted channel; the complexity button shows ICON once
            // TimerPanel reports that the level has started.
            soundButton.ButtonState = Player.Instance.IsMuteSound == true ? tk2dSpriteButton.eButtonState.ICON : tk2dSpriteButton.eButtonState.NORMAL;
            musicButton.ButtonState = Player.Instance.IsMuteMusic == true ? tk2dSpriteButton.eButtonState.ICON : tk2dSpriteButton.eButtonState.NORMAL;
            complexityButton.ButtonState = TimerPanel.I.isLevelStarted ? tk2dSpriteButton.eButtonState.ICON : tk2dSpriteButton.eButtonState.NORMAL;
        }
    }
}
