/*
 * A plot for a building: Init maps the additionalInfo_1 code to the building type to construct and
 * its icon sprite.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class BuildingArea : BaseMapObject
    {
        #region Fields
        public tk2dBaseSprite icon;
        public ObjectType objToBuild;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // Codes 0 to 6 and 13 are handled; any other value leaves objToBuild at its serialized
            // value and the icon unchanged. Example: 3 selects Obj_Mine01 with symbol_cristall_1,
            // and 13 selects Obj_WorkshopHouse01.
            if (additionalInfo_1 == 0)
            {
                objToBuild = ObjectType.Obj_Quarry01;
                icon.SetSprite("symbol_stone_1");
            }
            else if (additionalInfo_1 == 1)
            {
                objToBuild = ObjectType.Obj_Mill01;
                icon.SetSprite("symbol_eat_1");
            }
            else if (additionalInfo_1 == 2)
            {
                objToBuild = ObjectType.Obj_House01;
                icon.SetSprite("symbol_builder_1");
            }
            else if (additionalInfo_1 == 3)
            {
                objToBuild = ObjectType.Obj_Mine01;
                icon.SetSprite("symbol_cristall_1");
            }
            else if (additionalInfo_1 == 4)
            {
                objToBuild = ObjectType.Obj_WizardHouse01;
                icon.SetSprite("symbol_mage_1");
            }
            else if (additionalInfo_1 == 5)
            {
                objToBuild = ObjectType.Obj_FiremanHouse01;
                icon.SetSprite("symbol_firefighter_1");
            }
            else if (additionalInfo_1 == 6)
            {
                objToBuild = ObjectType.Obj_Sawmill01;
                icon.SetSprite("symbol_wood_1");
            }
            else if (additionalInfo_1 == 13)
            {
                objToBuild = ObjectType.Obj_WorkshopHouse01;
                icon.SetSprite("symbol_workshop_1");
            }
        }

    }
}
