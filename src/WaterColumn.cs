/*
 * A water column where firemen fetch water, drawn intact or destroyed by additionalInfo_1, with
 * the sprite variant taken from additionalInfo_2. workPoints[0] is the drawing spot, and the
 * points from index 2 on form the waiting queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using elrorel;
using elrorel.UI;

namespace TimeManagerEngine
{
	public class WaterColumn : BaseMapObject
	{
		public WorkPoint waterPoint
		{
			get
			{
				return this.workPoints[0];
			}
		}

		public override void Init(ObjectType objType)
		{
			this.isDestroyed = (this.additionalInfo_1 == 1);
			base.Init(objType);
			// For example, variant 2 when destroyed gives "water_column_2_destroyed".
			this.spriteObject.SetSprite(this.objectsAtlas, "water_column_" + this.additionalInfo_2 + (this.isDestroyed ? "_destroyed" : ""));
			if (this.additionalInfo_2 == 2)
			{
				this.bucket.transform.localPosition = new Vector3(30.6f, -69f, -9f);
			}
		}

		public void Restore()
		{
			this.isDestroyed = false;
			this.spriteObject.SetSprite(this.objectsAtlas, this.spriteObject.CurrentSprite.name.Replace("_destroyed", ""));
		}

		/// <summary>
		/// Returns the water point if it is free, otherwise the first free point from index 2 on,
		/// or null if none is free. Index 1 is never returned.
		/// </summary>
		public WorkPoint GetFreeQueuePoint()
		{
			if (this.waterPoint.IsFree)
			{
				return this.waterPoint;
			}
			return this.workPoints.Skip(2).FirstOrDefault((WorkPoint a) => a.IsFree);
		}

		public List<Fireman> queue = new List<Fireman>();

		public bool isDestroyed;

		public GameObject bucket;
	}
}
