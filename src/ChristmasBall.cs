/*
 * Map object that switches between a hidden garden bed, a visible sprout and a toy sprite, with a
 * shine sprite whose alpha two coroutines can pulse by handing control back and forth by name.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class ChristmasBall : BaseMapObject
	{
		public enum State
		{
			bed,
			sprout,
			tree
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
		/// bed hides the sprite with alpha 0 and sprout restores alpha 1; tree changes the sprite
		/// and plays a sound but keeps whatever alpha the previous state set.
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
				spriteObject.SetSprite(objectsAtlas, "toy");
				AudioManager.I.PlaySound(AudioClipId.sound_christmas_toy);
			}
			spriteObject.ForceCreateCollider();
		}
		
		/// <summary>
		/// Raises alpha by 0.5 per second, so 0 to 1 takes about two seconds, then starts
		/// ShineDown; name-based StopCoroutine only stops coroutines that were started by name.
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
