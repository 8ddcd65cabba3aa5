/*
 * A tunnel collapse building that shows one of three damage stages, with left or right sprites
 * chosen by additionalInfo_2. Init starts it at stage1, or at stage3 when additionalInfo_1 is
 * nonzero. Reaching stage3 plays an explosion sound and a pair of effects. Only at stage3 does
 * HandleMoveableObjectEnteredOtherPortal move an arriving character onto the fake work point. A
 * static list holds instances that are still waiting for a partner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elrorel;

namespace TimeManagerEngine
{
	public class TunnelCrash : BaseBuilding
	{
		/// <summary>
		/// Only stage3 counts as activated, and this gates the move in
		/// HandleMoveableObjectEnteredOtherPortal.
		/// </summary>
		public bool isActivated
		{
			get
			{
				return this.currentState == TunnelCrash.State.stage3;
			}
		}

		public TunnelCrash.State CurrentState
		{
			get
			{
				return this.currentState;
			}
		}

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			if (this.additionalInfo_1 == 0)
			{
				this.SetState(TunnelCrash.State.stage1, true);
				return;
			}
			this.SetState(TunnelCrash.State.stage3, true);
		}

		public void SetState(TunnelCrash.State state, bool isRetranslateState)
		{
			// The collider is rebuilt after the sprite swap so that it matches the new sprite.
			this.currentState = state;
			switch (state)
			{
			case TunnelCrash.State.stage1:
				if (this.additionalInfo_2 == 0)
				{
					this.spriteObject.SetSprite(this.objectsAtlas, "tunnel_crash_left_stage_1");
				}
				else
				{
					this.spriteObject.SetSprite(this.objectsAtlas, "tunnel_crash_right_stage_1");
				}
				break;
			case TunnelCrash.State.stage2:
				if (this.additionalInfo_2 == 0)
				{
					this.spriteObject.SetSprite(this.objectsAtlas, "tunnel_crash_left_stage_2");
				}
				else
				{
					this.spriteObject.SetSprite(this.objectsAtlas, "tunnel_crash_right_stage_2");
				}
				break;
			case TunnelCrash.State.stage3:
				AudioManager.I.PlaySound(AudioClipId.sound_tunnel_explosion, 0f);
				if (this.additionalInfo_2 == 0)
				{
					this.spriteObject.SetSprite(this.objectsAtlas, "tunnel_crash_left_stage_3");
				}
				else
				{
					this.spriteObject.SetSprite(this.objectsAtlas, "tunnel_crash_right_stage_3");
				}
				base.StartCoroutine(this.DelayEffect());
				break;
			}
			this.spriteObject.ForceCreateCollider();
		}

		/// <summary>
		/// Pairs instances in creation order. With no waiting instance, this one adds itself to the
		/// list. Otherwise it links both ways with the first waiting one, removes it, and drops the
		/// list when it empties. So the first and second instances pair, then the third and fourth.
		/// </summary>
		private void FindOtherPortal()
		{
			if (TunnelCrash.portalsHaventOtherPortal != null && (this.otherPortal = TunnelCrash.portalsHaventOtherPortal[0]) != null)
			{
				this.otherPortal.otherPortal = this;
				TunnelCrash.portalsHaventOtherPortal.Remove(this.otherPortal);
				if (TunnelCrash.portalsHaventOtherPortal.Count == 0)
				{
					TunnelCrash.portalsHaventOtherPortal = null;
					return;
				}
			}
			else
			{
				if (TunnelCrash.portalsHaventOtherPortal == null)
				{
					TunnelCrash.portalsHaventOtherPortal = new List<TunnelCrash>();
				}
				TunnelCrash.portalsHaventOtherPortal.Add(this);
			}
		}

		public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
		{
			if (!this.isActivated)
			{
				return;
			}
			// Only x and y are replaced. The character keeps its own z and so stays on the
			// workers' layer.
			obj.transform.position = new Vector3(this.fakeWorkPoint.visualPoint.position.x, this.fakeWorkPoint.visualPoint.position.y, obj.transform.position.z);
		}

		private void CreateUnitTeleportedEffect()
		{
		}

		private void ShowEffect()
		{
			// Creates a grow effect 20 lower on z, stops and hides it at once, then runs the
			// delayed pair.
			this.effectPos = base.transform.position;
			this.effectPos.z -= 20f;
			this.effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, this.effectPos, null, true);
			this.effect.Stop();
			this.effect.transform.gameObject.SetActive(false);
			base.StartCoroutine(this.DelayEffect());
		}

		/// <summary>
		/// Spawns two grow effects 0.1 seconds apart. After 2 more seconds, only the second one,
		/// held in effect, is stopped and hidden.
		/// </summary>
		private IEnumerator DelayEffect()
		{
			yield return new WaitForSeconds(0.005f);
			// The two-argument constructor sets z to 0, so these effects land at z = -20 whatever
			// the building's z is.
			this.effectPos = new Vector3(base.transform.position.x + 10f, base.transform.position.y + 10f);
			this.effectPos.z -= 20f;
			this.effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, this.effectPos, null, true);
			yield return new WaitForSeconds(0.1f);
			this.effectPos = new Vector3(base.transform.position.x - 10f, base.transform.position.y - 10f);
			this.effectPos.z -= 20f;
			this.effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, this.effectPos, null, true);
			yield return new WaitForSeconds(2f);
			this.effect.Stop();
			if (this.effect != null)
			{
				this.effect.gameObject.SetActive(false);
			}
		}

		private void HandleOnFinishEffect()
		{
		}

		private TunnelCrash.State currentState;

		private TunnelCrash otherPortal;

		private static List<TunnelCrash> portalsHaventOtherPortal;

		public enum State
		{
			stage1,
			stage2,
			stage3
		}
	}
}
