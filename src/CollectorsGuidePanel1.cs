/*
 * Variant of the guide window in which the world page only switches thumbnail buttons on or off;
 * no titles, sprites or click handlers are set in this class. sprites is filled from the five loc
 * arrays the first time UpdatePanels runs. Aspect-ratio scaling runs every frame from Update
 * instead of after panel changes, and logs the measured size each time. Full-size navigation uses
 * the same 1-based currentScreenshot into Screenshots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class CollectorsGuidePanel1 : wqWindowCustomClip
    {
        public GameObject LevelsPanel;
        public GameObject MainPanel;

        public GameObject FullSizePanel;

        /// <summary>
        /// The length of this array, not sprites.Count, decides whether the Next button appears.
        /// </summary>
        public GameObject[] SketchPanels;

        public Button PrevButton;
        public Button NextButton;
        private int currentPanel = 0;

        /// <summary>
        /// Filled once, in loc1..loc5 order, on the first UpdatePanels call that finds it empty.
        /// </summary>
        public List<Sprite[]> sprites = new List<Sprite[]>();

        public Sprite[] Screenshots;

        [SerializeField]
        private int currentScreenshot = 0;

        public Button FullSizePrevButton;
        public Button FullSizeNextButton;
        public Image FullSizeInstruction;

        private bool minResolution = false;

        public RectTransform frame1;
        public RectTransform frame2;
        public RectTransform frame3;
        public RectTransform frame4;
        public RectTransform frame5;

        public RectTransform image1;
        public RectTransform image2;
        public RectTransform image3;
        public RectTransform image4;
        public RectTransform image5;

        public RectTransform text1;
        public RectTransform text2;
        public RectTransform text3;
        public RectTransform text4;
        public RectTransform text5;

        /// <summary>
        /// Each world's sprite array. Its Length minus one sets how many buttons UpdatePanels shows
        /// for that world.
        /// </summary>
        public Sprite[] loc1;
        public Sprite[] loc2;
        public Sprite[] loc3;
        public Sprite[] loc4;
        public Sprite[] loc5;

        public List<GameObject> screenbuttons;

        /// <summary>
        /// Runs every frame, so scaling follows the current display size without other methods
        /// calling it. With FullSizePanel active, a ratio of 1.7 or more sets matchWidthOrHeight to
        /// 0.3, and a ratio between 1.35 and 1.7 sets 0.46. At 1.35 or less the value is left
        /// unchanged. Any other view resets it to 0.5.
        /// </summary>
        void Update()
        {
            if (FullSizePanel.active)
            {
                float width = Display.main.renderingWidth;
                float height = Display.main.renderingHeight;

                // These logs repeat on every frame while the condition holds.
                Debug.Log("wigth " + width);
                Debug.Log("height " + height);
                Debug.Log("   " + (width / height));

                if (width / height >= 1.7f)
                {
                    Debug.Log("16/9");
                    Debug.Log("Screen.currentResolution.width / Screen.currentResolution.height " + width / height);
                    GetComponent<CanvasScaler>().matchWidthOrHeight = 0.3f;

                }
                if (width / height < 1.7f && width / height > 1.35f)
                {
                    Debug.Log("16/10");
                    Debug.Log("Screen.currentResolution.width / Screen.currentResolution.height " + width / height);
                    GetComponent<CanvasScaler>().matchWidthOrHeight = 0.46f;
                }
            }
            else
            {
                GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
            }

            // MainPanel element scales per ratio band use the same values as CollectorsGuidePanel.
            // Example: 2560 by 1600 gives 1.6, which selects the middle band with frames at 1.04
            // by 1.05.
            if (MainPanel.active)
            {
                float width = Display.main.renderingWidth;
                float height = Display.main.renderingHeight;

                Debug.Log("wigth " + width);
                Debug.Log("height " + height);
                Debug.Log("   " + (width / height));

                if (width / height >= 1.7f)
                {
                    Debug.Log("16/9");
                    Debug.Log("Screen.currentResolution.width / Screen.currentResolution.height " + width / height);
                    image1.localScale = new Vector3(1f, 1f, 1f);
                    image2.localScale = new Vector3(1f, 1f, 1f);
                    image3.localScale = new Vector3(1f, 1f, 1f);
                    image4.localScale = new Vector3(1f, 1f, 1f);
                    image5.localScale = new Vector3(1f, 1f, 1f);


                    frame1.localScale = new Vector3(1.05f, 1.1f, 1f);
                    frame2.localScale = new Vector3(1.05f, 1.1f, 1f);
                    frame3.localScale = new Vector3(1.05f, 1.1f, 1f);
                    frame4.localScale = new Vector3(1.05f, 1.1f, 1f);
                    frame5.localScale = new Vector3(1.05f, 1.1f, 1f);


                    text1.localScale = new Vector3(1f, 1f, 1f);
                    text2.localScale = new Vector3(1f, 1f, 1f);
                    text3.localScale = new Vector3(1f, 1f, 1f);
                    text4.localScale = new Vector3(1f, 1f, 1f);
                    text5.localScale = new Vector3(1f, 1f, 1f);
                }

                if (width / height < 1.7f && width / height > 1.35f)
                {
                    Debug.Log("16/10");
                    Debug.Log("Screen.currentResolution.width / Screen.currentResolution.height " + width / height);
                    image1.localScale = new Vector3(1f, 1f, 1f);
                    image2.localScale = new Vector3(1f, 1f, 1f);
                    image3.localScale = new Vector3(1f, 1f, 1f);
                    image4.localScale = new Vector3(1f, 1f, 1f);
                    image5.localScale = new Vector3(1f, 1f, 1f);


                    frame1.localScale = new Vector3(1.04f, 1.05f, 1f);
                    frame2.localScale = new Vector3(1.04f, 1.05f, 1f);
                    frame3.localScale = new Vector3(1.04f, 1.05f, 1f);
                    frame4.localScale = new Vector3(1.04f, 1.05f, 1f);
                    frame5.localScale = new Vector3(1.04f, 1.05f, 1f);


                    text1.localScale = new Vector3(1f, 1f, 1f);
                    text2.localScale = new Vector3(1f, 1f, 1f);
                    text3.localScale = new Vector3(1f, 1f, 1f);
                    text4.localScale = new Vector3(1f, 1f, 1f);
                    text5.localScale = new Vector3(1f, 1f, 1f);
                }

                if (width / height <= 1.35)
                {
                    Debug.Log("4/3");
                    Debug.Log("Screen.currentResolution.width / Screen.currentResolution.height " + width / height);
                    minResolution = true;
                    image1.localScale = new Vector3(1.5f, 0.75f, 1f);
                    image2.localScale = new Vector3(1.5f, 0.75f, 1f);
                    image3.localScale = new Vector3(1.5f, 0.75f, 1f);
                    image4.localScale = new Vector3(1.5f, 0.75f, 1f);
                    image5.localScale = new Vector3(1.5f, 0.75f, 1f);


                    frame1.localScale = new Vector3(1.53f, 0.79f, 1f);
                    frame2.localScale = new Vector3(1.53f, 0.79f, 1f);
                    frame3.localScale = new Vector3(1.53f, 0.79f, 1f);
                    frame4.localScale = new Vector3(1.53f, 0.79f, 1f);
                    frame5.localScale = new Vector3(1.53f, 0.79f, 1f);


                    text1.localScale = new Vector3(0.7f, 1.39f, 1f);
                    text2.localScale = new Vector3(0.7f, 1.39f, 1f);
                    text3.localScale = new Vector3(0.7f, 1.39f, 1f);
                    text4.localScale = new Vector3(0.7f, 1.39f, 1f);
                    text5.localScale = new Vector3(0.7f, 1.39f, 1f);
                }
            }
        }

        public override void Show()
        {
            base.Show();
            // Show resets to world 0 on every open.
            currentPanel = 0;
            UpdatePanels();
        }

        public void OnButtonExit_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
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
            // The emptiness check runs on every call, but the arrays are added only on the first
            // one.
            if (sprites.Count == 0)
            {
                sprites.Add(loc1);
                sprites.Add(loc2);
                sprites.Add(loc3);
                sprites.Add(loc4);
                sprites.Add(loc5);
            }

            for (int i = 0; i < screenbuttons.Count; i++)
            {
                // Hides buttons from Length - 1 on, so a world with N sprites shows N - 1 buttons;
                // the others are shown again after a smaller world.
                if(i >= sprites[currentPanel].Length - 1)
                {
                    screenbuttons[i].SetActive(false);
                }
                else
                {
                    screenbuttons[i].SetActive(true);
                }
            }

            PrevButton.gameObject.SetActive(currentPanel > 0);
            // Next hides on the last sketch panel, so SketchPanels needs one entry per world for
            // paging to line up with sprites.
            NextButton.gameObject.SetActive(currentPanel + 1 < SketchPanels.Length);
        }

        public void ShowWorld(int i)
        {
            // Maps world numbers 1 to 5 onto currentPanel 0 to 4; any other value changes nothing.
            // In each case LevelsPanel is shown before UpdatePanels and MainPanel is hidden after
            // it.
            switch (i)
            {
                case 1:
                    {
                        currentPanel = 0;
                        LevelsPanel.SetActive(true);
                        UpdatePanels();
                        MainPanel.SetActive(false);
                    }
                    break;

                case 2:
                    {
                        currentPanel = 1;
                        LevelsPanel.SetActive(true);
                        UpdatePanels();
                        MainPanel.SetActive(false);
                    }
                    break;

                case 3:
                    {
                        currentPanel = 2;
                        LevelsPanel.SetActive(true);
                        UpdatePanels();
                        MainPanel.SetActive(false);
                    }
                    break;

                case 4:
                    {
                        currentPanel = 3;
                        LevelsPanel.SetActive(true);
                        UpdatePanels();
                        MainPanel.SetActive(false);
                    }
                    break;

                case 5:
                    {
                        currentPanel = 4;
                        LevelsPanel.SetActive(true);
                        UpdatePanels();
                        MainPanel.SetActive(false);
                    }
                    break;
            }
        }


        public void CloseGuidePanel()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
            gameObject.SetActive(false);
        }

        public void CloseLevelPanel()
        {
            LevelsPanel.SetActive(false);
            MainPanel.SetActive(true);
        }

        /// <summary>
        /// Returning shows LevelsPanel again without calling UpdatePanels, so the world page stays
        /// as it was left.
        /// </summary>
        public void CloseFullSizePanel()
        {
            LevelsPanel.SetActive(true);
            MainPanel.SetActive(false);
            FullSizePanel.SetActive(false);
            // As in CollectorsGuidePanel, LevelsPanel needs at least six children for this lookup.
            if (LevelsPanel.transform.GetChild(0).gameObject.active)
            {
                LevelsPanel.transform.GetChild(5).gameObject.SetActive(false);
            }
        }

        public void OnFullSizeButtonNext_Clicked()
        {
            // currentScreenshot is 1-based, so it stops at Screenshots.Length, the last sprite.
            if (currentScreenshot + 1 <= Screenshots.Length)
                currentScreenshot++;
            UpdateFullSizePanels();
        }

        public void OnFullSizeButtonPrev_Clicked()
        {
            // This can reach 0, where UpdateFullSizePanels assigns no sprite.
            if (currentScreenshot - 1 >= 0)
                currentScreenshot--;
            UpdateFullSizePanels();
        }

        /// <summary>
        /// Refreshes only the full-size buttons; the shown sprite stays the same.
        /// </summary>
        public void UpdateFullSize()
        {
            FullSizePrevButton.gameObject.SetActive(currentScreenshot > 1);
            FullSizeNextButton.gameObject.SetActive(currentScreenshot < Screenshots.Length);
        }

        public void SetInstruction(int screenshotNumb)
        {
            // Only values from 0 to 60 are accepted. Any other value keeps the current screenshot,
            // but the panel is still refreshed.
            if (screenshotNumb >= 0 && screenshotNumb <= 60)
                currentScreenshot = screenshotNumb;

            UpdateFullSizePanels();
        }

        private void UpdateFullSizePanels()
        {
            // Screenshot N shows Screenshots[N-1]; a value of 0 leaves the image as it is.
            if (currentScreenshot - 1 >= 0)
                FullSizeInstruction.sprite = Screenshots[currentScreenshot - 1];

            // Prev appears from screenshot 2 on, and Next until the last screenshot.
            FullSizePrevButton.gameObject.SetActive(currentScreenshot > 1);
            FullSizeNextButton.gameObject.SetActive(currentScreenshot < Screenshots.Length);
        }

        /// <summary>
        /// Sets the screenshot before switching panels, so the full-size panel opens on the new
        /// image. Scaling follows on the next Update.
        /// </summary>
        public void ShowInstruction(int screenshotNumb)
        {
            SetInstruction(screenshotNumb);
            MainPanel.SetActive(false);
            LevelsPanel.SetActive(false);
            FullSizePanel.SetActive(true);
        }
    }
}
