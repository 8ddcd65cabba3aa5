/*
 * Runs the second tutorial, calling Next when game events and button clicks report progress
 * instead of reading the active stage. Start picks the obstacle and building area by child index,
 * waits until a House exists, caches its first worker and a BuildingArea, and shows the first
 * blocker. Update watches three conditions: the obstacle's removal closes stage one, holding
 * enough food and stone advances, and the building area's removal advances. Click handlers forward
 * to ObjButton_Clicked and attach a worker-return handler. That handler advances at once or, while
 * m_IsNeedToWaitForProduct is set, after a product exists. Farm repair and wood creation each set
 * a flag, and whichever comes second advances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace TimeManagerEngine
{
    public class TutorialImplementation02 : TutorialImplementation
    {
        /// <summary>
        /// Counts clicks from the four resource handlers; the second and third resource buttons are
        /// ignored until it is above zero.
        /// </summary>
        int resourcesPicked;
        /// <summary>
        /// Counts HandleRes2Clicked clicks; the second one starts waiting for all workers to come
        /// home.
        /// </summary>
        int resourcesPicked2;
        House cachedHouse;
        Worker cachedWorker;
        BuildingArea cachedBuildingArea;
        ProductionBuilding cachedProductionBuilding;
        /// <summary>
        /// These flags mirror which handlers are attached, so OnDestroy detaches only those.
        /// </summary>
        bool cachedWorkerEventAssociated;
        bool cachedBuildingAreaEventAssociated;
        bool productCreatedEventAssociated;
        bool houseWasUpgradedEventAssociated;
        /// <summary>
        /// Raised by the building area click and cleared by the third resource button or once a
        /// product exists; while raised, a worker return waits for production instead of advancing.
        /// </summary>
        bool m_IsNeedToWaitForProduct;
        int returnedToHomeCount;
        /// <summary>
        /// Farm repair and wood creation can arrive in either order; each sets its own flag and
        /// advances only if the other is already set.
        /// </summary>
        bool isFarmClicked;
        bool isWoodCreated;
        
        public Transform UIBlocker;
        public Transform UIBlockers;

        public Transform obstacle01, buildingArea01;

        /// <summary>
        /// stage1lock starts true so the obstacle's removal closes stage one once; CloseStage
        /// raises stage2lock to arm the resource check.
        /// </summary>
        bool stage1lock = true, stage2lock, buildingAreaLock;

        protected override void Awake()
        {
            base.Awake();
            cachedWorkerEventAssociated = false;
            resourcesPicked = 0;
            resourcesPicked2 = 0;
            returnedToHomeCount = 0;
        }

        IEnumerator Start()
        {
            // Both objects are read before the House wait, so Update can check them from the first
            // frame.
            obstacle01 = getObjectInObjectManager(12);
            buildingArea01 = getObjectInObjectManager(7);
            cachedHouse = null;
            while (cachedHouse == null)
            {
                yield return null;
                cachedHouse = FindObjectOfType<House>();
            }
            cachedWorker = cachedHouse.workers[0] as Worker;
            // A first guess only; a building area click replaces it with the area found under the
            // button.
            cachedBuildingArea = FindObjectOfType<BuildingArea>();

            UIBlockers = transform.parent.GetComponent<TutorialsManager>().UIBlockers;

            UIBlocker = transform.parent.GetComponent<TutorialsManager>().UIBlocker;
            // Shows the first blocker of the second group.
            UIBlock(1);
        }

        void Update()
        {
            // Unity's null check turns true once the obstacle is destroyed.
            if (stage1lock && obstacle01 == null)
            {
                stage1lock = false;
                CloseStage();
            }
            // Needs stage one closed first; then at least 5 food and 2 stone reshow the blocker
            // and advance once.
            if (stage2lock && !stage1lock && haveResource(Player.Instance.ResourcesHave))
            {
                stage2lock = false;
                UIBlock(1);
                Next();
            }
            // Also true before stage 1 closes, because stage2lock starts false. buildingAreaLock
            // flips once, so the building area's removal advances a single stage.
            if (!stage2lock && !buildingAreaLock && buildingArea01 == null)
            {
                buildingAreaLock = true;
                Next();
            }

        }

        void OnDestroy()
        {
            // Each detach is gated on its flag and a live reference, matching how the handlers
            // attach and detach themselves.
            if (cachedWorkerEventAssociated && cachedWorker != null)
            {
                cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            }

            if (cachedBuildingArea != null && cachedBuildingAreaEventAssociated)
            {
                cachedBuildingArea.workFinished_event -= HandleBuildingAreaWorkFinished;
            }

            if (cachedProductionBuilding != null && productCreatedEventAssociated)
            {
                cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            }

            if (cachedHouse != null && houseWasUpgradedEventAssociated)
            {
                cachedHouse.workFinished_event -= HandleHouseWasUpgradedEvent;
            }
        }

        /// <summary>
        /// Does not call Next: it hides the stage, clears all blockers and arms the resource check
        /// that advances later.
        /// </summary>
        public void CloseStage()
        {
           
            stage2lock = true;
            HideCurrent();
            UIBlock(-1);
            UIBlocker.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clicks the building area both before and after advancing, with all blockers cleared in
        /// between.
        /// </summary>
        public void CloseStage2()
        {
            buildingArea01.GetComponent<tk2dUIItem>().SimulateClick();
            HideCurrent();
            Next();
            UIBlock(-1);
            buildingArea01.GetComponent<tk2dUIItem>().SimulateClick();
        }

        /// <summary>
        /// The same advance as CloseStage2, without clicking the building area.
        /// </summary>
        public void CloseStage2forButton()
        {
            HideCurrent();
            Next();
            UIBlock(-1);
        }

        private void HandleButtonOKAndHide()
        {
            HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }

        /// <summary>
        /// Detaches itself after one return, so further returns need a click handler to attach it
        /// again; while a product is awaited, the advance is left to WaitForProduct.
        /// </summary>
        void HandleWorkerReturnedHome()
        {
            returnedToHomeCount++;
            if (returnedToHomeCount == 0)
            {
                return;
            }
            cachedWorkerEventAssociated = false;
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            if (m_IsNeedToWaitForProduct)
            {
                WaitForEndProduction();
                return;
            }
            Next();
        }

        /// <summary>
        /// Forwards the click, then hides the stage.
        /// </summary>
        private void HandleButtonAndHide(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            HideCurrent();
        }

        /// <summary>
        /// Unlike the numbered buttons it neither hides the stage nor needs earlier picks, but its
        /// count unlocks buttons two and three.
        /// </summary>
        private void OnResourceChain_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcesPicked++;

            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        /// <summary>
        /// The first pick always hides the stage; the stage advances when the worker next comes
        /// home.
        /// </summary>
        private void OnResource1Button_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcesPicked++;
            HideCurrent();
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        private void OnResource2Button_Clicked(tk2dUIItem btn)
        {
            if (resourcesPicked <= 0)
            {
                return;
            }
            ObjButton_Clicked(btn);
            resourcesPicked++;
            // With exactly one earlier pick the count reaches 2 and hides the stage.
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

        private void OnResource3Button_Clicked(tk2dUIItem btn)
        {
            if (resourcesPicked <= 0)
            {
                return;
            }
            ObjButton_Clicked(btn);
            resourcesPicked++;
            HideCurrent();
            // The wait flag is cleared only when attaching here, so if the handler is already
            // attached a pending product wait stays in force.
            if (!cachedWorkerEventAssociated)
            {
                m_IsNeedToWaitForProduct = false;
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        void OnBuildingArea_Clicked(tk2dUIItem btn)
        {
            // Casts a ray from the button along its forward axis and keeps the first hit carrying
            // a BuildingArea; with no such hit, the area found in Start stays cached.
            RaycastHit[] hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward);
            foreach (RaycastHit hit in hits)
            {
                BuildingArea buildingArea = hit.transform.GetComponent<BuildingArea>();
                if (buildingArea != null)
                {
                    cachedBuildingArea = buildingArea;
                    break;
                }
            }
            HandleButtonAndHide(btn);

            // The stage advances when the area's work finishes, and the worker's next return waits
            // for a product.
            cachedBuildingArea.workFinished_event += HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = true;
            m_IsNeedToWaitForProduct = true;
            HideCurrent();
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        /// <summary>
        /// Advances only if wood already exists; otherwise it hides and leaves the advance to the
        /// product-created coroutine.
        /// </summary>
        void OnRepairFarm_Clicked(tk2dUIItem item)
        {
            ObjButton_Clicked(item);
            isFarmClicked = true;
            if (isWoodCreated)
            {
                Next();
            }
            else
            {
                HideCurrent();
            }
            // The shared GUI blocker is turned off in both cases.
            GameGUIManager.I.UIBlockerSetActive(false);
        }

        /// <summary>
        /// Runs once per subscription: it swaps the building area's event for the production
        /// building's product event and then advances.
        /// </summary>
        private void HandleBuildingAreaWorkFinished()
        {
            cachedBuildingArea.workFinished_event -= HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = false;
            cachedProductionBuilding = FindObjectOfType<ProductionBuilding>();
            // The worker handler is removed with its flag, so a later resource click attaches it once.
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = false;
            cachedProductionBuilding.productCreated_event += ShowNextWhenFarmCollectedAndWoodProduced;
            productCreatedEventAssociated = true;
            Next();
        }

        private void WaitForEndProduction()
        {
            StartCoroutine(WaitForProduct());
        }

        /// <summary>
        /// With no production building it advances at once; otherwise it checks the product every
        /// frame and advances once it is non-null, clearing the wait flag either way.
        /// </summary>
        private IEnumerator WaitForProduct()
        {
            var production = FindObjectOfType<ProductionBuilding>();
            if (production == null)
            {
                m_IsNeedToWaitForProduct = false;
                Next();
                yield break;
            }
            while (production.product == null)
            {
                yield return null;
            }
            m_IsNeedToWaitForProduct = false;
            Next();
        }

        /// <summary>
        /// Exactly the second click hides the stage and starts the worker wait; later clicks only
        /// count.
        /// </summary>
        private void HandleRes2Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcesPicked2++;
            if (resourcesPicked2 == 2)
            {
                HideCurrent();
                StartCoroutine(WaitAllWorkersArrive());
            }
        }
        /// <summary>
        /// Waits one second, then keeps looping every frame while some worker is away.
        /// FirstOrDefault returns the first worker not at home, or null when all are home, which
        /// ends the loop.
        /// </summary>
        private IEnumerator WaitAllWorkersArrive()
        {
            yield return new WaitForSeconds(1f);
            while (cachedHouse.workers.FirstOrDefault(x => !x.isAtHome))
            {
                yield return null;
            }
            Next();
        }

        private void ShowNextWhenFarmCollectedAndWoodProduced()
        {
            StartCoroutine(ShowNextWhenFarmCollectedAndWoodProducedCoroutine());
        }

        /// <summary>
        /// Waits one frame before acting, then detaches so the wood is recorded once, and advances
        /// only if the farm was already clicked.
        /// </summary>
        private IEnumerator ShowNextWhenFarmCollectedAndWoodProducedCoroutine()
        {
            yield return null;
            cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            productCreatedEventAssociated = false;
            isWoodCreated = true;
            if (isFarmClicked)
            {
                Next();
            }
        }

        /// <summary>
        /// Drops the worker-return and house handlers together with their flags, then advances.
        /// </summary>
        private void HandleHouseWasUpgradedEvent()
        {
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = false;
            cachedHouse.workFinished_event -= HandleHouseWasUpgradedEvent;
            houseWasUpgradedEventAssociated = false;
            Next();
        }

        /// <summary>
        /// Picks a child of the grandparent by index.
        /// </summary>
        Transform getObjectInObjectManager(int number)
        {
            return this.transform.parent.parent.transform.GetChild(number);
        }

        /// <summary>
        /// Returns the first active child's index, or -1 when no child is active.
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
        /// Inclusive thresholds: 5 food and 2 stone pass, while 4 food fails whatever the stone.
        /// </summary>
        bool haveResource(ResourcesAmount obj)
        {
            if (obj.food >= 5 && obj.stone >= 2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// -1 hides seven blockers across the first three groups; 1 shows the first blocker of
        /// group two, 4 swaps it for the second, and 8 hides both; other values change nothing.
        /// </summary>
        void UIBlock(int numbStage)
        {
            if (numbStage == -1)
            {
                UIBlockers.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(0).GetChild(1).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(0).GetChild(2).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(1).GetChild(0).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(1).GetChild(1).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(2).GetChild(0).transform.gameObject.SetActive(false);
                UIBlockers.GetChild(2).GetChild(1).transform.gameObject.SetActive(false);
            }
            else
                switch (numbStage)
                {
                    case 1:
                        UIBlockers.GetChild(1).GetChild(0).transform.gameObject.SetActive(true);
                        break;
                    case 4:
                        UIBlockers.GetChild(1).GetChild(0).transform.gameObject.SetActive(false);
                        UIBlockers.GetChild(1).GetChild(1).transform.gameObject.SetActive(true);
                        break;
                    case 8:
                        UIBlockers.GetChild(1).GetChild(0).transform.gameObject.SetActive(false);
                        UIBlockers.GetChild(1).GetChild(1).transform.gameObject.SetActive(false);
                        break;
                }
        }
        
    }
}
