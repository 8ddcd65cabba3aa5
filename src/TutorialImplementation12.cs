/*
 * While enabled, subscribes to gremlin creation and calls Next on every gremlin destruction.
 * Update launches the base tutorial the first frame any boost is ready. The Launch override hides
 * the arrow, tip and blocker, unpauses the timer and subscribes to boost use without calling
 * base.Launch. The first created gremlin shows the blocker, arrow and tip, parents the arrow to it
 * and advances. Clicking the tip moves the arrow onto the tip and advances.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation12 : TutorialImplementation
    {
        /// <summary>
        /// Set once the creation handler has removed itself, so OnDisable does not try to remove it
        /// again.
        /// </summary>
        private bool gremlinWasCreatedHandlerCalled;

        [SerializeField]
        private Transform arrow;
        [SerializeField]
        private Transform tip;
        /// <summary>
        /// Only Update raises it, from 0 to 1, after which Update stops checking boosts.
        /// </summary>
        private int currentStepNum;

        void OnEnable()
        {
            gremlinWasCreatedHandlerCalled = false;
            EnemyManager.I.gremlinWasCreated_event += GremlinWasCreated_handler;
            EnemyManager.I.gremlinWasDestroyed_event += Next;
        }
        void OnDisable()
        {
            if (!gremlinWasCreatedHandlerCalled && EnemyManager.Inited)
                EnemyManager.I.gremlinWasCreated_event -= GremlinWasCreated_handler;

            if (EnemyManager.Inited)
                EnemyManager.I.gremlinWasDestroyed_event -= Next;
        }

        public override void Launch()
        {
            arrow.gameObject.SetActive(false);
            GameGUIManager.I.UIBlockerSetActive(false);
            tip.gameObject.SetActive(false);

            TimerPanel timer = FindObjectOfType<TimerPanel>();
            if (timer)
                timer.PauseTimer = false;

            BoostsManager.I.event_boostUsed += Handleevent_boostUsed;
        }

        private void GremlinWasCreated_handler(Gremlin gremlin)
        {
            gremlinWasCreatedHandlerCalled = true;
            GameGUIManager.I.UIBlockerSetActive(true);
            EnemyManager.I.gremlinWasCreated_event -= GremlinWasCreated_handler;
            arrow.gameObject.SetActive(true);
            tip.gameObject.SetActive(true);

            // As a child of the gremlin, the arrow follows it at 200 units up in the gremlin's
            // local space; OnTip_clicked moves it back under the tip.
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
            GameGUIManager.I.UIBlockerSetActive(false);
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
                foreach (BoostsManager.Boost boost in BoostsManager.I.boosts.Values)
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

        /// <summary>
        /// Any boost type advances here, and the handler removes itself so only the first use
        /// counts.
        /// </summary>
        private void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
            Next();
            GameGUIManager.I.UIBlockerSetActive(false);
            BoostsManager.I.event_boostUsed -= Handleevent_boostUsed;
        }
    }
}
