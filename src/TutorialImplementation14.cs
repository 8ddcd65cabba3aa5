/*
 * Gremlin destruction advances the tutorial while it is enabled. Update waits for the WorkSpeed
 * boost to be ready, then launches through base.Launch and subscribes to boost use. Using
 * WorkSpeed hides the step and blocker, unsubscribes and stops the Update check. The Launch
 * override only hides the blocker and unpauses the timer.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation14 : TutorialImplementation
    {
        void OnEnable()
        {
            // Removed in OnDisable, so a hidden tutorial does not advance.
            EnemyManager.I.gremlinWasDestroyed_event += Next;
            
        }

        private bool isUsedBonus;
        private bool isLaunched;

        void OnDisable()
        {
            if (EnemyManager.Inited)
                EnemyManager.I.gremlinWasDestroyed_event -= Next;
        }

 
        public override void Launch()
        {
            GameGUIManager.I.UIBlockerSetActive(false);

            TimerPanel timer = FindObjectOfType<TimerPanel>();
            // Unpauses only when a TimerPanel exists.
            if (timer)
                timer.PauseTimer = false;
        }

        public void OnActionOKButton_Clicked(tk2dUIItem btn)
        {
            HideCurrent();
            GameGUIManager.I.UIBlockerSetActive(false);
        }

        void Update()
        {
            if (!isUsedBonus)
            {
                foreach (BoostsManager.Boost boost in BoostsManager.I.boosts.Values)
                {
                    // Launches and subscribes once, on the first frame the boost is ready.
                    if (boost.type == BoostsManager.BoostType.WorkSpeed && boost.isReadyToUse && !isLaunched)
                    {
                        isLaunched = true;
                        base.Launch();
                        BoostsManager.I.event_boostUsed += Handleevent_boostUsed;
                    }
                }
            }
        }

        /// <summary>
        /// Other boost types are ignored and leave the subscription in place; WorkSpeed sets
        /// isUsedBonus, which ends the Update loop.
        /// </summary>
        private void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
            if (boostType == BoostsManager.BoostType.WorkSpeed)
            {
                isUsedBonus = true;
                HideCurrent();
                GameGUIManager.I.UIBlockerSetActive(false);
                BoostsManager.I.event_boostUsed -= Handleevent_boostUsed;
            }
        }
    }
}
