/*
 * Runs a tutorial that waits in Start for a House, caches its first worker, the blocker root and
 * three scene objects found by fixed child index, then shows the blocker. The house button
 * subscribes to the worker's return-home event and advances right away, and the return advances
 * once more. OnActionHouse_Clicked clicks house01 for the player and sets house1lock. While that
 * flag is set, Update watches the newest object-manager child and advances once it is an
 * Obj_House02 House. The two obstacle handlers each click their obstacle at most once; after both
 * have run, the tutorial advances and the blocker is lifted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation04 : TutorialImplementation
    {
        private bool cachedWorkerEventAssociated;
        private House    cachedHouse;
        private Worker cachedWorker;
        public Transform UIBlockers;
        public Transform house01;
        public Transform obstacle01;
        public Transform obstacle02;
        int countObstclClick;
        /// <summary>
        /// Each lock lets its handler count only once, so countObstclClick reaches 2 only after
        /// both handlers have run, in either order.
        /// </summary>
        bool lockObst01;
        bool lockObst02;
        int countResClick;

        public bool house1lock;

        protected override void Awake()
        {
            base.Awake();
            cachedWorkerEventAssociated = false;
        }

        IEnumerator Start()
        {
            cachedHouse = null;
            while (cachedHouse == null) { yield return null; cachedHouse = FindObjectOfType<House>(); }
            cachedWorker = cachedHouse.workers[0] as Worker;

            UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;

            obstacle01 = getObjectInObjectManager(21);
            obstacle02 = getObjectInObjectManager(20);
            house01 = getObjectInObjectManager(3);

            // Shows the blocker; it is hidden again by CloseTutorial or by the second obstacle
            // handler.
            UIBlock(1);

        }
        void Update()
        {
            if (house1lock)
            {
                // Looks only at the last child of the grandparent, which assumes a newly built
                // object is appended last. house1lock is cleared after the advance, so Next runs
                // once.
                var obj = getObjectInObjectManager(transform.parent.parent.childCount - 1);
                if (obj.GetComponent<House>() != null)
                {
                    if (obj.GetComponent<House>().ObjectType == ObjectType.Obj_House02)
                    {
                        Next();
                        house1lock = false;
                    }
                }
            }
        }
        /// <summary>
        /// Advances immediately and again when the worker returns home, two steps in all for one
        /// subscription.
        /// </summary>
        public void OnActionHouseButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            HideCurrent();
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
            Next();
        }
        void HandleWorkerReturnedHome()
        {
            cachedWorkerEventAssociated = false;
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            Next();
        }
        public void OnActionHouse_Clicked()
        {
            house01.GetComponent<tk2dUIItem>().SimulateClick();
            house1lock = true;
            HideCurrent();
        }
        public void OnActionResButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            countResClick++;
            // Fires only on the second click; later clicks add to the count without advancing.
            if (countResClick == 2)
            {
                Next();
            }
        }
        public void OnActionRes1Button_Clicked(tk2dUIItem btn)
        {
            if (!lockObst01)
            {
                lockObst01 = true;
                countObstclClick++;
                obstacle01.GetComponent<tk2dUIItem>().SimulateClick();
                if (countObstclClick >= 2)
                {
                    Next();
                    UIBlock(-1);
                }
            }
        }
        public void OnActionRes2Button_Clicked(tk2dUIItem btn)
        {
            if (!lockObst02)
            {
                lockObst02 = true;
                countObstclClick++;
                obstacle02.GetComponent<tk2dUIItem>().SimulateClick();
                if (countObstclClick >= 2)
                {
                    Next();
                    UIBlock(-1);
                }
            }
        }

        /// <summary>
        /// Hides the blocker and advances one step.
        /// </summary>
        public void CloseTutorial() {
            UIBlock(-1); Next();
        }
        Transform getObjectInObjectManager(int number) { return transform.parent.parent.transform.GetChild(number); }
        /// <summary>
        /// Same scan as elsewhere: the index of the first active child, or -1.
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
        bool haveResource(ResourcesAmount obj)
        {
            if (obj.wood >= 5 && obj.stone >= 5)
            { return true; }
            return false;
        }
        /// <summary>
        /// -1 hides and 1 shows the blocker at child path 3/0; any other value is ignored.
        /// </summary>
        void UIBlock(int numbStage)
        {
            if (numbStage == -1)
            {
                UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(false);
                return;
            }
            else if (numbStage == 1)
            {
                UIBlockers.GetChild(3).GetChild(0).transform.gameObject.SetActive(true);
            }
        }
    }
}
