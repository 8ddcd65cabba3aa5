/*
 * Holiday decoration building whose Restore switches to the lit sprite, rebuilds the collider,
 * sets isRestore and activates each light object assigned in the inspector.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HolidayScene : BaseBuilding
	{
		[HideInInspector] public bool isRestore;
		[SerializeField] private GameObject[] lights;
		public override void Init (ObjectType objType)
		{
			base.Init (objType);
			spriteObject.ForceCreateCollider();
		}

		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "holiday_scene_on");
			spriteObject.ForceCreateCollider();
			isRestore = true;
			foreach (var light in lights)
			{
				light.SetActive(true);
			}
		}
	}
}
