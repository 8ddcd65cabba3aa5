/*
 * A lantern building that is either intact or destroyed. Saved data sets the state, where
 * additionalInfo_1 == 1 means destroyed. An intact lantern shows its lit sprite and pulses a glow
 * sprite between alpha 0 and 1. Restore turns a destroyed lantern intact, starts the pulse and
 * plays a sound.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using Newtonsoft.Json;

namespace TimeManagerEngine
{
    #region Файл «Lantern»
    [Serializable]
    public class Lantern : BaseBuilding
	{
		#region Поля
		#region Поля «UnityEngine
		#endregion
		#region Поля «.NET»
		public bool isDestroyed = false;
		private bool isEffectPlaying = false;
		public tk2dSprite shineSprite;
		private float effTimeOff = 0.5f;
		#endregion
		#endregion
		#region Методы
		#region Методы «UnityEngine»
		#endregion
		#region Методы «.NET»
		public override void Init(TimeManagerEngine.ObjectType objType)
		{
			// The flag is set from saved data before base.Init runs.
			this.isDestroyed = (this.additionalInfo_1 == 1);
			base.Init(objType);

			if (!this.isDestroyed)
			{
				this.spriteObject.SetSprite(this.objectsAtlas, "lantern");
				shineSprite.gameObject.SetActive(true);
				shineSprite.alpha = 0;
				// Started by name so ShineUp and ShineDown can stop and start each other.
				StartCoroutine("ShineUp");
			}
			else
			{
				this.spriteObject.SetSprite(this.objectsAtlas, "lantern_destroyed");
			}	
		}

		protected override void Update()
		{
			base.Update();

		}

		private void HandleOnFinishEffect()
		{
			isEffectPlaying = false;
		}
		
		public virtual void Restore()
		{
			isDestroyed = false;
			this.spriteObject.SetSprite(this.objectsAtlas, "lantern");	
			shineSprite.gameObject.SetActive(true);
			shineSprite.alpha = 0;
			// The glow restarts from alpha 0, as it does in Init.
			StartCoroutine("ShineUp");

			AudioManager.I.PlaySound(AudioClipId.sound_lantern);
		}
		
		private IEnumerator ShineUp()
		{
			while (true)
			{
				if (shineSprite.alpha < 1)
				{
					// Changes by 0.5 per second, so each half of the pulse takes about 2 seconds.
					shineSprite.alpha += 0.5f * Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				else
				{
					StopCoroutine("ShineUp");
					StartCoroutine("ShineDown");
				}
			}
		}
		
		private IEnumerator ShineDown()
		{
			while (true)
			{
				if (shineSprite.alpha > 0)
				{
					shineSprite.alpha -= 0.5f * Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				else
				{
					StopCoroutine("ShineDown");
					StartCoroutine("ShineUp");
				}
			}
		}

		#endregion
		#endregion
	}
	#endregion
}
