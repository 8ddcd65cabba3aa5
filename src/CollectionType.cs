/*
 * Names the fourteen collectible items, numbered 0 to 13 in declaration order.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum CollectionType
    {
        shotgun = 0,
        binoculars,
        bagpipes, 
        cork_helmet,
        golden_plate,
        glass_ball,
        key,
        kilt,
        knights_hemlet,
        maliiski_shit,
        stone_with,
        sword,
        toothy_coral,
        balmoral,
        /// <summary>
        /// MAX comes to 14, which is the item count.
        /// </summary>
        MAX
    }
}
