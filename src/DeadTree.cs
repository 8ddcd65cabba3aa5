/*
 * Withered tree that, when Restore is called, plays leaf particles, waits 0.6 seconds, then swaps
 * to the garden tree sprite numbered by additionalInfo_2 and reveals its flower overlay.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	/// <summary>
	/// ExecuteInEditMode makes Update run in the editor as well, so the overlay's colours refresh
	/// while editing.
	/// </summary>
	[ExecuteInEditMode]
	public class DeadTree : BaseMapObject
	{
		public bool isRestored = false;

		public tk2dSprite sprite_flowers;
		public ParticleSystem leafParticles;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);


			isRestored = false;
			sprite_flowers.GetComponent<Renderer>().enabled = false;
		}

		public void Restore()
		{
			StartCoroutine(IE_Restoring());
		}


		protected override void Update()
		{
			base.Update();


			if (sprite_flowers != null)
			{
				// DontRequireReceiver means no error is logged if nothing on the overlay handles
				// UpdateColors.
				sprite_flowers.SendMessage("UpdateColors", SendMessageOptions.DontRequireReceiver);
			}
		}


		private IEnumerator IE_Restoring()
		{
			leafParticles.Play();

			// isRestored stays false until this delay ends.
			yield return new WaitForSeconds(0.6f);

			isRestored = true;
			spriteObject.SetSprite(objectsAtlas, "garden_tress_" + additionalInfo_2.ToString());
			sprite_flowers.GetComponent<Renderer>().enabled = true;
		}
	}
}
