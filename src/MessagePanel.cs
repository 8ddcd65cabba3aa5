/*
 * One-button message window that takes its title, body and OK callback from GUIPanelsParams and
 * hides itself through MainMenuManager when no callback is set.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class MessagePanel : wqWindowCustomClip
    {
        [SerializeField]
        private tk2dTextMesh textTitle;
        [SerializeField]
        private tk2dTextMesh textBody;

        /// <summary>
        /// The text is read each time the window opens, so new values show on the next opening.
        /// </summary>
        protected override void OnStartShow()
        {
            textTitle.text = GUIPanelsParams.messageTitle;
            textTitle.Commit();
            textBody.text = GUIPanelsParams.messageBody;
            textBody.Commit();
            base.OnStartShow();
        }

        public void OnButtonClick_Ok()
        {
            if (GUIPanelsParams.OnMessageOk != null)
                GUIPanelsParams.OnMessageOk();
            else
                MainMenuManager.Instance.windowManager.HideWnd(this);
        }
    }
}
