using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elrorel;

namespace TimeManagerEngine
{
	// Token: 0x020001A1 RID: 417
	public class TunnelCrash : BaseBuilding
	{
		// Token: 0x17000188 RID: 392
		// (get) Token: 0x06001094 RID: 4244 RVA: 0x00012B09 File Offset: 0x00010D09
		public bool isActivated
		{
			get
			{
				// Only the third stage counts as activated, and only then does the tunnel move
				// objects that come through it.
				return this.currentState == TunnelCrash.State.stage3;
			}
		}

		// Token: 0x17000189 RID: 393
		// (get) Token: 0x06001095 RID: 4245 RVA: 0x000038F6 File Offset: 0x00001AF6
		public TunnelCrash.State CurrentState
		{
			get
			{
				return this.currentState;
			}
		}

		// Token: 0x06001096 RID: 4246 RVA: 0x00012B14 File Offset: 0x00010D14
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			// additionalInfo_1 == 0 starts the tunnel at stage 1; any other value starts it
			// already at stage 3.
			if (this.additionalInfo_1 == 0)
			{
				this.SetState(TunnelCrash.State.stage1, true);
				return;
			}
			this.SetState(TunnelCrash.State.stage3, true);
		}

		// Token: 0x06001097 RID: 4247 RVA: 0x00012B34 File Offset: 0x00010D34
		public void SetState(TunnelCrash.State state, bool isRetranslateState)
		{
			// The state is stored before the switch, so a value outside the three stages still
			// gets stored and still rebuilds the collider.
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
				// Only stage 3 plays the explosion sound and starts the burst of effects.
				wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_tunnel_explosion, 0f);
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
			// The collider is rebuilt after each sprite swap so that clicks match the shape of the
			// new sprite.
			this.spriteObject.ForceCreateCollider();
		}

		// Token: 0x06001098 RID: 4248 RVA: 0x00012C2C File Offset: 0x00010E2C
		private void FindOtherPortal()
		{
			// The static list pairs tunnels in the order they call this method: the first one to
			// call waits in the list, and the next one takes it as its partner.
			if (TunnelCrash.portalsHaventOtherPortal != null && (this.otherPortal = TunnelCrash.portalsHaventOtherPortal[0]) != null)
			{
				this.otherPortal.otherPortal = this;
				TunnelCrash.portalsHaventOtherPortal.Remove(this.otherPortal);
				if (TunnelCrash.portalsHaventOtherPortal.Count == 0)
				{
					// The list is set back to null once it is empty, so the null check means
					// nobody is waiting.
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

		// Token: 0x06001099 RID: 4249 RVA: 0x00012C98 File Offset: 0x00010E98
		public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
		{
			if (!this.isActivated)
			{
				return;
			}
			// Only x and y are taken from the work point, and the object keeps its own z layer.
			obj.transform.position = new Vector3(this.fakeWorkPoint.visualPoint.position.x, this.fakeWorkPoint.visualPoint.position.y, obj.transform.position.z);
		}

		// Token: 0x0600109A RID: 4250 RVA: 0x0000398E File Offset: 0x00001B8E
		private void CreateUnitTeleportedEffect()
		{
		}

		// Token: 0x0600109B RID: 4251 RVA: 0x00012D04 File Offset: 0x00010F04
		private void ShowEffect()
		{
			this.effectPos = base.transform.position;
			this.effectPos.z = this.effectPos.z - 20f;
			this.effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_FarmGrow, this.effectPos, null, true);
			this.effect.Stop();
			this.effect.transform.gameObject.SetActive(false);
			base.StartCoroutine(this.DelayEffect());
		}

		// Token: 0x0600109C RID: 4252 RVA: 0x00012D89 File Offset: 0x00010F89
		private IEnumerator DelayEffect()
		{
			yield return new WaitForSeconds(0.005f);
			// The Vector3 constructor with two arguments sets z to 0, so every effect here sits at
			// z -20 and not relative to the tunnel.
			this.effectPos = new Vector3(base.transform.position.x + 10f, base.transform.position.y + 10f);
			this.effectPos.z = this.effectPos.z - 20f;
			this.effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_FarmGrow, this.effectPos, null, true);
			yield return new WaitForSeconds(0.1f);
			this.effectPos = new Vector3(base.transform.position.x - 10f, base.transform.position.y - 10f);
			this.effectPos.z = this.effectPos.z - 20f;
			this.effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_FarmGrow, this.effectPos, null, true);
			yield return new WaitForSeconds(2f);
			// Only the last effect created gets stopped; the first one is left to end by itself.
			this.effect.Stop();
			if (this.effect != null)
			{
				this.effect.gameObject.SetActive(false);
			}
			yield break;
		}

		// Token: 0x0600109D RID: 4253 RVA: 0x0000398E File Offset: 0x00001B8E
		private void HandleOnFinishEffect()
		{
		}

		// Token: 0x0400111F RID: 4383
		private TunnelCrash.State currentState;

		// Token: 0x04001120 RID: 4384
		private TunnelCrash otherPortal;

		// Token: 0x04001121 RID: 4385
		private static List<TunnelCrash> portalsHaventOtherPortal;

		// Token: 0x020001A2 RID: 418
		public enum State
		{
			// Token: 0x04001123 RID: 4387
			stage1,
			// Token: 0x04001124 RID: 4388
			stage2,
			// Token: 0x04001125 RID: 4389
			stage3
		}
	}
}
