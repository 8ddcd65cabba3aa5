/*
 * Draws one boost button each frame from BoostsManager's state for boostType. It is greyed out for
 * good when the boost is unavailable, shows a progress bar while the boost works, and shows a
 * filling icon with a moving line while it cools down. Clicking asks BoostsManager to use the
 * boost.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class UIBoostItem : MonoBehaviour {
		
		public BoostsManager.BoostType boostType;
		
		public tk2dFilledSprite sprite_foreground;
		public tk2dBaseSprite sprite_background;
		public tk2dBaseSprite sprite_active;
		
		public tk2dUIProgressBar workTimeProgressBar;
		
		public tk2dBaseSprite sprite_coolDownLine;
		
		public float fill_minVal = 0.092f;
		public float fill_maxVal = 0.94f;
		
		public Vector3 coolDownLine_minPos = new Vector3(0, -69.6f, -0.7f);
		public Vector3 coolDownLine_maxPos = new Vector3(0, 19, -0.7f);

		private Vector3 effectSpawnLocalPos = new Vector3(0, 30, -5);

		public BoostsManager.Boost boost {
			get {
				// Returns null until BoostsManager has its boost table, and Update then does
				// nothing.
				if (BoostsManager.I.boosts == null) return null;
				return BoostsManager.I.boosts[boostType];
			}
		}
		
		void Update () {
			
			if (boost == null) return;
			
			if (boost.isAvailable == false) 
			{
				workTimeProgressBar.gameObject.SetActive(false);
				sprite_active.gameObject.SetActive(false);
				sprite_coolDownLine.gameObject.SetActive(false);
				
				sprite_background.gameObject.SetActive(true);
				sprite_background.color = new Color(0.5f, 0.5f, 0.5f);
				
				sprite_foreground.gameObject.SetActive(false);
				
				// Disabling the component stops Update, so an unavailable boost stays greyed until
				// re-enabled.
				this.enabled = false;
				return;
			}
			
			// The cooldown line is visible only during cooldown, so finding it still active while
			// the boost is ready marks the end of cooldown. The line is hidden just below, so the
			// effect and sound fire once.
			if (sprite_coolDownLine.gameObject.activeSelf && boost.isReadyToUse) OnBoostCooldownComplete();
			
			sprite_active.gameObject.SetActive(boost.isWorking);
			workTimeProgressBar.gameObject.SetActive(boost.isWorking);
			sprite_background.gameObject.SetActive(!boost.isWorking);
			sprite_foreground.gameObject.SetActive(!boost.isWorking);
			sprite_coolDownLine.gameObject.SetActive(!boost.isReadyToUse && !boost.isWorking);
			
			
			if (boost.isReadyToUse == false && boost.isWorking == false) 
			{
				float val = 1 - (boost.RemainingCooldownTime / BoostsManager.BoostCooldownTime[boostType]);
				
				// The elapsed cooldown fraction maps into the fill range: cooldown 30 with 12 left
				// gives 0.6, a fill of 0.6008, and the line at y -16.44.
				sprite_foreground.fillValue = val * (fill_maxVal - fill_minVal) + fill_minVal;
				if (Mathf.Approximately(val, 1)) sprite_foreground.fillValue = 1;
				
				sprite_foreground.Build();
				
				sprite_coolDownLine.transform.localPosition = val * (coolDownLine_maxPos - coolDownLine_minPos) + coolDownLine_minPos;
			}
			
			if (boost.isWorking) 
			{
				// The work bar shows the fraction of work time still left.
				float val = boost.remainingWorkTime / BoostsManager.BoostWorkTime[boostType];
				workTimeProgressBar.Value = val;
			}
			
		}

		void OnBoostCooldownComplete()
		{
			EffectManager.I.CreateEffect(EffectType.kEffect_BoostAvailable, 
			                                 transform.position + effectSpawnLocalPos);

			AudioManager.I.PlaySound(AudioClipId.sound_bonus_ready);
		}
		
		void OnClick()
		{
			BoostsManager.I.UseBoost(boostType);
		}
		
	}
}
