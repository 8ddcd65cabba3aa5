using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation14 : TutorialImplementation
    {
        void OnEnable()
        {
            // Never removed: OnDisable is empty, so the subscription outlives this tutorial.
            wqLocalSingletonBehaviour<EnemyManager>.I.gremlinWasDestroied_event += Next;
            
        }

        private bool isUsedBonus;

        void OnDisable()
        { }

 
        public override void Launch()
        {
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);

            TimerPanel timer = FindObjectOfType<TimerPanel>();
            if (timer)
                timer.PauseTimer = false;
        }

        public void OnActionOKButton_Clicked(tk2dUIItem btn)
        {
            HideCurrent();
            wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        }

        void Update()
        {
            if (!isUsedBonus)
            {
                foreach (BoostsManager.Boost boost in wqLocalSingletonBehaviour<BoostsManager>.I.boosts.Values)
                {
                    // Keeps launching and subscribing on every frame the boost is ready until it
                    // is used, which can add the handler more than once.
                    if (boost.type == BoostsManager.BoostType.WorkSpeed && boost.isReadyToUse)
                    {
                        base.Launch();
                        wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed += Handleevent_boostUsed;
                    }
                }
            }
        }

        private void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
            // Other boost types are ignored; only WorkSpeed ends this tutorial.
            if (boostType == BoostsManager.BoostType.WorkSpeed)
            {
                isUsedBonus = true;
                HideCurrent();
                wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
                wqLocalSingletonBehaviour<BoostsManager>.I.event_boostUsed -= Handleevent_boostUsed;
            }
        }
    }
}
