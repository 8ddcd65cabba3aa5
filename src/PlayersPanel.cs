/*
 * Profile list panel with a fixed set of name slots. Start maps each slot's tk2dUIItem to its text
 * mesh so a click can look up the name. Each show redraws the slots and the New/Delete button
 * states. Selecting a profile calls Player.SelectPlayer. Deleting goes through ConfirmPanel with
 * callbacks in GUIPanelsParams, and then the list is redrawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class PlayersPanel : wqWindowCustomClip
    {
        /// <summary>
        /// playersElements and elementsBorders are parallel lists matched by index. A border marks
        /// the slot of the selected profile.
        /// </summary>
        public List<tk2dTextMesh> playersElements;

        public List<GameObject> elementsBorders;

        [SerializeField]
        private tk2dSpriteButton buttonNew;

        [SerializeField]
        private tk2dSpriteButton buttonDelete;

        private Dictionary<tk2dUIItem, tk2dTextMesh> cachedPlayerLabels;

        void Start()
        {
            // The map is built in Start, so click handling relies on Start having run. Each slot
            // needs a distinct tk2dUIItem, because a null or repeated key makes Add throw.
            cachedPlayerLabels = new Dictionary<tk2dUIItem, tk2dTextMesh>();
            foreach (var textMesh in playersElements)
            {
                cachedPlayerLabels.Add(textMesh.GetComponent<tk2dUIItem>(), textMesh);
            }
        }

        protected override void OnStartShow()
        {
            base.OnStartShow();
            UpdateList();
            UpdateButtons();
        }

        private void UpdateList()
        {
            int index = 0;
            // Every slot is hidden first, then one slot is shown per id in the order Ids
            // enumerates.
            for (index = 0; index < playersElements.Count; ++index)
            {
                playersElements[index].gameObject.SetActive(false);
            }

            index = 0;

            foreach (var playerName in Player.Instance.Ids)
            {
                if (index < Player.Instance.Ids.Count)
                {
                    playersElements[index].gameObject.SetActive(true);
                    playersElements[index].text = playerName;
                    // The border appears only on the slot whose text equals the selected id.
                    elementsBorders[index].SetActive(playersElements[index].text.Equals(Player.Instance.SelectedId));
                }
                else
                {
                    playersElements[index].gameObject.SetActive(false);
                }
                ++index;
            }
        }

        private void UpdateButtons()
        {
            // New is disabled at six profiles. Delete is disabled at one profile, and
            // OnButtonDelete_Clicked returns early in that case too.
            if (Player.Instance.Ids.Count >= 6)
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }

            if (Player.Instance.Ids.Count <= 1)
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
        }

        public void OnPlayerElement_Clicked(tk2dUIItem item)
        {
            // Clicking the already selected profile does nothing.
            if (Player.Instance.SelectedId.Equals(cachedPlayerLabels[item].text))
            {
                return;
            }
            Player.I.SelectPlayer(cachedPlayerLabels[item].text);
            UpdateList();
        }

        public void OnButtonOk_Clicked()
        {
            // Ok saves before hiding the panel.
            Player.Instance.Save();
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnButtonCreate_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }

        public void OnButtonDelete_Clicked()
        {
            if (Player.Instance.Ids.Count == 1)
            {
                return;
            }
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("profiles_txt_header");
            // The localized confirm text is formatted with the selected id as its argument.
            GUIPanelsParams.confirmBody = string.Format(LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm"), Player.Instance.SelectedId);

            GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
            GUIPanelsParams.OnConfirmNo = OnDeleteConfirm_No;

            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        public void OnDeleteConfirm_Yes()
        {
            // The panel is brought back first, then the profile is deleted and the list and
            // buttons are redrawn.
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
            Player.I.DeletePlayer();
            UpdateList();
            UpdateButtons();
        }

        public void OnDeleteConfirm_No()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
        }
    }
}
