/*
 * Handles the three buttons of the rate prompt. Each one changes a Player setting and then hides
 * the panel. Only "rate now" saves, after marking the prompt as no longer needed.
 */
namespace TimeManagerEngine
{
    public class RatePanel : wqWindowCustomClip
    {
        protected override void OnStartShow()
        {
            base.OnStartShow();
        }

        public void OnButtonRateNow_Clicked()
        {
            Player.Instance.RatePanelState = RatePanelModeType.NotNeedShow;
            Player.Instance.Save();
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnButtonRateLater_Clicked()
        {
            // "Later" only clears the check flag, without saving.
            Player.Instance.IsNeedCheckRatePanelState = false;
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnButtonRateNotNow_Clicked()
        {
            // "Not now" sets the levels-before-prompt count to 5, without saving.
            Player.Instance.LevelsCountToShowRatePanel = 5;
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }
    }
}
