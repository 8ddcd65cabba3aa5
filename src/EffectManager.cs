using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
    {

         public GameObject effectFinishLevel;
        public GameObject effectBuildingEnd;
        public GameObject effectBuildingLevelUp;
        public GameObject effectBuildingLoop;
        public GameObject effectStoneDestruction;
        public GameObject effectWoodDestruction;
        public GameObject effectWorkSpark;
        public GameObject effectFallDownResource;
        public GameObject effectFlyUpResurces;
        public GameObject effectResourceGroup;
        public GameObject effectFarmGrow;
        public GameObject effectItemFly;
        public GameObject effectSeed;
        public GameObject effectCommonMagic;
        public GameObject effectBoostAvailable;
        public GameObject effectButterflies;

        /// <summary>
        /// Indexed by EffectType cast to int, so the Add order in Start must match the enum's
        /// values. A CreateEffect call before Start runs indexes an empty list and throws.
        /// </summary>
        List<GameObject> prefabsList = new List<GameObject>();
        List<EffectBase> effectsList = new List<EffectBase>();
        /// <summary>
        /// Scratch fields that every CreateEffect call overwrites; only the returned value stays
        /// tied to one call.
        /// </summary>
        GameObject effectObj = null;
        EffectBase effect = null;
        /// <summary>
        /// Shared loop counter; each loop resets it when it starts.
        /// </summary>
        int i = 0;

        void Start()
        {
            prefabsList.Add(effectFinishLevel);
            prefabsList.Add(effectBuildingEnd);
            prefabsList.Add(effectBuildingLevelUp);
            prefabsList.Add(effectBuildingLoop);
            prefabsList.Add(effectStoneDestruction);
            prefabsList.Add(effectWoodDestruction);
            prefabsList.Add(effectWorkSpark);
            prefabsList.Add(effectFallDownResource);
            prefabsList.Add(effectFlyUpResurces);
            prefabsList.Add(effectResourceGroup);
            prefabsList.Add(effectFarmGrow);
            prefabsList.Add(effectItemFly);
            prefabsList.Add(effectSeed);
            prefabsList.Add(effectCommonMagic);
            prefabsList.Add(effectBoostAvailable);
            prefabsList.Add(effectButterflies);
        }

        void Update()
        {
            // i advances only when nothing was removed, because RemoveAt shifts the next effect
            // into slot i.
            for (i = 0; i < effectsList.Count; )
            {
                if (!effectsList[i].IsPlaying)
                {
                    // Destroying the GameObject also ends any coroutine still running on it.
                    Destroy(effectsList[i].gameObject);
                    effectsList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// The effect keeps the position the prefab was saved with; the worldPos overload places it
        /// explicitly.
        /// </summary>
        public EffectBase CreateEffect(EffectType type, bool isAutoPlay = true)
        {
            effectObj = Instantiate(prefabsList[(int)type]);
            effect = effectObj.GetComponent<EffectBase>();
            effectsList.Add(effect);

            if(isAutoPlay)
            {
                effect.Play();
            }

            return effect;
        }

        public EffectBase CreateEffect(EffectType type, Transform parent, bool isAutoPlay = true)
        {
            effectObj = Instantiate(prefabsList[(int)type]);
            effect = effectObj.GetComponent<EffectBase>();

            if(parent != null)
            {
                // Setting transform.parent keeps the world position, so the effect stays where it
                // spawned and follows the parent only from then on.
                effect.transform.parent = parent;
            }

            effectsList.Add(effect);

            if(isAutoPlay)
            {
                effect.Play();
            }

            return effect;
        }

        /// <summary>
        /// Because parent defaults to null, a call with only a type and a position also resolves to
        /// this overload.
        /// </summary>
        public EffectBase CreateEffect(EffectType type, Vector3 worldPos, Transform parent = null, bool isAutoPlay = true)
        {
            effectObj = Instantiate(prefabsList[(int)type], worldPos, Quaternion.identity);
            effect = effectObj.GetComponent<EffectBase>();

            if( parent != null)
            {
                effect.transform.parent = parent;
            }

            effectsList.Add(effect);

            if(isAutoPlay)
            {
                effect.Play();
            }

            return effect;
        }

        public bool CanFinishLevel()
        {
            // Returns true for an empty list, and false as soon as one live effect blocks
            // finishing.
            for (i = 0; i < effectsList.Count; i++)
            {
                if (!effectsList[i].IsCanFinishLevel)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
