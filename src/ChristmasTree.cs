/*
 * Christmas tree map object whose SetState steps through a hidden bed, a sprout, an unlit tree and
 * a lit tree. Reaching enable shows the shine sprite and starts ShineUp; ShineUp and ShineDown
 * then keep starting each other by name, pulsing the shine alpha between 0 and 1.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class ChristmasTree : BaseMapObject
	{
		public enum State
		{
			bed,
			sprout,
			tree,
			enable
		}

		public State state;
		public int treeNum;

		public GameObject bed;

		public tk2dSprite shineSprite;
		
		public override void Init (ObjectType objType)
		{
			base.Init (objType);

			SetState(State.bed);
		}

		/// <summary>
		/// tree and enable leave spriteObject.alpha untouched, so they keep whatever alpha bed or
		/// sprout last set.
		/// </summary>
		public void SetState( State newState )
		{
			state = newState;
			if( state == State.bed )
			{
				spriteObject.SetSprite(objectsAtlas, "garden_bed_1");
				spriteObject.alpha = 0;
			}
			else if( state == State.sprout )
			{
				spriteObject.SetSprite(objectsAtlas, "garden_sprout");
				spriteObject.alpha = 1;
			}
			else if( state == State.tree )
			{
				spriteObject.SetSprite(objectsAtlas, "fir_tree_01");
				AudioManager.I.PlaySound(AudioClipId.sound_jack_lantern_build);
			}
			else if (state == State.enable)
			{
				spriteObject.SetSprite(objectsAtlas, "fir_tree_02");
				shineSprite.gameObject.SetActive(true);
				// The alpha is reset to 0 so the pulse always begins from dark.
				shineSprite.alpha = 0;
				StartCoroutine("ShineUp");
				AudioManager.I.PlaySound(AudioClipId.sound_christmas_tree);
			}
			spriteObject.ForceCreateCollider();
		}
		
		/// <summary>
		/// At 0.5 alpha per second, each half of the pulse lasts about two seconds; the string form
		/// of StopCoroutine matches these name-started coroutines.
		/// </summary>
		private IEnumerator ShineUp()
		{
			while (true)
			{
				if (shineSprite.alpha < 1)
				{
					shineSprite.alpha += .5f * Time.deltaTime;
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
					shineSprite.alpha -= .5f * Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				else
				{
					StopCoroutine("ShineDown");
					StartCoroutine("ShineUp");
				}
				
			}
		}
		
	}
}
