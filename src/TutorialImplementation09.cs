/*
 * Keeps both blocker overlays hidden on every frame. Queue clicks advance the tutorial on the
 * third accepted click, and each dequeue click advances it; both are ignored until
 * GameLogicManager reports the game has started. Once the game has started, Update looks for a
 * Gremlin each frame until it finds one, then shows tutBody01 and arrow01. After that it keeps the
 * arrow at a fixed offset from that gremlin.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation09 : TutorialImplementation
    {
        /// <summary>
        /// arrowlock starts true so the arrow does not follow anything before a gremlin is found;
        /// gremlinlock stops the search after the first one.
        /// </summary>
        private bool arrowlock = true;
        private bool gremlinlock;
        public Transform tutBody01;
        public Transform arrow01;
        public Transform UIBlockerobj;
        public Transform UIBlockers;
        private Gremlin gremlin;
        int resourcesPicked = 0;
        void Start()
        {
            UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;
             UIBlockerobj = transform.parent.GetComponent<TutorialsManager>().UIBlocker;
            UIBlockers.gameObject.SetActive(false);
            UIBlockerobj.gameObject.SetActive(false);
          UIBlockerobj.gameObject.SetActive(false);
            UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(false);

        }
        public void OnActionQueueButton_Clicked(tk2dUIItem btn)
        {
            if (FindObjectOfType<GameLogicManager>().gameStart)
            {
                ObjButton_Clicked(btn);
                resourcesPicked++;
                // The == test fires only on the third accepted click; further clicks never
                // advance.
                if (resourcesPicked==3)
                {
                    Next();
                }
            }
        }
        public void OnActionDequeuButton_Clicked(tk2dUIItem btn)
        {
            if (FindObjectOfType<GameLogicManager>().gameStart)
            {
                ObjButton_Clicked(btn);
                Next();
            }
        }
        private void Update()
        {
            // Re-reads and hides the blockers every frame, so anything that enables them is undone
            // by the next Update.
            UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;
            UIBlockerobj = transform.parent.GetComponent<TutorialsManager>().UIBlocker;
            UIBlockers.gameObject.SetActive(false);
            UIBlockerobj.gameObject.SetActive(false);
            UIBlockerobj.gameObject.SetActive(false);

            if (FindObjectOfType<GameLogicManager>().gameStart)
            {
    
                if (!gremlinlock)
                {
                    // FindObjectOfType scans the scene each frame until a Gremlin turns up.
                    gremlin = FindObjectOfType<Gremlin>();
                    if (gremlin != null)
                    {
                        gremlinlock = true;
                        arrowlock = false;
                        tutBody01.gameObject.SetActive(true);
                        arrow01.gameObject.SetActive(true);
                    }
                }
                // Unity's null check becomes true for a destroyed gremlin, so the arrow stops
                // following but stays visible.
                if (!arrowlock && gremlin != null)
                {
                    // The two-argument Vector3 sets z to 0.
                    arrow01.position = new Vector3(
                            gremlin.transform.position.x - 43,
                            gremlin.transform.position.y + 238);
                }
            }
        }
    }
}
