/*
 * Plays the intro comic. On start it plays comic music and fades a black overlay out. Each Next
 * press then slides the row of panels left by one panel spacing, and isAnimate blocks presses
 * during a slide. A press on the last panel hides all windows, fades to black, stores the next
 * scene in Player and loads the Loader scene.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ComicsManager : wqLocalSingletonBehaviour<ComicsManager>
    {
        [SerializeField]
        private wqWindowManager windowManager = null;
        [SerializeField]
        private UnityEngine.Animation bottomPanelAnim = null;
		[SerializeField]
		private tk2dSprite shadowScene = null;
		[SerializeField]
        private GameObject panelsHolder = null;
        [SerializeField]
        private GameObject[] panels = null;

        [SerializeField]
        private tk2dTextMesh lastTextMesh = null;

        private Vector3 currPos = Vector3.zero;
        private Vector3 nextPos = Vector3.zero;
        private Vector3 offPos = Vector3.zero;

        private int currIndex = 0;
        private bool isAnimate = false;

        void Start()
        {
            if (panels.Length > 1)
            {
                // The spacing is the x distance from panel 0 to panel 1; panels at 0 and 1600 give
                // -1600. With a single panel it stays zero.
                offPos.x = panels[0].transform.localPosition.x - panels[1].transform.localPosition.x;
            }

            AudioManager.I.PlayMusic(AudioClipId.music_comics);
            StartCoroutine(FadeIn());
        }

        public void OnButton_Next()
        {
            if (isAnimate)
            {
                return;
            }

            // On the last panel, Next ends the comic instead of scrolling.
            if (currIndex >= panels.Length - 1)
            {
                windowManager.HideAll(true);
                StartCoroutine(FadeOut(0));
                return;
            }
            
            StartCoroutine(IE_Scroll());
        }

        private System.Collections.IEnumerator IE_Scroll()
        {
            isAnimate = true;
            currIndex++;

            currPos = panelsHolder.transform.localPosition;
            nextPos = currPos + offPos;

            // Moves left at 1600 units per second of AppTimer's GUI time. Mathf.Max clamps the
            // last step onto nextPos, so the exact comparison ends the loop. With a spacing of
            // -1600, a slide takes about one second.
            while (currPos.x != nextPos.x)
            {
                currPos.x -= 1600f * AppTimer.I.guiDTime;
                currPos.x = Mathf.Max(currPos.x, nextPos.x);
                panelsHolder.transform.localPosition = currPos;
                yield return 0;
            }

            isAnimate = false;
        }

        private System.Collections.IEnumerator FadeIn()
        {
            Color col = new Color(0f, 0f, 0f, 1f);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_show");

            // Alpha drops 1.5 per second, so the fade takes about 0.67 seconds.
            while (col.a > 0f)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0f, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }

            shadowScene.gameObject.SetActive(false);
            // If no player is selected yet, the new-player window opens once the fade ends.
            if (string.IsNullOrEmpty(Player.Instance.SelectedId))
            {
                windowManager.ShowWnd("NewPlayerPanel", true, false, true);
            }
        }

        System.Collections.IEnumerator FadeOut(int mode)
		{
            Color col = new Color(0f, 0f, 0f, 0f);
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_hide");

            while (col.a < 1f)
            {
                shadowScene.color = col;
                // Alpha rises 2 per second, reaching full black in about 0.5 seconds.
                col.a = Mathf.Min(1f, col.a + 2f * Time.deltaTime);
                yield return 0;
            }

            // Players whose MaxAvailableLevel is 1, or whose CurrentLevel is 50, go to MetaMap;
            // all others go to Game_temp. NextScene is set before the Loader scene is loaded.
            if (Player.I.MaxAvailableLevel == 1)
            {
                Player.I.NextScene = "MetaMap";
            }
            else if (Player.I.CurrentLevel == 50)
            {
                Player.I.NextScene = "MetaMap";
            }
            else
            {
                Player.I.NextScene = "Game_temp";
            }

            Application.LoadLevel("Loader");
		}
    }
}
