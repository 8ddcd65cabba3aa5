/*
 * Runs a repeating production cycle for a building. While no product sits on the building and game
 * time runs, Update starts playAnim, which advances a timer and then calls OnProductionFinished.
 * That method plays a sound and launches a flying-item effect. When the effect ends,
 * OnItemFlyFinish instantiates the product, stores it in product and clears
 * isProductionAnimationPlaying, so only one cycle runs at a time. A humorist doubles the speed
 * once all workers have arrived, and sets the product's reward multiplier to 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class CollectionProduction : BaseBuilding {

        public BaseObject product;
        public ResourceType product_type;

        public GameObject m_HumoristIcon;
        public GameObject m_ActiveHumoristIcon;

        protected bool isProductionAnimationPlaying = false;

        Humorist m_CurrentHumorist;
        public Humorist CurrentHumorist {
            get {
                return m_CurrentHumorist;
            }
            // The setter also toggles the active-humorist icon. Assign through this property, not
            // the field, to keep the icon in sync.
            set {
                m_CurrentHumorist = value;
                if (m_ActiveHumoristIcon) {
                    m_ActiveHumoristIcon.SetActive (m_CurrentHumorist != null);
                }
            }
        }

        public float HumoristBoostScale {
            get {
                if (CurrentHumorist == null) {
                    return 1f;
                }
                else {
                    return 2f;
                }
            }
        }

        public override void Init (ObjectType objType)
        {
            base.Init (objType);
            isProductionAnimationPlaying = false;
        }

        /// <summary>
        /// Set by DeInit, so that a production already in flight stops before it creates an effect
        /// or product on a building that is going away.
        /// </summary>
        bool destroyed = false;
        public override bool DeInit (bool destroy = false, float destroyDelay = 0) 
        {
            destroyed = true;
            return base.DeInit (destroy, destroyDelay);
        }

        /// <summary>
        /// Shows the humorist icon only when the building offers no upgrade and a humorist house
        /// either exists or is queued for building.
        /// </summary>
        void Main() {
            if (m_HumoristIcon) {
                ActionType action = GameLogicManager.I.GetAvailableAction (this, true);
                m_HumoristIcon.SetActive (action != ActionType.Act_Obj_Upgrade && HumoristExists ());
            }
        }

        protected override void Update ()
        {
            base.Update ();

            if (ShouldProduce()) 
            {
                StartCoroutine(playAnim());

            }
        }

        /// <summary>
        /// Requires no pending product, no running cycle and a positive game time scale, so a
        /// paused game starts no new cycle.
        /// </summary>
        protected virtual bool ShouldProduce() {
            return product == null && !isProductionAnimationPlaying && AppTimer.Instance.gameTimeScale > 0;
        }

        protected virtual IEnumerator playAnim() {
            // The flag is set before the first yield, so the next frame's Update already sees a
            // running cycle and does not start a second coroutine.
            isProductionAnimationPlaying = true; 
            int time = 1;
            if (time == 0) {
                time = 2;
            }

            if (workAnim != null) {
                workAnim.Play ();
            }

            // Progress counts game time scaled by the boost coefficient. Example: with a
            // coefficient of 1 and a humorist, each 0.1 of game delta adds 0.2, so the target of 1
            // is reached after 0.5 of game time.
            float passedTime = 0;
            while (passedTime < time) {
                if (!IsAllWorkersArrived) {
                    passedTime += AppTimer.I.gameDTime * BoostsManager.I.ProductionSpeedCoeff;
                }
                else {
                    passedTime += AppTimer.I.gameDTime * HumoristBoostScale * BoostsManager.I.ProductionSpeedCoeff;
                }
                yield return true;
                if (workAnim != null) {
                    if (!workAnim.cycleParts.Any (a => a.isPlaying)) {
                        workAnim.Play ();
                    }
                }
            }

            OnProductionFinished ();
        }

        protected virtual int GetProductionTime() {
            return ObjectsDataManager.I.GetProductionTime (ObjectType);
        }

        [ContextMenu("PRODUCE")]
        protected virtual void OnProductionFinished ()
        {
            if (workAnim != null) {
                workAnim.StopImmediately ();
            }

            ObjectType type = GetResType();

            AudioManager.I.PlaySound(GetAudioClipId(), 0f);

            Vector3 pos;
            // A nonzero spawnPoint is used as an offset from the building. A zero one means the
            // visual position of a random work point is used instead.
            if (!Mathf.Approximately (spawnPoint.x, 0) || !Mathf.Approximately (spawnPoint.y, 0) || !Mathf.Approximately (spawnPoint.z, 0)) {
                pos = transform.position + spawnPoint;
            }
            else {
                pos = workPoints.RandomElement().visualPoint.position;
            }
            pos.z -= 20;
            // A destroyed building stops here, so no effect and no productCreated_event follow.
            if (destroyed) {
                return;
            }
            EffectBase effect = EffectManager.I.CreateEffect (EffectType.kEffect_ItemFly, pos);
            EffectItemFly effectItemFly = effect.gameObject.GetComponent<EffectItemFly> ();
            effectItemFly.OnFinishEffect += () => OnItemFlyFinish(type);
            effectItemFly.Play(transform.position, pos, type);

            if (productCreated_event != null) {
                productCreated_event();
            }
        }

        protected virtual ObjectType GetResType() {
            // Converts by name. For example, Res_Food needs an ObjectType member also named
            // Res_Food. A ResourceType name with no matching member makes Enum.Parse throw.
            return (ObjectType)Enum.Parse (typeof(ObjectType), product_type.ToString());
        }

        public event Action productCreated_event;

        protected virtual void OnItemFlyFinish (ObjectType type)
        {
            if (destroyed) {
                return;
            }
            GameObject productPrefab = ObjectsManager.I.GetPrefab(type);
            Vector3 pos;
            if (!Mathf.Approximately (spawnPoint.x, 0) || !Mathf.Approximately (spawnPoint.y, 0) || !Mathf.Approximately (spawnPoint.z, 0)) {
                pos = transform.position + spawnPoint;
            }
            else {
                pos = workPoints.RandomElement().visualPoint.position;
            }
            pos.z -= 9.5f;
            GameObject productObject = Instantiate(productPrefab, pos, Quaternion.identity);
            productObject.transform.parent = transform;
            // Storing the product here blocks ShouldProduce until this field is null again.
            product = productObject.GetComponent<BaseObject>();

            product.ObjectID = Mathf.Abs(productObject.GetHashCode());
            product.ObjectPathPoint = this.ObjectPathPoint;
            product.Init(type);
            if (m_CurrentHumorist != null) {
                product.RewardMultiplier = 2;
            }
            else {
                product.RewardMultiplier = 1;
            }

            // The prefab's BaseObject must be an Obstacle. Otherwise o is null and setting creator
            // throws.
            Obstacle o = product as Obstacle;
            o.creator = ObjectType;

            ObjectsManager.I.objectsList.Add(product);
            // The flag is cleared here rather than at the end of playAnim, so no new cycle can
            // start while the fly effect is still playing.
            isProductionAnimationPlaying = false;

            if (productFlyFinish_event != null) {
                productFlyFinish_event();
            }
        }

        public event Action productFlyFinish_event;

        protected virtual AudioClipId GetAudioClipId() {
            switch (product_type) {
                case ResourceType.Res_Food:
                    return AudioClipId.sound_produce_food;
                case ResourceType.Res_Wood:
                    return AudioClipId.sound_produce_wood;
                case ResourceType.Res_Stone:
                    return AudioClipId.sound_produce_stone;
                case ResourceType.Res_Gem:
                    return AudioClipId.sound_produce_crystal;
                default:
                    return AudioClipId.music_main_menu;
            }
        }

        bool HumoristExists() {
            // Scans every House and BuildingArea in the scene on each call. Returns true when a
            // humorist house exists or an area is set to build a humorist or workshop house.
            foreach (House h in FindObjectsOfType<House>()) {
                if (h.workerType == ResourceType.Res_Humorist) {
                    return true;
                }
            }
            foreach (BuildingArea area in FindObjectsOfType<BuildingArea>()) {
                if (area.objToBuild == ObjectType.Obj_HumoristHouse01 || area.objToBuild ==  ObjectType.Obj_WorkshopHouse01) {
                    return true;
                }
            }
        
            return false;
    }
    }
}
