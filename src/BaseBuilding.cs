/*
 * Derives a building's level cap and current level from its object type after the base
 * initialisation: halls and farms cap at 1; houses, the special houses and production buildings
 * cap at 3; every other type caps at 0.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	/*
	 * Компонент постройки, отвечающий за уровень, стоимость, модель данных
	 */
	public class BaseBuilding : BaseMapObject
	{
	    [Header("BaseBuilding Fields")]
		[HideInInspector]
		public int level;
		[HideInInspector]
		public int maxLevel;

		public override void Init(ObjectType objType)
		{
			base.Init(objType);

			maxLevel = 0;

			if (IsHall || IsFarm)
			{
				maxLevel = 1;
			}
			else if(IsHouse || IsRailwHouse || IsProductionBuilding || IsFiremanHouse || IsWizardHouse || IsHumoristHouse || IsWorkshopHouse)
			{
				maxLevel = 3;
			}

			// Level is read from a 01, 02 or 03 in the type name; farms and halls are always level
			// 1, and a type with none of these keeps its previous level.
			if( objType.ToString().Contains("01") || this.IsFarm || this.IsHall )
			{
				level = 1;
			}
			else if(objType.ToString().Contains("02"))
			{
				level = 2;
			}
			else if(objType.ToString().Contains("03"))
			{
				level = 3;
			}
		}
	}
}
