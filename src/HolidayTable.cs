/*
 * Holiday table building whose Restore picks one of two lit sprites at random and sets isRestore;
 * the int overload of Random.Range(1, 3) returns 1 or 2.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HolidayTable : BaseBuilding
	{
		[HideInInspector] public bool isRestore;
		public override void Init (ObjectType objType)
		{
			base.Init (objType);
			spriteObject.ForceCreateCollider();
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "holiday_table_"+Random.Range(1, 3)+"_on");
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
	}
}
