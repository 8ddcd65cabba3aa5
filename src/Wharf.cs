using UnityEngine;

namespace TimeManagerEngine
{
	public class Wharf : BaseBuilding
	{
		// Token: 0x060010D4 RID: 4308 RVA: 0x00013BFE File Offset: 0x00011DFE
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			// The wharf always starts broken; isRestore is left as it is here.
			this.spriteObject.SetSprite(this.objectsAtlas, "port_broken");
			this.spriteObject.ForceCreateCollider();
		}

		// Token: 0x060010D5 RID: 4309 RVA: 0x00013C29 File Offset: 0x00011E29
		public void Restore()
		{
			// As with the broken sprite, the collider is rebuilt to fit the repaired sprite.
			this.spriteObject.SetSprite(this.objectsAtlas, "port");
			this.spriteObject.ForceCreateCollider();
			this.isRestore = true;
		}

		// Token: 0x04001146 RID: 4422
		[HideInInspector]
		public bool isRestore;
	}
}
