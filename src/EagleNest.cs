/*
 * Eagle nest building shown in a destroyed variant chosen by additionalInfo_2 until Restore
 * switches it to the intact sprite and sets isRestore, which Eagle.GetNest requires before it
 * claims a nest.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class EagleNest : BaseBuilding
	{
		public bool engaged;
		[HideInInspector] public bool isRestore;

		public GameObject bees;

		public Renderer renderer_pathBlocker;

		public override void Init (ObjectType objType)
		{
			base.Init (objType);
			spriteObject.SetSprite(objectsAtlas, "eagle_nest_" + additionalInfo_2 + "_destroy");
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "eagle_nest");
			isRestore = true;
		}
	}
}
