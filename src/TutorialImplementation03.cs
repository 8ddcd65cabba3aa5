/*
 * Runs a staged tutorial whose current stage is the index of the first active child of this
 * object. Start waits for a House to exist, caches its first worker and the blocker overlays from
 * the parent TutorialsManager, looks up scene objects by fixed child indexes, and turns off the
 * colliders on three of them. Update launches once the GameLogicManager reports the game has
 * started, and re-disables those three colliders every frame until `locked` is set. Button
 * handlers call Next, some only when a shared click count hits a set value. The pavilion handler
 * subscribes to the worker's return-home event, and that return advances the tutorial once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation03 : TutorialImplementation
    {
        /// <summary>
        /// True while HandleWorkerReturnedHome is subscribed to cachedWorker's event; it stops
        /// repeated pavilion clicks from subscribing twice and is cleared when the handler removes
        /// itself.
        /// </summary>
        private bool  cachedWorkerEventAssociated;
        private House cachedHouse;
        private Worker cachedWorker;
        [SerializeField]
        private GameObject arrowTimer;
        [SerializeField]
        private tk2dUIItem resBtn1;
        [SerializeField]
        private tk2dUIItem resBtn2;
        [SerializeField]
        private tk2dUIItem resBtn3;
        [SerializeField]
        private tk2dUIItem resBtn4;
        int countTouch = 0;
        /// <summary>
        /// Shared by the Res1, Res2 and plain action handlers, which compare with ==, so each fires
        /// once at its exact value: Res2, Res2 gives 2 and advances, and a later Res1 gives 3 and
        /// advances again. Once the count passes 3, neither handler fires again.
        /// </summary>
        int countResClick = 0;
        public Transform UIBlockerobj;
        public Transform UIBlockers;
        public Transform obstacle01;
        public Transform obstacle02;
        public Transform timeBar;
        public Transform arrowTut01;
        public tk2dUICamera uiCamera;
        public Transform arrow01;

        public GameObject eatStep03;
        public GameObject woodStep04;
        public GameObject woodStep05;
        public bool launched;
        /// <summary>
        /// Once true, Update stops re-fetching the step objects and disabling their colliders; this
        /// class only ever sets it to true.
        /// </summary>
        public bool locked = false;
        protected override void Awake()
        {
            base.Awake();
            cachedWorkerEventAssociated = false;
            TimerPanel timer = FindObjectOfType<TimerPanel>();
            // Needs a TimerPanel in the scene when Awake runs; the arrow goes 50 units to its
            // right and keeps its own z.
            arrowTimer.transform.position = new Vector3(timer.transform.position.x + 50, timer.transform.position.y , arrowTimer.transform.position.z);
        }
        IEnumerator Start()
        {
            Debug.Log("START");
            cachedHouse = null;
            // Polls once per frame until a House exists, so everything below runs only after that.
            // The `as` cast gives null if workers[0] is not a Worker.
            while (cachedHouse == null) { yield return null; cachedHouse = FindObjectOfType<House>(); }
            cachedWorker = cachedHouse.workers[0] as Worker;

            // The blockers come from the parent's TutorialsManager, so this object must sit
            // directly under one.
            UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;
            UIBlockerobj = transform.parent.GetComponent<TutorialsManager>().UIBlocker;
            UIBlockers.gameObject.SetActive(false);
            UIBlockerobj.gameObject.SetActive(false);

            // getObjectInObjectManager indexes the grandparent's children, so these values depend
            // on the sibling order in the scene.
            obstacle01 = getObjectInObjectManager(34);
            obstacle02 = getObjectInObjectManager(42);

            // Follows a fixed child path under the first Camera found, so a change to that
            // hierarchy changes which transform is used.
            timeBar = Camera.FindObjectOfType<Camera>().transform.GetChild(3).GetChild(0).GetChild(0);
            UIBlock(1);
            // The two-argument Vector3 puts z at 0; while the arrow is active, Update later moves
            // it to x + 10 instead of x + 130.
            arrowTut01.transform.position = new Vector3(timeBar.transform.position.x + 130, timeBar.transform.position.y - 430);
            uiCamera = FindObjectOfType<tk2dUICamera>();
            UIBlock(-1);
            UIBlockers.gameObject.SetActive(false);
            UIBlockerobj.gameObject.SetActive(false);


            // The colliders are turned off so these objects can't be clicked early; Update keeps
            // them off until `locked` is set.
            eatStep03 = transform.parent.GetComponent<TutorialsManager>().ObjectManager.GetChild(42).gameObject;
            woodStep04 = transform.parent.GetComponent<TutorialsManager>().ObjectManager.GetChild(41).gameObject;
            woodStep05 = transform.parent.GetComponent<TutorialsManager>().ObjectManager.GetChild(34).gameObject;

            eatStep03.GetComponent<BoxCollider>().enabled = false;
            woodStep04.GetComponent<BoxCollider>().enabled = false;
            woodStep05.GetComponent<BoxCollider>().enabled = false;
        }
        public override void Launch()
        {
            base.Launch();
        }
        /// <summary>
        /// Advances the tutorial and hides the cached arrow if Update has already found it.
        /// </summary>
        public void Stage2()
        {
            Next();
            if (arrow01!= null)
            arrow01.gameObject.SetActive(false);
        }
        private void Update()
        {
            if (!launched){
                // Runs once: launched is set in the same branch, so the launch happens on the first
                // frame the game has started.
                if (FindObjectOfType<GameLogicManager>().gameStart)
                {
                    launched = true;
                    // The arrow is fetched by a fixed child path under the UI camera and shown;
                    // for complexity 0 it is hidden at once, and Update keeps it hidden.
                    arrow01 = uiCamera.transform.GetChild(3).GetChild(0).GetChild(5);
                    uiCamera.transform.GetChild(3).GetChild(0).GetChild(5).gameObject.SetActive(true);
                    // Both branches call Launch and then Next, so the tutorial always opens one
                    // step past its launch step; only arrow01's visibility differs.
                    if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == 0)
                    {
                        Launch();
                        if (arrow01 != null) arrow01.gameObject.SetActive(false);
                        Next(); UIBlock(-1);
                    }
                    else
                    {
                        Launch();
                        Next();
                    }
                    UIBlock(-1);
                }
            }
            // Each getStageNow call scans the children again, so the stage is re-read several
            // times in a frame.
            if (getStageNow() == 5)
            {
                locked = true;
            }

            // At stage 6, while woodStep04 still exists, its collider is switched on so the player
            // can act on it.
            if (getStageNow() == 6 && woodStep04)
            {
                woodStep04.GetComponent<BoxCollider>().enabled = true;
            }
            else if (getStageNow() ==5 || getStageNow() == 6) {
                // Unity's overloaded bool is false once the object is destroyed, so clearing it at
                // stage 5 or 6 moves the tutorial on.
                if (!woodStep04)
                {
                    locked = true;
                    Next(); locked = true;
                }
            }
            if (getStageNow() == 6 && woodStep04)
            {
                woodStep04.GetComponent<BoxCollider>().enabled = true;
            }
                // `active` is the older GameObject flag; while the arrow is shown it follows
                // timeBar every frame.
                if (arrowTut01.gameObject.active)
            {
                arrowTut01.transform.position = new Vector3(timeBar.transform.position.x + 10, timeBar.transform.position.y - 430);
            }
            if (arrow01 != null && PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == 0)
            {
                arrow01.gameObject.SetActive(false);
            }
            // This runs after the stage checks, so a collider enabled above in the same frame is
            // disabled again unless `locked` is already true.
            if (!locked)
            {
            eatStep03 = transform.parent.GetComponent<TutorialsManager>().ObjectManager.GetChild(42).gameObject;
            woodStep04 = transform.parent.GetComponent<TutorialsManager>().ObjectManager.GetChild(41).gameObject;
            woodStep05 = transform.parent.GetComponent<TutorialsManager>().ObjectManager.GetChild(34).gameObject;

            eatStep03.GetComponent<BoxCollider>().enabled = false;
            woodStep04.GetComponent<BoxCollider>().enabled = false;
            woodStep05.GetComponent<BoxCollider>().enabled = false;
            }
        }


        /// <summary>
        /// Hides the current step without advancing; the advance comes later, from
        /// HandleWorkerReturnedHome.
        /// </summary>
        public void OnActionPavilionButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            HideCurrent();
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }
        public void OnActionRes1Button_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            countResClick++;
            if (countResClick == 3)
            {
                Next();
            }
        }
        public void OnActionButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            countResClick++;
            countTouch++;

            Next();
        }
        public void OnActionRes2Button_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            countResClick++;
            if (countResClick == 2)
            {
                Next();
            }
        }
        /// <summary>
        /// Advances, then clicks obstacle02 at once and obstacle01 after 0.02 seconds through
        /// TimeToClick.
        /// </summary>
        void OnCancelTaskResButton_Clicked(tk2dUIItem btn)
        {
            UIBlock(-1);
            Next(); obstacle02.GetComponent<tk2dUIItem>().SimulateClick(); StartCoroutine(TimeToClick());
        }
        public void OnResButton_Clicked(tk2dUIItem btn)
        {
            Next();
        }
        /// <summary>
        /// Unsubscribes itself, so each pavilion subscription produces exactly one Next.
        /// </summary>
        void HandleWorkerReturnedHome()
        {
            cachedWorkerEventAssociated = false;
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            Next();
        }

        Transform getObjectInObjectManager(int number)
        {
            return transform.parent.parent.transform.GetChild(number);
        }
        /// <summary>
        /// Returns the index of the first active child, e.g. 5 when children 0 to 4 are inactive
        /// and 5 is active, or -1 when none is active.
        /// </summary>
        int getStageNow()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).transform.gameObject.active)
                { return i; }
            }
            return -1;
        }
        /// <summary>
        /// True only when wood and stone are both at least 5: wood 7 and stone 4 gives false.
        /// </summary>
        bool haveResource(ResourcesAmount obj)
        {
            if (obj.wood >= 5 && obj.stone >= 5)
            { return true; }
            return false;
        }
        /// <summary>
        /// -1 hides UIBlockerobj and the blocker at child path 3/0 of UIBlockers; 1 shows only that
        /// blocker; any other value does nothing.
        /// </summary>
        void UIBlock(int numbStage)
        {
            if (numbStage == -1)
            {
                UIBlockerobj.gameObject.SetActive(false);
                UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(false);
                return;
            }
            else if (numbStage == 1)
            {
                UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(true);
            }
        }
        IEnumerator TimeToClick()
        {
            yield return new WaitForSeconds(0.02f);
            obstacle01.GetComponent<tk2dUIItem>().SimulateClick();
        }
    }
}
