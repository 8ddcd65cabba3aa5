using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation12 : TutorialImplementation
    {
        private bool gremlinWasCreatedHandlerCalled;

        [SerializeField]
        private Transform arrow;
        [SerializeField]
        private Transform tip;
        private int currentStepNum;

        void OnEnable()
        {
            gremlinWasCreatedHandlerCalled = false;
            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasCreated_event += GremlinWasCreated_handler;
            // Next is subscribed directly, so every destroyed gremlin advances a stage while this
            // is enabled.
            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasDestroied_event += Next;
        }
        void OnDisable()
        {
            // The created handler unsubscribes itself, so removal here is needed only if it never
            // ran.
            if (!gremlinWasCreatedHandlerCalled && wqLocalSingletonBehaviour<EnemyManager>.Inited)
                wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasCreated_event -= GremlinWasCreated_handler;

            if (wqLocalSingletonBehaviour<EnemyManager>.Inited)
                wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasDestroied_event -= Next;
        }

        /// <summary>
        /// Does not call base.Launch; Update calls it once the first boost becomes ready.
        /// </summary>
        public override void Launch()
        {
            arrow.gameObject.SetActive(false);
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
            tip.gameObject.SetActive(false);

            TimerPanel timer = FindObjectOfType<TimerPanel>();
            if (timer)
                timer.PauseTimer = false;

            wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed += Handleevent_boostUsed;
        }

        private void GremlinWasCreated_handler(Gremlin gremlin)
        {
            gremlinWasCreatedHandlerCalled = true;
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);
            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasCreated_event -= GremlinWasCreated_handler;
            arrow.gameObject.SetActive(true);
            tip.gameObject.SetActive(true);

            // Parenting the arrow to the gremlin makes it follow the gremlin, 200 units above.
            arrow.parent = gremlin.transform;
            arrow.localPosition = new Vector3(0f, 200f, 90f);
            Next();
        }

        private void OnTip_clicked(tk2dUIItem btn)
        {
            arrow.parent = tip.transform;
            ObjButton_Clicked(btn);
            HideGremlinTutorial();
           
        }

        public void OnActionOKButton_Clicked(tk2dUIItem btn)
        {
            HideCurrent();
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        }

        public void HideGremlinTutorial()
        {
            Next();
            arrow.gameObject.SetActive(false);
        }

        void Update()
        {
            if (currentStepNum == 0)
            {
                // The first ready boost raises the counter and launches, once however many are
                // ready in the same frame.
                foreach (BoostsManager.Boost boost in wqLocalSingletonBehaviour<BoostsManager>.I.boosts.Values)
                {
                    if (boost.isReadyToUse)
                    {
                        currentStepNum++;
                        base.Launch();
                        break;
                    }
                }
            }
        }

        private void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
            Next();
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
            wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed -= Handleevent_boostUsed;
        }
    }
}
