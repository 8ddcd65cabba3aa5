/*
 * Shows the localized greeting followed by the selected profile id. It redraws on the
 * profile-change event, subscribing in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class WelcomeLabel : MonoBehaviour
    {
        public tk2dTextMesh label;

        void Awake()
        {
            Player.Instance.event_selectedIdChanged += UpdateLabel;
            UpdateLabel(Player.Instance.SelectedId);
        }

        void OnDestroy()
        {
            Player.Instance.event_selectedIdChanged -= UpdateLabel;
        }

        private void UpdateLabel(string id)
        {
            string str = LocalizationManager.GetLocalizedString("title_txt_hello");
            str += id;
            label.text = str;
        }
    }
}
