/*
 * Advances a tutorial from game events instead of step buttons. Awake subscribes to the
 * object-created and resources-changed events, and OnDestroy removes both. Restoring beehives, the
 * eagle nest, the humorist house or the workshop house advances the tutorial. The sawmill only
 * sets a flag, and once both the humorist house and the sawmill are in, one more step follows.
 * After the workshop house is restored and food passes 5, the Sleepyhead's collider is disabled
 * until its tutorial button turns it back on.
 */
using UnityEngine;


namespace TimeManagerEngine
{
    public class TutorialImplementation06 : TutorialImplementation
    {
        protected override void Awake()
        {
            base.Awake();
            GameLogicManager.I.event_afterObjectCreated += HandleRestoreObject;
            // Removed in OnDestroy like the restore handler, as the player outlives the scene.
            Player.I.event_resourcesAmountChanged += OnResourcesAmountChangedHandler;
        }

        private bool firstStep = true;
        private SphereCollider sleepyheadCollider;

        public void OnTutorialButton_ClickedFromBeehive(tk2dUIItem btn)
        {
            HideCurrent();
            ObjButton_Clicked(btn);
            GameGUIManager.I.UIBlockerSetActive(false);
        }

        bool isHumoristHouseRestored;
        public void OnTutorialButton_ClickedFromHumoristHouse(tk2dUIItem btn)
        {
            HideCurrent();
            ObjButton_Clicked(btn);
            GameGUIManager.I.UIBlockerSetActive(false);
        }
        /// <summary>
        /// Hides the step and the blocker without forwarding the click to the object.
        /// </summary>
        public void OnTutorialButton_ClickedFromHumoristHouse2(tk2dUIItem btn)
        {
            HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }
        bool isSawmillRestored;
        public void OnTutorialButton_ClickedFromSawmill(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            Next();
        }

        bool isWizardHouseRestored;
        /// <summary>
        /// sleepyheadCollider is assigned only in OnResourcesAmountChangedHandler, so this must run
        /// after that step has been shown.
        /// </summary>
        public void OnTutorialButton_ClickedSleepyhead(tk2dUIItem btn)
        {
            sleepyheadCollider.enabled = true;
            Next();
        }

        bool isShowHumoristTutorial;
        bool isShowSleepyheadTutorial;
        /// <summary>
        /// Each matching type calls Next once per event. For example, restoring the humorist house
        /// advances once; restoring the sawmill later advances once more through the combined check
        /// below.
        /// </summary>
        void HandleRestoreObject(BaseObject obj)
        {
            if (obj.ObjectType == ObjectType.Obj_Behives)
            {
                Next();
            }
            if (obj.ObjectType == ObjectType.Obj_EagleNest)
            {
                Next();
            }
            if (obj.ObjectType == ObjectType.Obj_HumoristHouse01)
            {
                Next();
                isHumoristHouseRestored = true;
            }
            if (obj.ObjectType == ObjectType.Obj_WorkshopHouse01)
            {
                Next();
                isWizardHouseRestored = true;
            }
            if (obj.ObjectType == ObjectType.Obj_Sawmill01)
            {
                isSawmillRestored = true;
            }
            // Runs once, after both the humorist house and the sawmill have been restored.
            if (isHumoristHouseRestored && isSawmillRestored && !isShowHumoristTutorial)
            {
                isShowHumoristTutorial = true;
                Next();
            }
        }
        void OnResourcesAmountChangedHandler( ResourcesAmount resources)
        {
            // The check is strict: food of exactly 5 does nothing and 6 triggers. The flag makes
            // this run at most once.
            if (isWizardHouseRestored && resources.food > 5 && !isShowSleepyheadTutorial)
            {
                isShowSleepyheadTutorial = true;
                sleepyheadCollider = FindObjectOfType<Sleepyhead>().GetComponent<SphereCollider>();
                sleepyheadCollider.enabled = false;
                Next();
            }
        }

        void OnDestroy()
        {
            // Only GameLogicManager is checked for Inited before unsubscribing; Player.I is used
            // directly.
            if (GameLogicManager.Inited)
                GameLogicManager.I.event_afterObjectCreated -= HandleRestoreObject;
            Player.I.event_resourcesAmountChanged -= OnResourcesAmountChangedHandler;
        }
    }
}
