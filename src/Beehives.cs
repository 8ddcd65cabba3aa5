/*
 * A nest object: Init shows a destroyed sprite variant chosen by additionalInfo_2, and Restore
 * swaps in the intact sprite and sets isRestore.
 */
using UnityEngine;
using DG.Tweening;

namespace TimeManagerEngine 
{
	public class Beehives : BaseBuilding
	{
		public GameObject bees;
		public bool engaged = false;
		[HideInInspector]
		public bool isRestore = false;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "eagle_nest_" + additionalInfo_2.ToString() + "_destroy");
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "eagle_nest");
			isRestore = true;
		}
	}
}
