/*
 * Gives each placeable object, obstacle, resource pickup and collectible a numeric type id. Many
 * members set their values explicitly and out of textual order. Each member without an initializer
 * takes the value of the member written just above it plus one, so a member's number depends on
 * where it is written. The named values reach 208 with unnamed gaps, and kObject_Max sits above
 * them.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum ObjectType
    {
        Obj_None = 0,
        Obj_BuildingPlace,
        Obj_Hall,
        Obj_House01,
        Obj_House02,
        Obj_House03,
        Obj_WizardHouse01,
        Obj_WizardHouse02,
        Obj_WizardHouse03,
        Obj_FiremanHouse01,
        Obj_FiremanHouse02,
        Obj_FiremanHouse03,
        Obj_Mill01,
        Obj_Mill02,
        Obj_Mill03,
        Obj_Sawmill01,
        Obj_Sawmill02,
        Obj_Sawmill03,
        Obj_Quarry01,
        Obj_Quarry02,
        Obj_Quarry03,
        Obj_Mine01,
        Obj_Mine02,
        Obj_Mine03,
        Obst_Stone01,
        Obst_Stone02,
        Obst_Stone03,
        Obst_Wood01,
        Obst_Wood02,
        Obst_Wood03,
        Obst_Swamp01,
        Obst_Swamp02,
        Obst_Swamp03,
        Obst_Pit01,
        Obst_Pit02,
        Obst_Pit03,
        Obst_Bridge01,
        Obst_Bridge02,
        Obst_Bridge03,

        /// <summary>
        /// Obj_Farm01 jumps to 43, and the values 39 to 42 between it and Obst_Bridge03 (38) go to
        /// Res_Food through Res_Gem, further down.
        /// </summary>
        Obj_Farm01 = 43,
        Obj_Farm02,
        Obj_Farm03,
        Obj_Farm04,
        
        Obj_DeadTree,
        Obj_GardenTree,
        /// <summary>
        /// Obst_Bees takes 53 out of turn, and the next line restarts at 49, so Obj_Behives ends at
        /// 52, just below Bees.
        /// </summary>
        Obst_Bees = 53,
        Obj_Stoneheadge = 49,
        Obj_WaterColumn,
        Obj_MagicTree,
        Obj_Behives,
        
        /// <summary>
        /// Values 54 to 62 are assigned in scattered order here: Gremlin is 54, FishNet 56,
        /// Slepyhead 57, Wharf 59, Altar 62, and 58 has no name.
        /// </summary>
        Obst_Bridge04 = 55,
        Obj_FishNet,
        kObject_Enemy_Gremlin = 54,
        Obst_Waterlily = 60,
        Obj_Wharf = 59,
        Obst_Slepyhead = 57,
        Obj_Portal = 61,
        Obj_Altar,

        /// <summary>
        /// These four are 39 to 42, while ResourceType gives the same names 0 to 3, so a plain
        /// integer cast between the two enums does not map a name to itself.
        /// </summary>
        Res_Food = 39,
        Res_Wood,
        Res_Stone,
        Res_Gem,


        /// <summary>
        /// From 67 the run continues unbroken to Obj_chest_product at 102, so a member inserted
        /// inside it renumbers everything after it up to that point.
        /// </summary>
        Obj_Statue = 67,
        Obst_Troll,
        Obj_Cableway,
        Obj_HumoristHouse01,
        Obj_HumoristHouse02,
        Obj_HumoristHouse03,
        kObject_Enemy_Chest,
        Obj_Castle,

        Obst_Fern01,
        kObject_Obj_Lantern01,
        Obst_Troll2,
        Obst_Slepyhead2,
        Obj_JackLantern,
        Res_Key,
        Obst_Ghost,
        Obst_Wolf,
        Obst_Bear,
        Obst_Idol,
        Obj_Christmas_Tree,
        Obj_Christmas_Ball,

        Obst_Mantikora,
        Obst_Mummy,
        Obst_Sphinks,
        Obst_Yeti,
        Obst_Cyclop,

        Obj_airballoon_basket,
        Obj_airballoon,
        Obj_head_sfinks,
        Obj_Holding_device,
        Obj_lapa_sfinks,
        Obj_observatory,
        Obj_ray_gun,
        Obj_sfinks,
        Obj_ship,
        Obj_tower,

        Obj_chest_product,
        /// <summary>
        /// Obj_chest_product2 is fixed at 192, and Obst_Food01 restarts the count at 103, directly
        /// after Obj_chest_product (102).
        /// </summary>
        Obj_chest_product2 = 192,
        Obst_Food01 = 103,
        Obst_Food02,
        Obst_Food03,
        Obst_Gem01,
        Obst_Gem02,
        Obst_Gem03,
        Obst_Bridge05,
        Obst_Bridge06,
        Obst_Bridge07,
        Obst_Bridge08,
        Obj_Platform_Move,
        Obj_Subway,
        Obj_Tunnel_Crash,

        Obj_Railwhouse01,
        Obj_Railwhouse02,
        Obj_Railwhouse03,

        Obst_Bogomol = 120,
        Obst_Iceman,   
        Obst_Leon,     
        Obst_Lohnes,   
        Obst_Ricar,    
        Obst_RobotBlack,

        /// <summary>
        /// The Coll_ block runs from 126 to 139 in CollectionType order, so Coll_shotgun plus a
        /// CollectionType value gives the matching member.
        /// </summary>
        Coll_shotgun,
        Coll_binoculars,
        Coll_bagpipes,
        Coll_cork_helmet,        
        Coll_golden_plate,
        Coll_glass_ball,
        Coll_key,
        Coll_kilt,
        Coll_knights_hemlet,
        Coll_maliiski_shit,
        Coll_stone_with,
        Coll_sword,
        Coll_toothy_coral,
        Coll_balmoral,

        /// <summary>
        /// The Res_ collectibles restart at 148 and skip 140 to 147. The Obst_ block below follows
        /// straight on from 162 to 175, in the same order.
        /// </summary>
        Res_shotgun = 148,
        Res_binoculars,
        Res_bagpipes,
        Res_cork_helmet,
        Res_golden_plate,
        Res_glass_ball,
        Res_key,
        Res_kilt,
        Res_knights_hemlet,
        Res_maliiski_shit,
        Res_stone_with,
        Res_sword,
        Res_toothy_coral,
        Res_balmoral,

        Obst_shotgun,
        Obst_binoculars,
        Obst_bagpipes,
        Obst_cork_helmet,
        Obst_golden_plate,
        Obst_glass_ball,
        Obst_key,
        Obst_kilt,
        Obst_knights_hemlet,
        Obst_maliiski_shit,
        Obst_stone_with,
        Obst_sword,
        Obst_toothy_coral,
        Obst_balmoral,

        Obst_bagpipes01,
        Obst_bagpipes02,

        Res_bagpipes01,
        Res_bagpipes02,

        Obj_chestcollect,
        Obj_EagleNest,
        Obst_Eagle,




        Obj_WorkshopHouse01,
        Obj_WorkshopHouse02,
        Obj_WorkshopHouse03,
        Obj_radiotower,
        Res_Coil,
        Obst_Coil,
        Obst_Barrel,
        Obst_Cart,
        Obst_Scrapmetal,
        Obst_Electro,
        Obst_Metalcoil,
        Res_Barrel,
        Res_Cart,
        Res_Scrapmetal,
        Res_Electro,
        Res_Metalcoil,



        Obj_tent,
        Obj_dirfinder,
        Obj_meteoshield,
        Obj_powerhouse,
        Obj_boer,
        Obj_harvester,
        Obj_steamram,
        Obj_spybaloon,
        Obj_steamboat,
        Obj_superweapon,



        /// <summary>
        /// kObject_Max is fixed at 227, above the last implicit value, which is Obj_superweapon at
        /// 208.
        /// </summary>
        kObject_Max = 227,
    }
}
