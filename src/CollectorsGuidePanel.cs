/*
 * Drives a guide window that groups level screenshots into five worlds and shows them at three
 * depths: MainPanel, LevelsPanel with one world's page of thumbnail buttons, and FullSizePanel
 * with one enlarged screenshot. Start gathers the five inspector lists into sprites. UpdatePanels
 * then fills the thumbnail buttons for currentPanel and wires each one to ShowInstruction with a
 * running level number. The full-size view keeps a 1-based currentScreenshot into Screenshots and
 * steps through it with its own buttons. Most panel changes end in CheckDisplaySize, which sets
 * CanvasScaler and element scales from the display's aspect ratio.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class CollectorsGuidePanel : wqWindowCustomClip
    {
        public GameObject LevelsPanel;
        public GameObject MainPanel;

        public GameObject FullSizePanel;

        public Button PrevButton;
        public Button NextButton;
        private int currentPanel = 0;

        /// <summary>
        /// Holds one entry per world, in loc1..loc5 order. UpdatePanels indexes it by currentPanel,
        /// so it must be filled before UpdatePanels first runs.
        /// </summary>
        public List<List<Sprite>> sprites = new List<List<Sprite>>();

        public List<Sprite> loc1 = new List<Sprite>();
        public List<Sprite> loc2 = new List<Sprite>();
        public List<Sprite> loc3 = new List<Sprite>();
        public List<Sprite> loc4 = new List<Sprite>();
        public List<Sprite> loc5 = new List<Sprite>();

        public Sprite[] Screenshots;

        [SerializeField]
        private int currentScreenshot = 0;

        public Button FullSizePrevButton;
        public Button FullSizeNextButton;
        public Image FullSizeInstruction;

        private bool minResolution = false;

        /// <summary>
        /// Localization ids for the page title, indexed by currentPanel, so it needs one entry per
        /// world.
        /// </summary>
        public List<string> locitemTitle = new List<string>();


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

        public LocalizationItem textTitle;

        /// <summary>
        /// Thumbnail buttons reused for every world. Each needs a Button component, an Image at
        /// child index 1 and a Text at child index 2.
        /// </summary>
        public List<GameObject> screenbuttons;

        void Start()
        {
            // The add order fixes the world order: loc1 becomes world 0 and loc5 becomes world 4.
            sprites.Add(loc1);
            sprites.Add(loc2);
            sprites.Add(loc3);
            sprites.Add(loc4);
            sprites.Add(loc5);

            UpdatePanels();
        }

        public override void Show()
        {
            base.Show();
            // Show resets to the first world on every open.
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

            // The title is read from locitemTitle by currentPanel and reapplied on every page
            // change.
            textTitle.stringId = locitemTitle[currentPanel];
            textTitle.ChangeText();

            // oldlevels counts the levels in all earlier worlds, so numbering continues across
            // worlds. Example: loc1 has 12 sprites and loc2 has 10, so on currentPanel 2 it is 22
            // and the first button reads "LEVEL 23". A currentPanel outside 0..4 matches no case
            // and leaves it at 0.
            int oldlevels = 0;
            switch (currentPanel)
            {
                
                case 0: 
                    {
                        oldlevels = 0;
                    }break;
                
                case 1: 
                    {
                        oldlevels = sprites[0].Count;
                    }break;
                
                case 2: 
                    {
                        oldlevels = sprites[0].Count + sprites[1].Count;
                    }break;
                
                case 3: 
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            oldlevels += sprites[i].Count;
                        }
                    }break;
                
                case 4: 
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            oldlevels += sprites[i].Count;
                        }
                    }break;
            }


            for (int i = 0; i < screenbuttons.Count; i++)
            {
                // Buttons beyond this world's sprite count are hidden, so a smaller world shows
                // only its own levels. Buttons hidden earlier are shown again here.
                if(i < sprites[currentPanel].Count)
                {
                    if(!screenbuttons[i].active)
                        screenbuttons[i].SetActive(true);

                    // The copy gives each lambda its own index. A for-loop variable is shared by
                    // all iterations, so capturing i directly would make every button use the
                    // value it has after the loop ends.
                    var numb = i;
                    UnityEngine.Events.UnityAction action = () =>
                    {
                        // The level number is also the 1-based screenshot number: the "LEVEL 23"
                        // button opens Screenshots[22].
                        ShowInstruction(oldlevels + numb + 1);
                    };

                    // Clearing first stops listeners from piling up, because UpdatePanels runs on
                    // every page change and every reopen.
                    screenbuttons[i].GetComponent<Button>().onClick.RemoveAllListeners();
                    screenbuttons[i].GetComponent<Button>().onClick.AddListener(action);

                    screenbuttons[i].transform.GetChild(1).GetComponent<Image>().sprite = sprites[currentPanel][i];

                    screenbuttons[i].transform.GetChild(2).GetComponent<Text>().text = "LEVEL " + (oldlevels + i + 1);
                }
                else
                {
                    screenbuttons[i].SetActive(false);
                }
            }
           

            // Prev appears from the second world on. Next hides on the last entry of sprites.
            PrevButton.gameObject.SetActive(currentPanel > 0);
            NextButton.gameObject.SetActive(currentPanel + 1 < sprites.Count);

            CheckDisplaySize();
        }


        public void ShowWorld(int i)
        {
            // i is a 1-based world number, so ShowWorld(3) opens currentPanel 2. LevelsPanel is
            // enabled before UpdatePanels and MainPanel is disabled after it, so the
            // CheckDisplaySize call inside UpdatePanels still sees MainPanel active.
            currentPanel = i - 1;
            LevelsPanel.SetActive(true);
            UpdatePanels();
            MainPanel.SetActive(false);
        }


        public void CloseGuidePanel()
        {
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
            gameObject.SetActive(false);

            CheckDisplaySize();
        }

        public void CloseLevelPanel()
        {
            LevelsPanel.SetActive(false);
            MainPanel.SetActive(true);

            CheckDisplaySize();
        }

        public void CloseFullSizePanel()
        {
            LevelsPanel.SetActive(true);
            MainPanel.SetActive(false);
            FullSizePanel.SetActive(false);
            // When LevelsPanel's first child is active, its sixth child is hidden, so LevelsPanel
            // needs at least six children.
            if (LevelsPanel.transform.GetChild(0).gameObject.active)
            {
                LevelsPanel.transform.GetChild(5).gameObject.SetActive(false);
            }

            // Rebuilding on return restores the button labels and listeners for currentPanel. It
            // also resets the CanvasScaler value for the non-full-size view.
            UpdatePanels();

            CheckDisplaySize();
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
            // This can step down to 0, where UpdateFullSizePanels keeps the sprite already shown.
            // The Prev button is hidden at 1 and below.
            if (currentScreenshot - 1 >= 0)
                currentScreenshot--;
            UpdateFullSizePanels();
        }

        /// <summary>
        /// Refreshes only button visibility and scaling; the shown sprite is not changed.
        /// </summary>
        public void UpdateFullSize()
        {
            FullSizePrevButton.gameObject.SetActive(currentScreenshot > 1);
            FullSizeNextButton.gameObject.SetActive(currentScreenshot < Screenshots.Length);

            CheckDisplaySize();
        }

        public void SetInstruction(int screenshotNumb)
        {
            // Values outside 0..60 are ignored, so the previous screenshot stays selected, but the
            // panel is still refreshed.
            if (screenshotNumb >= 0 && screenshotNumb <= 60)
                currentScreenshot = screenshotNumb;

            UpdateFullSizePanels();

            CheckDisplaySize();
        }

        private void UpdateFullSizePanels()
        {
            // A value of 0 means no screenshot, so the image keeps its current sprite.
            if (currentScreenshot - 1 >= 0)
                FullSizeInstruction.sprite = Screenshots[currentScreenshot - 1];

            // Prev is shown from screenshot 2 on, and Next while below Screenshots.Length, so on
            // the last screenshot only Prev remains.
            FullSizePrevButton.gameObject.SetActive(currentScreenshot > 1);
            FullSizeNextButton.gameObject.SetActive(currentScreenshot < Screenshots.Length);

            CheckDisplaySize();
        }

        public void ShowInstruction(int screenshotNumb)
        {
            // SetInstruction's own scaling runs before FullSizePanel is shown. The
            // CheckDisplaySize call at the end applies the full-size setting after the panel
            // switch.
            SetInstruction(screenshotNumb);
            MainPanel.SetActive(false);
            LevelsPanel.SetActive(false);
            FullSizePanel.SetActive(true);

            CheckDisplaySize();
        }

        /// <summary>
        /// matchWidthOrHeight blends CanvasScaler between matching width (0) and height (1). With
        /// the full-size panel open, a width/height ratio of 1.7 or more gives 0.3, and a ratio
        /// between 1.35 and 1.7 gives 0.46. At 1.35 or less the value is left unchanged. Any other
        /// view resets it to 0.5. Example: 1920 by 1080 gives 1.78, so 0.3.
        /// </summary>
        public void CheckDisplaySize()
        {
            if (FullSizePanel.active)
            {
                float width = Display.main.renderingWidth;
                float height = Display.main.renderingHeight;

                if (width / height >= 1.7f)
                {
                    GetComponent<CanvasScaler>().matchWidthOrHeight = 0.3f;
                }
                if (width / height < 1.7f && width / height > 1.35f)
                {
                    GetComponent<CanvasScaler>().matchWidthOrHeight = 0.46f;
                }
            }
            else
            {
                GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
            }

            // Each ratio band sets one scale for all five images, frames and labels on MainPanel.
            // At 1.7 or more, frames are 1.05 by 1.1. Between 1.35 and 1.7, frames are 1.04 by
            // 1.05. At 1.35 or below, images become 1.5 by 0.75 and labels 0.7 by 1.39. Example:
            // 1024 by 768 gives 1.33, which selects the last band.
            if (MainPanel.active)
            {
                float width = Display.main.renderingWidth;
                float height = Display.main.renderingHeight;

                if (width / height >= 1.7f)
                {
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
    }
}
