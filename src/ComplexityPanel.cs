/*
 * Lets the player pick easy, normal or hard, stored as 0, 1 or 2, for the selected profile. The
 * current value is loaded on show, and each choice button only changes the pending value and the
 * button states. OK writes the value back, saves and returns to SettingsPanel; Cancel returns
 * without writing.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ComplexityPanel : wqWindowCustomClip
    {
        /// <summary>
        /// Pending choice; it reaches the profile only through OK.
        /// </summary>
        private int complexityInt;
        public tk2dSpriteButton easyButton;
        public tk2dSpriteButton normalButton;
        public tk2dSpriteButton hardButton;
        public Transform InfoPanel;

        protected override void OnStartShow()
        {
            base.OnStartShow();
            complexityInt = PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity;
            UpdateButtonStateFromComplexity(complexityInt);
        }

       
        private void UpdateButtons() {
            
        }

        public void OnButtonOk_Clicked() {
            PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity = complexityInt;
            Player.Instance.Save();
            // OK returns to SettingsPanel with ChangeWndTo alone, while Cancel hides this window
            // first.
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
            
        }

        /// <summary>
        /// The pending value is discarded, so the profile keeps what it had on show.
        /// </summary>
        public void OnButtonCancel_Clicked() {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
        }

        public void OnButtonEasy_Clicked() {
            this.complexityInt = 0;
            UpdateButtonStateFromComplexity(complexityInt);
        }

        public void OnButtonNormal_Clicked() {
            this.complexityInt = 1;
            UpdateButtonStateFromComplexity(complexityInt);
        }

        public void OnButtonHard_Clicked() {
            this.complexityInt = 2;
            UpdateButtonStateFromComplexity(complexityInt);
        }
        
        /// <summary>
        /// The chosen level's button is set to kDisabled and the other two to kNormal, which marks
        /// the current choice. Example: 2 disables hardButton and sets easy and normal to kNormal.
        /// Any value outside 0 to 2 leaves all three states as they were.
        /// </summary>
        private void UpdateButtonStateFromComplexity(int complexity) {
            
            switch(complexity) {
            
                case 0: {
                    this.easyButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                    this.normalButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                    this.hardButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                    break;
                }
                
                case 1: {
                    this.easyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                    this.normalButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                    this.hardButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                    break;    
                }
                
                case 2: {
                    this.easyButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                    this.normalButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                    this.hardButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                    break;
                }
                 
            }
            
        }
    }
}
