/*
 * Runs a building's production cycle. Each frame, Update starts the playAnim coroutine once no
 * product exists and game time is running. The coroutine advances a timer until the production
 * time is reached, then OnProductionFinished launches a flying item effect. When that effect ends,
 * OnItemFlyFinish instantiates the product as a child object and registers it. Update also keeps
 * the humorist icons, the product's counter and the humoristVisited flag in step with whether the
 * building is locked and has a humorist assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class ProductionBuilding : BaseBuilding
    {
        /// <summary>
        /// Raised in OnProductionFinished once the fly effect has been started, before any product
        /// object exists.
        /// </summary>
        public event Action productCreated_event;
        /// <summary>
        /// Raised at the end of OnItemFlyFinish, after the product has been created and registered.
        /// </summary>
        public event Action productFlyFinish_event;
        public BaseObject product;
        public ResourceType product_type;
        
        [SerializeField] 
        public GameObject m_HumoristIcon;
        [SerializeField] 
        public GameObject m_ActiveHumoristIcon;

        [SerializeField]
        public GameObject m_RobotworkIcon;
        [SerializeField] 
        public GameObject m_ActiveRobotworkIcon;
        
        /// <summary>
        /// Stays true from the first step of playAnim until OnItemFlyFinish, so ShouldProduce
        /// cannot start a second coroutine while one is running.
        /// </summary>
        protected bool isProductionAnimationPlaying;

        public Humorist m_CurrentHumorist;
        public Robotwork m_CurrentRobotwork;
        public bool humoristVisited;
        /// <summary>
        /// Set by DeInit and checked by the production callbacks, so a cycle that finishes after
        /// teardown spawns nothing.
        /// </summary>
        private bool destroyed;
        public bool locked;

        public Humorist CurrentHumorist
        {
            get => m_CurrentHumorist;
            // Assigning also shows or hides the active icon, which may be left unassigned.
            set
            {
                m_CurrentHumorist = value;
                if (m_ActiveHumoristIcon)
                {
                    m_ActiveHumoristIcon.SetActive(m_CurrentHumorist != null);
                }
            }
        }
        
        public Robotwork CurrentRobotwork
        {
            get => m_CurrentRobotwork;
            set 
            {
                m_CurrentRobotwork = value;
                if (m_ActiveRobotworkIcon)
                {
                    m_ActiveRobotworkIcon.SetActive(m_CurrentRobotwork != null);
                }
            }
        }

        public float HumoristBoostScale
        {
            get { return CurrentHumorist == null ? 1f : 1f; }
        }
        
        public float RobotworkBoostScale
        {
            get { return CurrentRobotwork == null ? 1f : 1f; }
        }

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            isProductionAnimationPlaying = false;
        }

        /// <summary>
        /// The flag is set before the base teardown, so fly-finish callbacks still pending return
        /// early.
        /// </summary>
        public override bool DeInit(bool destroy = false, float destroyDelay = 0f)
        {
            destroyed = true;
            return base.DeInit(destroy, destroyDelay);
        }

        private void Main()
        {
            if (m_HumoristIcon)
            {
                // The plain humorist icon shows only when upgrading is not the available action
                // and a humorist source exists in the scene.
                ActionType availableAction = GameLogicManager.I.GetAvailableAction(this, true);
                m_HumoristIcon.SetActive(
                    availableAction != ActionType.Act_Obj_Upgrade && HumoristExists()
                );

                if (m_ActiveHumoristIcon)
                    m_ActiveHumoristIcon.SetActive(m_CurrentHumorist != null);
            }
        }

        protected override void Update()
        {
            base.Update();

            // StartCoroutine runs playAnim up to its first yield right away, so the flag is
            // already set when this frame's check is over.
            if (ShouldProduce())
            {
                StartCoroutine(playAnim());
            }

            // While the building is locked with a humorist assigned, the product counter is forced
            // to 3 every frame, and the last child is hidden if its name contains "checkmark".
            if (m_CurrentHumorist != null && locked)
            { 
                if (product != null)
                    product.GetComponent<Obstacle>().counter = 3;

                if (transform.GetChild(transform.childCount - 1).name.Contains("checkmark"))
                {
                    transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
                }
                
                humoristVisited = true;
                
                // HumoristExists scans the scene on each call, and in this branch that happens
                // every frame.
                if (m_HumoristIcon)
                {
                    ActionType availableAction = GameLogicManager.I.GetAvailableAction(this, true);
                    m_HumoristIcon.SetActive(
                        availableAction != ActionType.Act_Obj_Upgrade && HumoristExists()
                    );
                    
                    if (m_ActiveHumoristIcon)
                        m_ActiveHumoristIcon.SetActive(m_CurrentHumorist != null);
                }
            }

            // On unlock the product counter returns to 1 and the active icon is hidden. Like the
            // property setter, this allows an unassigned m_ActiveHumoristIcon.
            if(!locked && m_ActiveHumoristIcon && m_ActiveHumoristIcon.active)
            {
                if (product != null)
                    product.GetComponent<Obstacle>().counter = 1;
                m_ActiveHumoristIcon.SetActive(false);
            }
        }

        protected virtual bool ShouldProduce()
        {
            // Production starts only with no product waiting, no cycle in progress and a game time
            // scale above zero.
            return product == null
                   && !isProductionAnimationPlaying
                   && AppTimer.Instance.gameTimeScale > 0;
        }

        protected virtual IEnumerator playAnim()
        {
            isProductionAnimationPlaying = true;
            var time = GetProductionTime();
            // A production time of 0 falls back to 12.
            if (time == 0) time = 12;
            if (workAnim != null)
            {
                workAnim.Play();
            }

            float passedTime = 0f;
            // Progress is game delta time times the global speed coefficient. For example, with a
            // time of 12, a delta of 0.02 and a coefficient of 2, the loop runs 12 / 0.04 = 300
            // frames.
            while (passedTime < time)
            {
                if (IsAllWorkersArrived == false)
                {
                    passedTime += AppTimer.I.gameDTime * BoostsManager.I.ProductionSpeedCoeff;
                } else
                {
                    passedTime += AppTimer.I.gameDTime * BoostsManager.I.ProductionSpeedCoeff * HumoristBoostScale;
                }

                yield return true;

                if (workAnim != null)
                {
                    // The work animation is restarted whenever none of its cycle parts are still
                    // playing, so it loops for the whole cycle.
                    if (workAnim.cycleParts.Any(a => a.isPlaying) == false)
                    {
                        workAnim.Play();
                    }
                }
            }
            
            OnProductionFinished();
        }

        protected virtual int GetProductionTime()
        {
            return ObjectsDataManager.I.GetProductionTime(ObjectType);
        }

        [ContextMenu("PRODUCE")]
        protected virtual void OnProductionFinished()
        {
            if (workAnim != null)
            {
                workAnim.StopImmediately();
            }

            var resType = GetResType();
            // The sound plays even when the building is already destroyed, because the destroyed
            // check comes after it.
            AudioManager.I.PlaySound(GetAudioClipId(), 0f);
            // A spawnPoint of about zero means the effect targets a random work point's visual
            // position. Otherwise spawnPoint is an offset from the building.
            var targetPos = Mathf.Approximately(spawnPoint.x, 0f)
                            && Mathf.Approximately(spawnPoint.y, 0f)
                            && Mathf.Approximately(spawnPoint.z, 0f)
                ? workPoints.RandomElement().visualPoint.position
                : transform.position + spawnPoint;
            targetPos.z -= 20f;

            // An early return here leaves isProductionAnimationPlaying true, so no new cycle
            // starts.
            if (destroyed) return;
            
            var itemFly = EffectManager.I.CreateEffect(
                EffectType.kEffect_ItemFly, targetPos).gameObject.GetComponent<EffectItemFly>();
            // The resource type is captured now, so the callback uses the type from the moment
            // production finished.
            itemFly.OnFinishEffect += () => OnItemFlyFinish(resType);
            itemFly.Play(transform.position, targetPos, resType);
            
            productCreated_event?.Invoke();
        }

        protected virtual ObjectType GetResType()
        {
            // The ResourceType name is parsed as an ObjectType name, so both enums must share
            // member names. Enum.Parse throws ArgumentException when a name has no match.
            return (ObjectType) Enum.Parse(typeof(ObjectType), product_type.ToString());
        }

        protected virtual void OnItemFlyFinish(ObjectType resType)
        {
            if (destroyed) return;
            
            GameObject prefab = ObjectsManager.I.GetPrefab(resType);
            // This uses the same spawn point rule as the fly target, but is picked again, so a
            // different random work point may be chosen.
            Vector3 spawnPos =  Mathf.Approximately(spawnPoint.x, 0f)
                                && Mathf.Approximately(spawnPoint.y, 0f)
                                && Mathf.Approximately(spawnPoint.z, 0f) 
                ? workPoints.RandomElement().visualPoint.position 
                : transform.position + spawnPoint;
            
            spawnPos.z -= 9.5f;
            GameObject resGO = Instantiate(prefab, spawnPos, Quaternion.identity);
            resGO.transform.parent = transform;
            // A non-null product blocks ShouldProduce until the product is removed elsewhere.
            product = resGO.GetComponent<BaseObject>();
            product.ObjectID = Mathf.Abs(resGO.GetHashCode());
            product.ObjectPathPoint = ObjectPathPoint;
            product.Init(resType);
            // Products made while a humorist is assigned carry a reward multiplier of 3 instead of
            // 1.
            if (m_CurrentHumorist != null)
            {
                product.RewardMultiplier = 3;
            }
            else
            {
                product.RewardMultiplier = 1;
            }

            (product as Obstacle).creator = ObjectType;
            ObjectsManager.I.objectsList.Add(product);
            // The flag is cleared only after product is set, so the next cycle waits for that
            // product to go.
            isProductionAnimationPlaying = false;
            
            productFlyFinish_event?.Invoke();
        }

        protected virtual AudioClipId GetAudioClipId()
        {
            // Food, wood, stone and gem map to their own production sounds, and any other type
            // uses the default clip.
            switch (product_type)
            {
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
        
        /// <summary>
        /// Returns true if any House has humorist workers, or any BuildingArea is set to build
        /// Obj_WorkshopHouse01.
        /// </summary>
        bool HumoristExists() {
            House[] all = FindObjectsOfType<House>();
 
            foreach(House child in all)
            {
                if (child.workerType == ResourceType.Res_Humorist)
                {
                    return true;
                }
            }
            
            BuildingArea[] areas = FindObjectsOfType<BuildingArea>();
 
            foreach(BuildingArea child in areas)
            {
                if (child.objToBuild == ObjectType.Obj_WorkshopHouse01)
                {
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Uses the same scene scan as HumoristExists, but checks for robotwork workers.
        /// </summary>
        bool RobotworkExists() {
            House[] all = FindObjectsOfType<House>();
 
            foreach(House child in all)
            {
                if (child.workerType == ResourceType.Res_Robotwork)
                {
                    return true;
                }
            }
            
            BuildingArea[] areas = FindObjectsOfType<BuildingArea>();
 
            foreach(BuildingArea child in areas)
            {
                if (child.objToBuild == ObjectType.Obj_WorkshopHouse01)
                {
                    return true;
                }
            }
            
            return false;
        }
    }
}
