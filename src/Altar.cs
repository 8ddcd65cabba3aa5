/*
 * Makes an altar production building that stays idle until it is restored, then yields resources
 * in a fixed rotation after random delays. Init runs the base setup, decodes additionalInfo_2 into
 * a delay range and a resource list, and picks the broken or normal sprite from additionalInfo_1,
 * marking the altar restored when that value is 1. Restore makes the same switch at runtime. The
 * production overrides then share the delay range, the resource list and the rotation index, and
 * ShouldProduce gates all output on isRestored.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Altar : ProductionBuilding
    {
        /// <summary>
        /// True if altar was restored
        /// </summary>
        [HideInInspector]
        public bool isRestored = false;

        /// <summary>
        /// Inclusive delay bounds, each decoded from two digits by ParseAdditionalInfo2;
        /// GetProductionTime draws between them.
        /// </summary>
        private int minProductionDelay;
        private int maxProductionDelay;
        /// <summary>
        /// Rotation order of the produced resources, one entry per digit after the fifth; never
        /// empty once parsed, because a shorter string falls back to the default config.
        /// </summary>
        private ResourceType[] productionResources;
        
        /// <summary>
        /// Used when additionalInfo_2 has fewer than 6 digits, so no resource digit: delay 12..15
        /// and resources 2, 1, 3 in turn.
        /// </summary>
        private const string DEFAULT_CONFIG_STR = "11215213";

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // Must run before any GetProductionTime or GetResType call, since both read the fields
            // it fills.
            ParseAdditionalInfo2();
            
            // Values other than 0 or 1 skip both sprite changes and leave the altar unrestored
            // with whatever sprite base.Init set.
            if (additionalInfo_1 == 0)
            {
                spriteObject.SetSprite(objectsAtlas, "altar_broken");
            }
            else if (additionalInfo_1 == 1)
            {
                spriteObject.SetSprite(objectsAtlas, "altar_normal");
            }
            // Rebuilds the collider after the sprite may have changed.
            spriteObject.ForceCreateCollider();
            
            if (additionalInfo_1 == 1)
            {
                Restored();
            }
        }

        /// <summary>
        /// Parse additional info of Altar prefab to use in production
        ///
        /// Structure of second value in additional info:
        /// n - offset
        /// xx - minimal delay
        /// xx - maximal delay
        /// xx maximum - resource id list (up to 9)
        /// 
        /// (00 minimal delay, 00 maximal delay, 00000000 default config)
        ///
        /// for example:
        /// 112157721.
        /// </summary>
        private void ParseAdditionalInfo2()
        {
            // Index 0 is never read; because an int prints without leading zeros, the leading
            // digit keeps a delay such as 05 from losing its zero.
            string configStr = additionalInfo_2.ToString();
            // Five digits hold the offset and both delays; at least one resource digit must follow.
            if (configStr.Length < 6)
            {
                configStr = DEFAULT_CONFIG_STR;
            }
            
            // With 112157721: min is 12, max is 15, and the digits 7, 7, 2, 1 give Res_cork_helmet
            // twice, then Res_Stone, then Res_Gem.
            minProductionDelay = Int32.Parse(configStr[1].ToString() + configStr[2].ToString());
            maxProductionDelay = Int32.Parse(configStr[3].ToString() + configStr[4].ToString());
            productionResources = new ResourceType[configStr.Length - 5];
            for (int i = 5; i < configStr.Length; i++)
            {
                // Res_Food stays as the result when the switch matches no case.
                ResourceType resType = ResourceType.Res_Food;
                switch (Int32.Parse(configStr[i].ToString()))
                {
                    case 0:
                        resType = ResourceType.Res_Food;
                        break;
                    case 1:
                        resType = ResourceType.Res_Gem;
                        break;
                    case 2:
                        resType = ResourceType.Res_Stone;
                        break;
                    case 3:
                        resType = ResourceType.Res_Wood;
                        break;
                    case 4:
                        resType = ResourceType.Res_bagpipes;
                        break;
                    case 5:
                        resType = ResourceType.Res_balmoral;
                        break;
                    case 6:
                        resType = ResourceType.Res_binoculars;
                        break;
                    case 7:
                        resType = ResourceType.Res_cork_helmet;
                        break;
                    case 8:
                        resType = ResourceType.Res_glass_ball;
                        break;
                    case 9:
                        resType = ResourceType.Res_golden_plate;
                        break;
                    case 10:
                        resType = ResourceType.Res_key;
                        break;
                    case 11:
                        resType = ResourceType.Res_kilt;
                        break;
                    case 12:
                        resType = ResourceType.Res_knights_hemlet;
                        break;
                    case 13:
                        resType = ResourceType.Res_maliiski_shit;
                        break;
                    case 14:
                        resType = ResourceType.Res_shotgun;
                        break;
                    case 15:
                        resType = ResourceType.Res_stone_with;
                        break;
                    case 16:
                        resType = ResourceType.Res_sword;
                        break;
                    case 17:
                        resType = ResourceType.Res_toothy_coral;
                        break;
                }
                productionResources[i - 5] = resType;
            }
        }

        private void Restored()
        {
            isRestored = true;
            // Resetting to 0 makes each restore start the rotation at the first listed resource.
            currentResourceIndex = 0;
        }

        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "altar_normal");
            spriteObject.ForceCreateCollider();
            Restored();
        }

        protected override int GetProductionTime()
        {
            // Random.Range on ints excludes its upper bound, hence the +1: with 12 and 15 the
            // delay is one of 12, 13, 14 or 15.
            return UnityEngine.Random.Range(minProductionDelay, maxProductionDelay + 1);
        }

        private int currentResourceIndex;

        protected override ObjectType GetResType()
        {
            // Round-robin: with three resources the index runs 0, 1, 2, 0, and the modulo keeps it
            // in range.
            var res = productionResources[currentResourceIndex];
            
            currentResourceIndex++;
            currentResourceIndex %= productionResources.Length;
                
            // Enum.Parse maps by name, so ObjectType needs a member named exactly like the
            // ResourceType value, or it throws ArgumentException.
            return (ObjectType)Enum.Parse(typeof(ObjectType), res.ToString());
        }

        protected override bool ShouldProduce()
        {
            // An unrestored altar never produces, whatever the base conditions say.
            return base.ShouldProduce() && isRestored;
        }

        protected override AudioClipId GetAudioClipId()
        {
            return AudioClipId.sound_altar;
        }
    }
}
