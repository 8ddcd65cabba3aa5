using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using elrorel;
using elrorel.UI;

namespace TimeManagerEngine
{
	// Token: 0x0200015E RID: 350
	public class WaterColumn : BaseMapObject
	{
		// Token: 0x17000167 RID: 359
		// (get) Token: 0x06000EE9 RID: 3817 RVA: 0x0000F8FE File Offset: 0x0000DAFE
		public WorkPoint waterPoint
		{
			get
			{
				return this.workPoints[0];
			}
		}

		// Token: 0x06000EEA RID: 3818 RVA: 0x0000F90C File Offset: 0x0000DB0C
		public override void Init(ObjectType objType)
		{
			// The destroyed flag is set before base.Init, so the flag is already right while
			// base.Init runs.
			this.isDestroyed = (this.additionalInfo_1 == 1);
			base.Init(objType);
			// The sprite name comes from the variant number with an optional "_destroyed" suffix,
			// for example "water_column_2_destroyed".
			this.spriteObject.SetSprite(this.objectsAtlas, "water_column_" + this.additionalInfo_2 + (this.isDestroyed ? "_destroyed" : ""));
			if (this.additionalInfo_2 == 2)
			{
				this.bucket.transform.localPosition = new Vector3(30.6f, -69f, -9f);
			}
		}

		// Token: 0x06000EEB RID: 3819 RVA: 0x0000F9A2 File Offset: 0x0000DBA2
		public void Restore()
		{
			this.isDestroyed = false;
			// Removing the suffix from the current sprite name brings back the matching intact
			// variant.
			this.spriteObject.SetSprite(this.objectsAtlas, this.spriteObject.CurrentSprite.name.Replace("_destroyed", ""));
		}

		// Token: 0x06000EEC RID: 3820 RVA: 0x0000F9E0 File Offset: 0x0000DBE0
		public WorkPoint GetFreeQueuePoint()
		{
			if (this.waterPoint.IsFree)
			{
				return this.waterPoint;
			}
			// Index 0 is the water point, index 1 is skipped, and the queue slots start at index
			// 2; this returns null when every slot is taken.
			return this.workPoints.Skip(2).FirstOrDefault((WorkPoint a) => a.IsFree);
		}

		// Token: 0x040010AB RID: 4267
		public List<Fireman> queue = new List<Fireman>();

		// Token: 0x040010AC RID: 4268
		public bool isDestroyed;

		// Token: 0x040010AD RID: 4269
		public GameObject bucket;
	}
}
