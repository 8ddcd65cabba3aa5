/*
 * Names sixteen visual effects, numbered 0 to 15 in declaration order, starting from
 * kEffect_LevelFinish.
 */
using System;
using UnityEngine;
using Object = System.Object;

namespace TimeManagerEngine
{
    public enum EffectType
    {
        kEffect_LevelFinish = 0,
        kEffect_BuildingEnd,
        kEffect_BuildingLevelUp,
        kEffect_BuildingLoop,
        kEffect_StoneDestruction,
        kEffect_WoodDestruction,        
        kEffect_WorkSpark,
        kEffect_FallDownResource,
        kEffect_FlyUpResurces,
        kEffect_ResourceGroup,
        kEffect_FarmGrow,
        kEffect_ItemFly,
        kEffect_Seed,
        kEffect_CommonMagic,
        kEffect_BoostAvailable,        
        /// <summary>
        /// kEffect_Butterflies is 15, and the enum has no trailing count member.
        /// </summary>
        kEffect_Butterflies
    }
}
