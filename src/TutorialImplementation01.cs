/*
 * Runs a step-by-step tutorial whose current stage is the index of the first active child of this
 * object, as read by getStageNow. Start waits until a House exists, caches its first worker, and
 * takes scene objects by child index from the grandparent transform. Update then polls the stage
 * and game state every frame: a removed obstacle, worker returns, the mill appearing, a removed
 * pit, and the player's wood and stone. When a condition is met it calls Next, and lock flags keep
 * that condition from firing again. Button handlers forward clicks to scene objects and attach
 * worker or building event handlers that advance stages later, and OnDestroy detaches them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Tutorial 01 implementation.
    /// </summary>
    public class TutorialImplementation01 : TutorialImplementation
    {

        /// <summary>
        /// Each click on the first resource button moves this to 200 units below the resources
        /// panel.
        /// </summary>
        [SerializeField]
        GameObject arrowTopPanel;
        /// <summary>
        /// Counts resource button clicks across both handlers; the second button is ignored until
        /// the first has been clicked at least once.
        /// </summary>
        int resourcesPicked;
        House cachedHouse;
        Worker cachedWorker;
        ProductionBuilding cachedBuilding;
        /// <summary>
        /// True while HandleWorkerReturnedHome is attached to the worker's return event, so the
        /// resource buttons attach it only once and OnDestroy detaches it only when attached.
        /// </summary>
        bool cachedWorkerEventAssociated;
        bool noWayPanelEventAssociated;
        /// <summary>
        /// Raised only by returns outside stage 5. Update advances once when it first equals 1, and
        /// in stage 5 once it reaches 2; the obstacle button compares it against 3.
        /// </summary>
        public int returnedToHomeCount;
        
        public Transform UIBlocker;
        public Transform UIBlockers;
        /// <summary>
        /// Keeps the latest stage other than -1 and 0, so event handlers firing during a gap
        /// between stages still see the stage that was showing.
        /// </summary>
        public int lastActiveStage;
        bool pitLock = false;
        /// <summary>
        /// One-shot guards for Update's checks. stage8lock starts true so the mill's child is not
        /// read before the mill is found, and stage6lock is raised by the farm button to start the
        /// mill search.
        /// </summary>
        bool unlockPit = false, stage8lock=true, stage2lock, obstacle1lock, stage5lock, stage5workerlock, stage6lock= false, stage7lock;

        /// <summary>
        /// Some of these are taken by child index in Start; Update finds mill and millResource at
        /// run time.
        /// </summary>
        public Transform objectsManager, pit01, resource01, obstacle01, buildingArea01, mill, millResource, bull;

        protected override void Awake()
        {
            base.Awake();
            cachedWorkerEventAssociated = false;
            noWayPanelEventAssociated = false;
            resourcesPicked = 0;
			returnedToHomeCount = 0;
        }

        /// <summary>
        /// Runs as a coroutine so it can wait: the House is looked up once per frame until one
        /// exists, and only then are the worker, blockers and scene objects read.
        /// </summary>
        IEnumerator Start()
        {
            // The grandparent holds the scene objects that getObjectInObjectManager picks by index
            // and that the mill search scans.
            objectsManager = this.transform.parent.parent;
			cachedHouse = null;
			while (cachedHouse == null)
			{
				yield return null;
				cachedHouse = FindObjectOfType<House>();
			}
            // The tutorial follows only the first worker of the house; the as-cast gives null if
            // that entry is not a Worker.
            cachedWorker = cachedHouse.workers[0] as Worker;
			UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;
            resource01 = getObjectInObjectManager(6);
            obstacle01 = getObjectInObjectManager(39);
            pit01 = getObjectInObjectManager(6);
            buildingArea01 = getObjectInObjectManager(25);
            UIBlock(1);
            UIBlocker = transform.parent.GetComponent<TutorialsManager>().UIBlocker;
		}

        void Update()
        {
            // Stage -1 (no active child) and stage 0 leave lastActiveStage unchanged.
            int stageNow = getStageNow();
            if (stageNow != -1 && stageNow != 0)
            {
                lastActiveStage = stageNow;
            }
            if (stageNow == 4)
            {
                // The blocker is reapplied every frame while stage 4 shows.
                UIBlock(4);
            }
            // A destroyed obstacle compares equal to null, so removing it advances stage 2 once;
            // the obstacle button also raises stage2lock to stop this path.
            if (stageNow == 2 && !stage2lock && obstacle01 == null)
            {
                stage2lock = true;
                Next();
            }
            // Stage 5 advances once the worker has come home at least twice outside stage 5.
            if (stageNow == 5 && !stage5workerlock && returnedToHomeCount >= 2)
            {
                stage5workerlock = true;
                Next();
            }
            if(stageNow == 5)
            {
                // Blockers stay hidden for the whole of stage 5.
                UIBlocker.gameObject.SetActive(false);
                UIBlock(-1);
            }

            // Armed by the farm button: the children are scanned by name each frame until a mill
            // appears, then the stage advances once and the scan stops.
            if (stage6lock)
            {
                bool millFound = false;
                for (int i = 0; i < objectsManager.childCount; i++)
                {
                    if(objectsManager.GetChild(i).name.Contains("Mill_01"))
                    {
                        mill = objectsManager.GetChild(i);
                        millFound = true;
                        stage6lock = false;
                    }
                }
                if (millFound)
                {
                    Next();
                }
            }

            // Independent of stage 6, this scan runs every frame until a mill exists, then opens
            // the lookup of the mill's resource child.
            if (!stage7lock)
            {
                for (int i = 0; i < objectsManager.childCount; i++)
                {
                    if (objectsManager.GetChild(i).name.Contains("Mill_01"))
                    {
                        mill = objectsManager.GetChild(i);
                        stage7lock = true;
                        stage8lock = false;
                    }
                }
            }
            // Child index 8 needs at least nine children; with exactly nine, GetChild(8) is the
            // last one.
            if (!stage8lock && mill.childCount >= 9)
            {
                millResource = mill.GetChild(8);
                stage8lock = true;
            }
            // Stage 7 shows the third blocker only while no mill has been found.
            if (stageNow == 7 && !stage7lock)
            {
                UIBlock(-1);
                UIBlock(8);
            }
            if (stageNow == 8)
            {
                UIBlock(-1);
                UIBlock(8);
            }
            if (stageNow == 9)
            {
                UIBlock(-1);
            }
            // CloseTutorial arms the pit check, after which a destroyed pit advances the stage
            // once.
            if (pit01 == null && !pitLock && unlockPit)
            {
                pitLock = true;
                Next();
            }
            // The first return home advances a stage once, whatever stage is showing.
            if (!obstacle1lock && returnedToHomeCount == 1)
            {
                obstacle1lock = true;
                Next();
            }
            // stage5lock is raised when the worker comes home in stage 5; the stage then advances
            // once the player holds at least 5 wood and 5 stone.
            if (stage5lock && haveResource(Player.Instance.ResourcesHave))
            {
                stage5lock = false;
                Next();
            }
        }

        /// <summary>
        /// Points the arrow at the resources panel, forwards the click to the first resource, and
        /// hides the stage on the first pick only; the stage then advances when the worker comes
        /// home.
        /// </summary>
        private void OnResource1Button_Clicked(tk2dUIItem btn)
        {
            ResourcesHavePanel resourcesHavePanel = FindObjectOfType<ResourcesHavePanel>();
            arrowTopPanel.transform.position = resourcesHavePanel.gameObject.transform.position + Vector3.down * 200f;
            resource01.GetComponent<tk2dUIItem>().SimulateClick();
            resourcesPicked++;
            if (resourcesPicked == 1)
            {
                HideCurrent();
            }
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        /// <summary>
        /// Lets Update advance once the pit object is gone.
        /// </summary>
        public void CloseTutorial()
        {
            unlockPit = true;
            HideCurrent();
        }

        /// <summary>
        /// Forwards the click to the mill's resource, which Update finds once the mill exists.
        /// </summary>
        private void OnResource2Button_Clicked(tk2dUIItem btn)
        {
            if (resourcesPicked <= 0)
            {
                return;
            }
            millResource.GetComponent<tk2dUIItem>().SimulateClick();
            resourcesPicked++;
            // With one earlier pick the count reaches 2 here and the stage hides; later clicks
            // still count but do not hide it.
            if (resourcesPicked == 2)
            {
                HideCurrent();
            }
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        /// <summary>
        /// Starts the mill search in Update and attaches the finished-work handler on every click;
        /// the handler detaches itself when it advances.
        /// </summary>
        void OnRepairFarm_Clicked(tk2dUIItem item)
        {
            buildingArea01.GetComponent<tk2dUIItem>().SimulateClick();
            stage6lock = true;
            HideCurrent();
            cachedWorker.unitFinishedWork_event += HandleWorkerFinishedWork;
        }

        /// <summary>
        /// Removing a handler that is not attached is a no-op for C# events, so the finished-work
        /// removal needs no flag.
        /// </summary>
        void OnDestroy()
        {
            if (cachedWorkerEventAssociated && cachedWorker != null)
            {
                cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            }
            if (noWayPanelEventAssociated && ActionPanelsManager.Inited)
            {
                ActionPanelsManager.I.noWayPanelShowed_event -= NoWayPanelShowedHandler;
            }
            if (cachedWorker != null)
            {
                cachedWorker.unitFinishedWork_event -= HandleWorkerFinishedWork;
            }
            if (cachedBuilding != null)
            {
                cachedBuilding.productFlyFinish_event -= HandleProductCreated;
            }
        }

        /// <summary>
        /// Outside stage 5 the return is counted and the handler detaches itself, so a further
        /// return needs a button to attach it again. Stages 6, 7 and 9 count the return without
        /// advancing. In stage 5 the handler hides the stage, stays attached and leaves advancing
        /// to the resource check in Update.
        /// </summary>
        void HandleWorkerReturnedHome()
        {
            if (lastActiveStage != 5)
            {
                returnedToHomeCount++;
                cachedWorkerEventAssociated = false;
                cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
                if (lastActiveStage != 6 && lastActiveStage != 7 && lastActiveStage != 9)
                {
                    Next();
                }
            }
            else
            {
                HideCurrent();
                stage5lock = true;
            }
        }
        /// <summary>
        /// Ignored in stages 6 and 7, where the handler stays attached; otherwise it detaches and
        /// advances once.
        /// </summary>
        void HandleWorkerFinishedWork()
        {
            if (lastActiveStage != 7 && lastActiveStage != 6)
            {
                cachedWorker.unitFinishedWork_event -= HandleWorkerFinishedWork;
                Next();
            }
        }

        /// <summary>
        /// Raising stage2lock keeps Update from also advancing when the obstacle disappears. Below
        /// three returns the stage hides and the next return home advances it; otherwise it
        /// advances at once.
        /// </summary>
        private void OnRemoveObstacle_Clicked(tk2dUIItem btn)
        {
            stage2lock = true;
            obstacle01.GetComponent<tk2dUIItem>().SimulateClick();
            if (returnedToHomeCount < 3)
            {
                HideCurrent();
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
            else
            {
                Next();
            }
        }
        /// <summary>
        /// Advances only when exactly one worker is at home, then detaches so it fires once.
        /// </summary>
        void NoWayPanelShowedHandler()
        {
            if (cachedHouse.workersAtHomeCount == 1)
            {
                Next();
                ActionPanelsManager.I.noWayPanelShowed_event -= NoWayPanelShowedHandler;
                noWayPanelEventAssociated = false;
            }
        }
        /// <summary>
        /// Hides the stage and waits for the no-way panel, whose handler advances.
        /// </summary>
        void OnFarmOk_Clicked()
        {
            HideCurrent();
            ActionPanelsManager.I.noWayPanelShowed_event += NoWayPanelShowedHandler;
            noWayPanelEventAssociated = true;
            GameGUIManager.I.UIBlockerSetActive(false);
        }
        /// <summary>
        /// If the production building already has a product the stage advances now; otherwise it
        /// waits for the product's flight to finish.
        /// </summary>
        void OnFarmWaitForFood_Clicked()
        {
            HideCurrent();
            cachedBuilding = FindObjectOfType<ProductionBuilding>();
            if (cachedBuilding.product == null)
            {
                cachedBuilding.productFlyFinish_event += HandleProductCreated;
            }
            else
            {
                Next();
            }
        }

        void HandleProductCreated()
        {
            cachedBuilding.productFlyFinish_event -= HandleProductCreated;
            Next();
        }

        /// <summary>
        /// The index counts children of the grandparent, the same transform Start stores in
        /// objectsManager.
        /// </summary>
        Transform getObjectInObjectManager(int number)
        {
            return this.transform.parent.parent.transform.GetChild(number);
        }

        /// <summary>
        /// Returns the index of the first active child, or -1 when none is active; with children 0
        /// and 1 inactive and child 2 active it returns 2.
        /// </summary>
        int getStageNow()
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                if(this.transform.GetChild(i).transform.gameObject.active)
                {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Both thresholds are inclusive: 5 wood and 5 stone pass, while 5 wood and 4 stone fail.
        /// </summary>
        bool haveResource(ResourcesAmount obj)
        {
            if(obj.wood >= 5 && obj.stone >=5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works on three blockers under the first child of UIBlockers: -1 hides them all, 1 shows
        /// the first, 4 swaps the first for the second, and 8 shows only the third; other values
        /// change nothing.
        /// </summary>
        void UIBlock(int numbStage)
        {
            if (numbStage == -1)
            {
                UIBlockers.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(0).GetChild(1).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(0).GetChild(2).transform.gameObject.SetActive(false);
            }
            else
                switch (numbStage)
                {
                    case 1:
                        UIBlockers.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
                        break;
                    case 4:
                        UIBlockers.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
                        UIBlockers.GetChild(0).GetChild(1).transform.gameObject.SetActive(true);
                        break;
                    case 8:
                        UIBlockers.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
                        UIBlockers.GetChild(0).GetChild(1).transform.gameObject.SetActive(false);
                        UIBlockers.GetChild(0).GetChild(2).transform.gameObject.SetActive(true);
                        break;
                }
        }
    }
}
