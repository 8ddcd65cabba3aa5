/*
 * Places a troll map obstacle on its path point and runs an idle loop on a tk2d sprite animator,
 * facing left or right by additionalInfo_2. After each clip completes, PlayNextClip picks a stand
 * or yawn clip and plays it after a random delay. DeInit unhooks that handler and hides the sprite
 * behind a short effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elrorel;

namespace TimeManagerEngine
{
	public class Troll : BaseMapObject
	{
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			// The sprite sits on the workers' layer but 50 lower on z than moving characters.
			base.transform.position = this.objectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer + this.spriteOffset;
			switch (this.additionalInfo_2)
			{
			case 0:
				this.oldanimationname = "Troll_stand_left";
				this.animator.Play("Troll_stand_left");
				break;
			case 1:
				this.oldanimationname = "Troll_stand_right";
				this.animator.Play("Troll_stand_right");
				break;
			}
			this.ChangeAnimationCondition();
			this.animator.AnimationCompleted += this.PlayNextClip;
		}

		public override bool DeInit(bool destroy, float destroyDelay)
		{
			this.animator.AnimationCompleted -= this.PlayNextClip;
			base.StartCoroutine(this.DeathEffect(0.1f));
			return base.DeInit(destroy, destroyDelay);
		}

		/// <summary>
		/// After the delay, spawns a building-end effect at the troll's position and hides the
		/// renderer.
		/// </summary>
		private IEnumerator DeathEffect(float delay)
		{
			yield return new WaitForSeconds(delay);
			EffectManager.I.CreateEffect(EffectType.kEffect_BuildingEnd, base.transform.position, null, true);
			this.render.enabled = false;
			yield break;
		}

		private IEnumerator PlayAnimDelay(float delay, string clipName)
		{
			yield return new WaitForSeconds(delay);
			this.animator.Play(clipName);
			yield break;
		}

		/// <summary>
		/// StopAllCoroutines also cancels pending delayed clips and any DeathEffect already
		/// running.
		/// </summary>
		public void PlayDeathAnim()
		{
			base.GetComponent<Collider>().enabled = false;
			this.uiItem.enabled = false;
			base.StopAllCoroutines();
		}

		private void ChangeAnimationCondition()
		{
			// The troll yawns on every fourth completed clip. yawn_time counts 0, 1, 2, 3 in steps
			// of yawn_plus, and the yawn plays when it equals 3.
			this.yawn_condition = 3.0;
			this.yawn_plus = 1.0;
			// Lohnes and Leon get a wider delay range (up to 5.22) than other trolls (0.035 to
			// 0.38). PlayNextClip then waits a random time between 0 and this value.
			if (this.ObjectType == ObjectType.Obst_Lohnes || this.ObjectType == ObjectType.Obst_Leon)
			{
				this.yawn_delay = UnityEngine.Random.Range(0f, 5.22f);
				return;
			}
			this.yawn_delay = UnityEngine.Random.Range(0.035f, 0.38f);
		}

		private void PlayNextClip(tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip)
		{
			Debug.Log(" T " + this.yawn_time + " P " + this.yawn_plus);
			if (this.additionalInfo_2 == 0)
			{
				string clipName = (this.yawn_time == this.yawn_condition) ? "Troll_yawn_left" : "Troll_stand_left";
				base.StartCoroutine(this.PlayAnimDelay(UnityEngine.Random.Range(0f, this.yawn_delay), clipName));
				Debug.Log(clipName ?? "");
			}
			else if (this.additionalInfo_2 == 1)
			{
				string clipName = (this.yawn_time == this.yawn_condition) ? "Troll_yawn_right" : "Troll_stand_right";
				base.StartCoroutine(this.PlayAnimDelay(UnityEngine.Random.Range(0f, this.yawn_delay), clipName));
				Debug.Log(clipName ?? "");
			}
			// The counter resets to 0 right after the yawn is chosen. The exact double comparison
			// holds because the values are whole numbers.
			this.yawn_time = ((this.yawn_time != this.yawn_condition) ? (this.yawn_time + this.yawn_plus) : 0.0);
		}

		public tk2dSpriteAnimator animator;

		private readonly Vector3 spriteOffset = new Vector3(0f, 0f, -50f);

		private string oldanimationname = "Troll_stand_left";

		private double yawn_time;

		[SerializeField]
		private MeshRenderer render;

		private double yawn_condition;

		private double yawn_plus;

		private float yawn_delay;
	}
}
