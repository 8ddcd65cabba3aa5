/*
 * Shows the sprite for a resource or worker type, or any named sprite, on a tk2dSprite drawn from
 * iconsAtlas. Out-of-range types hide the sprite's renderer; an in-range type or a sprite name
 * turns it back on.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Unity adds a tk2dSprite when this component is added, but iconSprite is still a separate
    /// field and must be assigned.
    /// </summary>
    [RequireComponent(typeof(tk2dSprite))]
    public class GameIconView : MonoBehaviour
    {
        public tk2dSprite iconSprite;
        public tk2dSpriteCollectionData iconsAtlas; 

        /// <summary>
        /// Types below Res_Food or at or past Res_MaxIndex hide the icon instead of picking a sprite.
        /// </summary>
        public void SetIcon(ResourceType type)
        {
            // The range test compares underlying enum values, so it depends on the declaration
            // order of ResourceType. Example: a hidden icon later given Res_Wood is re-enabled
            // below and shows "resurses_wood_1".
            if (type < ResourceType.Res_Food || type >= ResourceType.Res_MaxIndex)
            {
                iconSprite.GetComponent<Renderer>().enabled = false;
                return;
            }
            // The renderer flag is only written when it is off.
            if (!iconSprite.GetComponent<Renderer>().enabled)
            {
                iconSprite.GetComponent<Renderer>().enabled = true;
            }
            // An in-range type with no case keeps the previous sprite but is made visible.
            switch(type)
            {
                case ResourceType.Res_Food:
                    iconSprite.SetSprite(iconsAtlas, "resurses_food_1");
                    break;
                case ResourceType.Res_Wood:
                    iconSprite.SetSprite(iconsAtlas, "resurses_wood_1");
                    break;
                case ResourceType.Res_Stone:
                    iconSprite.SetSprite(iconsAtlas, "resurses_stone_1");
                    break;
                case ResourceType.Res_Gem:
                    iconSprite.SetSprite(iconsAtlas, "resurses_coal_1");
                    break;	
                case ResourceType.Res_Worker:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_builder");
                    break;	
                case ResourceType.Res_Fireman:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_agent"); 	
                    break;	
                case ResourceType.Res_Wizard:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_engener"); 
                    break;	
                case ResourceType.Res_Humorist:
                    iconSprite.SetSprite(iconsAtlas, "ico_head_humorist"); 
                    break;	
                case ResourceType.Res_Coil:
                    iconSprite.SetSprite(iconsAtlas, "resurses_coil_1");
                    break;
                case ResourceType.Res_Barrel:
                    iconSprite.SetSprite(iconsAtlas, "resurses_barrel_1");
                    break;
                case ResourceType.Res_Cart:
                    iconSprite.SetSprite(iconsAtlas, "resurses_cart_1");
                    break;
                case ResourceType.Res_Scrapmetal:
                    iconSprite.SetSprite(iconsAtlas, "resurses_scrapmetal_1");
                    break;
                case ResourceType.Res_Electro:
                    iconSprite.SetSprite(iconsAtlas, "resurses_powerhouse_1");
                    break;
                case ResourceType.Res_Metalcoil:
                    iconSprite.SetSprite(iconsAtlas, "resurses_metalcoil_1");
                    break;
            }
        }

        public void SetIcon(string name)
        {
            // Always re-enables the renderer, even after an out-of-range SetIcon hid it; name is
            // looked up in iconsAtlas.
            iconSprite.GetComponent<Renderer>().enabled = true;
            iconSprite.SetSprite(iconsAtlas, name); 
        }
    }
}
