/*
 * Achievement window that hides the shared achievement tooltip when it starts showing and again
 * before OK closes the window.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AchievementsPanel : wqWindowCustomClip
    {
		protected override void OnStartShow()
		{
			base.OnStartShow();
			AchievementDescription.Instance.Hide();
		}
		public void OnButtonOk_Clicked()
        {
            AchievementDescription.Instance.Hide();
            wqSingleWindowManager.Instance.wndManager.HideWnd(this,true);

        }
       

    }
}
