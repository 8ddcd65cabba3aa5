/*
 * Numbers the tasks a level can assign, from gathering and building to removing obstacles and
 * restoring objects. Members without an initializer count up from the one written above them.
 * Several explicit values restart or jump that count, so the numbering has gaps, a negative run
 * and a MAX set well above the last task.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum TaskType
    {
        NONE = 0,
        gather_food,
        gather_wood,
        gather_stone,
        gather_gem,
        build_worker_house01,
        build_worker_house02,
        build_worker_house03,
        build_wizard_house01,
        build_wizard_house02,
        build_wizard_house03,
        build_fireman_house01,
        build_fireman_house02,
        build_fireman_house03,
        build_mill01,
        build_mill02,
        build_mill03,
        build_sawmill01,
        build_sawmill02,
        build_sawmill03,
        build_quarry01,
        build_quarry02,
        build_quarry03,
        build_mine01,
        build_mine02,
        build_mine03,
        remove_stone,
        remove_wood,
        remove_swamp,
        remove_pit,
        build_bridge,
        move_big_stone,
        take_seed,
        restore_beehive,
        enable_portal,
        restore_wharf,
        feed_fire,
        plant_tree,
        /// <summary>
        /// plant_tree01 to plant_tree07 are -1 to -7, below NONE, so they cannot clash with the
        /// positive ids, and plant_tree itself is 37.
        /// </summary>
        plant_tree01 = -1,
        plant_tree02 = -2,
        plant_tree03 = -3,
        plant_tree04 = -4,
        plant_tree05 = -5,
        plant_tree06 = -6,
        plant_tree07 = -7,
        
        /// <summary>
        /// restore_tree needs its explicit 45. Left implicit, it would follow plant_tree07 and
        /// become -6, the same value as plant_tree06.
        /// </summary>
        restore_tree = 45,
        plant_waterlily,
        build_megalith,
        restore_farm,
        burn_signal_fire,
        restore_net,
        restore_lotus,
        restore_altar,
        plant_big_tree,
        restore_well,
        set_table,
        turn_on_scene,
        build_statue,
        build_cableway,
        remove_troll,
        restore_castle,
        build_humorist_house01,
        build_humorist_house02,
        build_humorist_house03,


        /// <summary>
        /// remove_mantikora jumps to 74, which leaves 64 to 73 unnamed after build_humorist_house03
        /// (63).
        /// </summary>
        remove_mantikora=74,
        remove_mummy,
        remove_sphinks,
        remove_yeti,
        remove_cyclop,
        build_airballoon_basket,     
        build_airballoon,
        build_head_sfinks,           
        build_Holding_device,        
        build_lapa_sfinks,           
        build_observatory,           
        build_ray_gun,               
        build_sfinks,                
        build_ship,                  
        build_tower,
        open_chest_product,
        /// <summary>
        /// open_chest_product is 89. open_chest_product2 is set to 133, the value right after
        /// gather_balmoral (132), and remove_food brings the count back to 90.
        /// </summary>
        open_chest_product2 = 133,
        remove_food = 90,
        remove_gem,
        build_platform_move,
        build_subway,
        build_tunnel_crash,
        
        /// <summary>
        /// 95 is left unnamed, and the railway houses are 96 to 98.
        /// </summary>
        build_railw_house01 = 96,
        build_railw_house02,
        build_railw_house03,


        remove_bogomol,
        remove_iceman,
        remove_leon,
        remove_lohnes,
        remove_ricar,
        remove_robotblack,

        /// <summary>
        /// The remove_ collectibles run from 105 to 118 and the gather_ collectibles from 119 to
        /// 132, both in CollectionType order; for example, gather_kilt is 119 + 7 = 126.
        /// </summary>
        remove_shotgun,
        remove_binoculars,
        remove_bagpipes,
        remove_cork_helmet,
        remove_golden_plate,
        remove_glass_ball,
        remove_key,
        remove_kilt,
        remove_knights_hemlet,
        remove_maliiski_shit,
        remove_stone_with,
        remove_sword,
        remove_toothy_coral,
        remove_balmoral,
        gather_shotgun,
        gather_binoculars,
        gather_bagpipes,
        gather_cork_helmet,
        gather_golden_plate,
        gather_glass_ball,
        gather_key,
        gather_kilt,
        gather_knights_hemlet,
        gather_maliiski_shit,
        gather_stone_with,
        gather_sword,
        gather_toothy_coral,
        gather_balmoral,


        /// <summary>
        /// restore_eaglenest jumps to 137, skipping 134 to 136. Below, gather_ and remove_ pairs
        /// alternate, for example gather_coil 142 and remove_coil 143.
        /// </summary>
        restore_eaglenest = 137,
        build_workshop_house01,
        build_workshop_house02,
        build_workshop_house03,
        build_radiotower,



        gather_coil,
        remove_coil,
        gather_barrel,
        remove_barrel,
        gather_cart,
        remove_cart,
        gather_scrapmetal,
        remove_scrapmetal,
        gather_electro,
        remove_electro,
        gather_metalcoil,
        remove_metalcoil,





        build_tent,
        build_dirfinder,
        build_meteoshield,
        build_powerhouse,
        build_boer,
        build_harvester,
        build_steamram,
        build_spybaloon,
        build_steamboat,
        build_superweapon,
        /// <summary>
        /// MAX is fixed at 201, while the last task, build_superweapon, comes to 163.
        /// </summary>
        MAX = 201
    }
}
