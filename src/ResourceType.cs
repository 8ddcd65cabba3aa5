/*
 * Indexes resources, worker kinds and collectible items with consecutive values from 0, ending in
 * a count member.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum ResourceType
    {
        Res_Food = 0,
        Res_Wood,
        Res_Stone,
        Res_Gem,
        Res_Worker,
        Res_Fireman,
        Res_Wizard,
        Res_Humorist,

        /// <summary>
        /// Res_shotgun is 8, and this block follows CollectionType's order, so Res_kilt is 8 + 7 =
        /// 15.
        /// </summary>
        Res_shotgun,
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

        Res_Robotwork,
        Res_Coil,
        Res_Barrel,
        Res_Cart,
        Res_Scrapmetal,
        Res_Electro,
        Res_Metalcoil,

        /// <summary>
        /// Res_MaxIndex comes to 29, the number of members before it.
        /// </summary>
        Res_MaxIndex

    }
}
