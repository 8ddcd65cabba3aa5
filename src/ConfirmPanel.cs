/*
 * Yes/no dialog whose title, body and button callbacks come from static fields on GUIPanelsParams,
 * so callers set those before showing it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ConfirmPanel : wqWindowCustomClip
    {
        [SerializeField]
        private tk2dTextMesh textTitle;
        [SerializeField]
        private tk2dTextMesh textBody;

        protected override void OnStartShow()
        {
            textTitle.text = GUIPanelsParams.confirmTitle;
            textTitle.Commit();
            textBody.text = GUIPanelsParams.confirmBody;
            textBody.Commit();
            base.OnStartShow();
        }

        /// <summary>
        /// When a callback is set, this method runs it and does not hide the window; only with no
        /// callback does it call HideWnd.
        /// </summary>
        public void OnButtonClick_Yes()
        {
            if(GUIPanelsParams.OnConfirmYes != null)
                GUIPanelsParams.OnConfirmYes();
            else
                MainMenuManager.Instance.windowManager.HideWnd(this);
        }

        public void OnButtonClick_No()
        {
            if (GUIPanelsParams.OnConfirmNo != null)
                GUIPanelsParams.OnConfirmNo();
            else
                MainMenuManager.Instance.windowManager.HideWnd(this);
        }
    }
}
