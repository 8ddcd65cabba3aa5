/*
 * Pages through SketchPanels one at a time: Show resets to page 0, Next and Prev step the index,
 * and UpdatePanels shows only that page.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class CollectorsSketchPanel : wqWindow
    {
        public GameObject[] SketchPanels;
        public Button PrevButton;
        public Button NextButton;

        private int currentPanel;

        public override void Show()
        {
            base.Show();
            currentPanel = 0;
            UpdatePanels();
        }
        public void OnButtonExit_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true);

        }

        public void OnButtonNext_Clicked()
        {
            currentPanel++;
            UpdatePanels();
        }

        public void OnButtonPrev_Clicked()
        {
            currentPanel--;
            UpdatePanels();
        }

        private void UpdatePanels()
        {
            for (int i = 0; i < SketchPanels.Length; i++)  SketchPanels[i].SetActive(currentPanel == i);
            // Prev is hidden on page 0 and Next on the last page, which keeps the index within the
            // array. Example: with 3 pages, index 2 gives 3 < 3, which is false, so Next hides.
            PrevButton.gameObject.SetActive(currentPanel > 0);
            NextButton.gameObject.SetActive(currentPanel+1 < SketchPanels.Length);
        }

               
    }
}
