/*
 * Drives a tutorial step around the FreezeTime boost: the manager's Launch call only lifts the UI
 * blocker and resumes the timer, while the base launch is deferred until a FreezeTime boost is
 * ready, and the step ends once that boost is used.
 */
using UnityEngine;

namespace  TimeManagerEngine
{
	public class TutorialImplementation19 : TutorialImplementation
	{
		bool isUsedBonus = false;
		bool isLaunched = false;
		
		void OnEnable()
		{
			EnemyManager.I.gremlinWasDestroyed_event += Next;	
		}
				
		void OnDisable()
		{
			// Skips unsubscribing when EnemyManager is not initialized, so its instance is not
			// touched then.
			if(EnemyManager.Inited)
				EnemyManager.I.gremlinWasDestroyed_event -= Next;
		}
		
		/// <summary>
		/// Does not call base.Launch; Update calls it later, when the boost is ready.
		/// </summary>
		public override void Launch ()
		{
			GameGUIManager.I.UIBlockerSetActive(false);
			TimerPanel panel = FindObjectOfType<TimerPanel>();
			if(panel)
			{
				panel.PauseTimer = false;
			}
		}
		
		public void OnActionOKButton_Clicked(tk2dUIItem btn)
		{
			HideCurrent();
			GameGUIManager.I.UIBlockerSetActive(false);
		}
		
		void Update()
		{
			if(isUsedBonus == false)
			{
				foreach(BoostsManager.Boost boost in BoostsManager.I.boosts.Values)
				{
					if(boost.type == BoostsManager.BoostType.FreezeTime && boost.isReadyToUse == true && isLaunched == false)
					{
						// Runs once, on the first frame the booster is ready.
						isLaunched = true;
						base.Launch();
						// Added only once because isLaunched gates this branch; the handler
						// removes it.
						BoostsManager.I.event_boostUsed += Handleevent_boostUsed;
					}
				}
			}
		}
		
		void Handleevent_boostUsed (BoostsManager.BoostType boostType)
		{
			if(boostType == BoostsManager.BoostType.FreezeTime)
			{
				isUsedBonus = true;
				HideCurrent();
				GameGUIManager.I.UIBlockerSetActive(false);
				BoostsManager.I.event_boostUsed -= Handleevent_boostUsed;
			}
		}
	}
}
