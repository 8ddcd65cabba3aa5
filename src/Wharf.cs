/*
 * A dock building that starts with a broken sprite and switches to the intact one on Restore,
 * setting isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Wharf : BaseBuilding
	{
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			this.spriteObject.SetSprite(this.objectsAtlas, "port_broken");
			// The collider is rebuilt after each sprite change so that it fits the new sprite.
			this.spriteObject.ForceCreateCollider();
		}

		public void Restore()
		{
			this.spriteObject.SetSprite(this.objectsAtlas, "port");
			this.spriteObject.ForceCreateCollider();
			this.isRestore = true;
		}

		[HideInInspector]
		public bool isRestore;
	}
}
