/*
 * Fishing net building that starts with its broken sprite and, on Restore, shows the repaired one,
 * rebuilds its collider and sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class FishNet : BaseBuilding
	{
		[HideInInspector] public bool isRestore;
		public override void Init (ObjectType objType)
		{
			base.Init (objType);
			spriteObject.SetSprite(objectsAtlas, "fish_net_broken");
			spriteObject.ForceCreateCollider();
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "fish_net");
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
	}
}
