/*
 * Farm building that, unless placed destroyed, counts game time scaled by the work-speed boost.
 * Once the production time from ObjectsDataManager has elapsed, it switches to its finished sprite
 * and stops counting. Half a second before completion it spawns a grow effect once. Restore turns
 * a destroyed farm into a working one by calling InitFarm again.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Farm : BaseBuilding
    {
        public FarmType farmType;
        public bool isDestroyed;

        public float timeSinceLastProduct;
        public float timeBetweenProduct;
        
        public bool productionCompleted;
        private float effTimeOff = 0.5f;
        private bool isEffectPlaying = false;

        public override void Init(ObjectType objType)
        {
            // Assumes farm ObjectTypes start at Obj_Farm01, e.g. Obj_Farm03 becomes FarmType 2.
            int index = objType - ObjectType.Obj_Farm01;
            farmType = (FarmType)index;
            // additionalInfo_1 == 1 marks the farm destroyed, and a destroyed farm skips
            // production until Restore is called.
            isDestroyed = (additionalInfo_1 == 1);
            productionCompleted = false;
            base.Init(objType);

            if (isDestroyed)
            {
                spriteObject.SetSprite(objectsAtlas, "farm_destroyed");
            }
            else
            {
                InitFarm();
            }
        }

        public void InitFarm()
        {
            // Resetting the timer and the completion flag here lets Restore start a fresh cycle.
            timeBetweenProduct = ObjectsDataManager.Instance.GetProductionTime(ObjectType);
            timeSinceLastProduct = 0f;
            productionCompleted = false;
            spriteObject.SetSprite(objectsAtlas, "farm_norn");
        }

        protected override void Update()
        {
            base.Update();

            if (isDestroyed)
            {
                return;
            }

            if (productionCompleted)
            {
                return;
            }

            timeSinceLastProduct += AppTimer.I.gameDTime * BoostsManager.I.WorkSpeedCoeff;

            // With a production time of 10 and a boost of 2, for example, completion comes after 5
            // units of game time.
            if (timeSinceLastProduct >= timeBetweenProduct)
            {
                productionCompleted = true;
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2));
            }

            // In the 10-unit example this fires once timeSinceLastProduct reaches 9.5;
            // isEffectPlaying blocks repeats until the effect's finish callback clears it.
            if (!productionCompleted && !isEffectPlaying && timeSinceLastProduct >= timeBetweenProduct - effTimeOff)
            {
                isEffectPlaying = true;
                effectPos = transform.position;
                effectPos.z -= 20f;
                effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos);
                effect.OnFinishEffect += HandleOnFinishEffect;
            }
        }

        private void HandleOnFinishEffect()
        {
            isEffectPlaying = false;
        }

        public virtual void Restore()
        {
            isDestroyed = false;
            InitFarm();
        }
    }
}
