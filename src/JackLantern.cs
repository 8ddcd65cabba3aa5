/*
 * A map object that steps through the states bed, sprout, tree and enable, each set by SetState.
 * SetState swaps the sprite, or in the enable state shows a glow, and then rebuilds the collider.
 * The glow pulses by two coroutines, ShineUp and ShineDown, that stop themselves and start each
 * other by string name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using System.Collections;

namespace TimeManagerEngine
{
	#region Файл «JackLantern»
	[Serializable]
	public class JackLantern : BaseMapObject
	{
		#region Поля
		#region Поля «UnityEngine»
		#endregion
       
		#region Поля «.NET»
		#endregion
		public State state;
		public int treeNum;
		public GameObject bed;
		public tk2dSprite shineSprite;
		#endregion
		#region Перечисляемые типы
		public enum State
		{
			bed,
			sprout,
			tree,
			enable
		}
		#endregion
		#region Методы
		#region Методы «UnityEngine»
		#endregion
		#region Методы «.NET»
		public override void Init(TimeManagerEngine.ObjectType objType)
		{
			base.Init(objType);
			// Starts as an invisible bed, with alpha 0.
			SetState(State.bed);
		}
		
		public void SetState(State newState)
		{
			state = newState;
			
			if (state == State.bed)
			{
				spriteObject.SetSprite(objectsAtlas, "garden_bed_1");
				// The bed is hidden, and the sprout sets alpha back to 1. The tree keeps whatever
				// alpha the previous state left.
				spriteObject.alpha = 0;
			}
			else if (state == State.sprout)
			{
				spriteObject.SetSprite(objectsAtlas, "garden_sprout");
				spriteObject.alpha = 1;
			}
			else if (state == State.tree)
			{
				spriteObject.SetSprite(objectsAtlas, "icon_pumpkin");
				AudioManager.I.PlaySound(AudioClipId.sound_jack_lantern_build);		
			}
			else if (state == State.enable)
			{
				// The main sprite is kept and only the glow sprite is shown, fading in from 0.
				shineSprite.gameObject.SetActive(true);
				shineSprite.alpha = 0;
				// Started by name so that StopCoroutine with the same string can stop it.
				StartCoroutine("ShineUp");
				AudioManager.I.PlaySound(AudioClipId.sound_jack_lantern_enable);
			}

			// Rebuilt after every state so the clickable area fits the new sprite.
			spriteObject.ForceCreateCollider();
		}
		
		private IEnumerator ShineUp()
		{
			while (true)
			{
				if (shineSprite.alpha < 1)
				{
					// Changes by 0.5 per second, so one full fade takes about 2 seconds.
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
