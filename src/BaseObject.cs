/*
 * Holds the state that placed map objects share and turns it into visuals: an object type, three
 * integer info slots, a path point and a fallback work point. Init stores the type, resolves a
 * sprite name from the type and the first two info values through GetSpriteName, toggles the
 * renderer and creates a child transform to serve as the fallback work point. DeInit undoes an
 * object: it unregisters it from its path point, and it either switches an obstacle such as a
 * bridge, pit, swamp or waterlily into its passed state or schedules the whole GameObject's
 * destruction. The many Is* properties pass the current type to GameConsts predicates.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    //Базовый класс для всех объектов, расставляющихся на карте
    public class BaseObject : MonoBehaviour
    {
        [Header("BaseObject Fields")]
        
        //Атлас со спрайтами для объектов
        public tk2dSpriteCollectionData objectsAtlas;
        //Спрайт объекта
        public tk2dBaseSprite spriteObject;
        public tk2dUIItem uiItem;
        
        // Уникальный номер объекта, определяемый при загрузке
        private int objectID;

        /// <summary>
        /// The setter clamps non-positive input to 1, so assigning -3 or 0 stores 1; the value is
        /// never below 1.
        /// </summary>
        public int RewardMultiplier
        {
            get { return m_RewardMultiplier; }
            set { if (value <= 0) value = 1; m_RewardMultiplier = value; }
        }
        private int m_RewardMultiplier = 1;

        public int ObjectID
        {
            get { return objectID; }
            set { objectID = value; }
        }

        //Тип объекта
        [SerializeField]
        private ObjectType objectType;
        public ObjectType ObjectType { get { return objectType; } set { objectType = value; } }
        
        //Дополнительные параметры объекта
        [HideInInspector]
        public int additionalInfo_1, additionalInfo_2;
        public int additionalInfo_3;
        
        public Vector3 spawnPoint;

        /// <summary>
        /// NonSerialized keeps Unity from saving this field with the component, so it starts at its
        /// default on each load.
        /// </summary>
        [System.NonSerialized]
        public ActionType currentAction_passive;

        /// <summary>
        /// Built fresh by Init; GetClosestFreeWorkPoint returns it, so it is null until Init has
        /// run.
        /// </summary>
        public WorkPoint fakeWorkPoint;
        
        //Точка, к которой привязан данный объект, и на которой он находится
        protected PathPoint objectPathPoint;
        public PathPoint ObjectPathPoint
        {
            get
            {
                return objectPathPoint;
            }
            set
            {
                // Casting to object makes this a plain reference comparison, so any == overload on
                // PathPoint is bypassed; OnPathPointChanged fires only on a real change.
                if ((object)objectPathPoint != (object)value)
                {
                    objectPathPoint = value;
                    OnPathPointChanged();
                }
                // Registration runs even when the point is unchanged, and Contains keeps the
                // object from being listed twice; removal from a point's list happens in DeInit.
                if (objectPathPoint != null && !ObjectPathPoint.PointObjects.Contains(this))
                {
                    objectPathPoint.PointObjects.Add(this);
                }
            }
        }
        
        //Функция, вызывающаяся при изменении точки, к которой привязан объект
        protected virtual void OnPathPointChanged()
        {
            
        }

        //Инициализация объекта
        public virtual void Init(ObjectType objType)
        {
            objectType = objType;
            
            // Obj_None only hides the renderer and keeps no sprite; with no spriteObject the
            // renderer state is left as it was.
            if (objType == ObjectType.Obj_None)
            {
                // Obj_None objects stay in place but invisible.
                GetComponent<Renderer>().enabled = false;
            }
            else if (spriteObject != null)
            {
                // An empty name leaves the current sprite, but the renderer is still enabled.
                string spriteName = GetSpriteName(objType, additionalInfo_1, additionalInfo_2);
                if (!string.IsNullOrEmpty(spriteName))
                {
                    spriteObject.SetSprite(objectsAtlas, spriteName);
                }
                GetComponent<Renderer>().enabled = true;
            }
            
            // The work point's transform is a new child GameObject at the object's local origin,
            // so it follows the object when the object moves.
            fakeWorkPoint = new WorkPoint();
            fakeWorkPoint.visualPoint = new GameObject("fakeWorkPoint").transform;
            fakeWorkPoint.visualPoint.parent = transform;
            fakeWorkPoint.visualPoint.localPosition = Vector3.zero;
        }
        
        //Деинициализация объекта (при снесении, например)
        public virtual bool DeInit(bool destroy = false, float destroyDelay = 0f)
        {
            // A waterlily with additionalInfo_1 == 1 stays registered on its path point; every
            // other object is removed from the point's list.
            if (!(GameConsts.IsObst_Waterlily(objectType) && additionalInfo_1 == 1))
            {
                if (objectPathPoint != null)
                {
                    objectPathPoint.PointObjects.Remove(this);
                }
            }

            // Obstacle branches change state and return false without destroying anything; the
            // destroy flag is only honoured for other types.
            if (GameConsts.IsObst_Bridge(objectType))
            {
                // The sound plays only for the bridge05 and bridge06 sprites.
                if (spriteObject.CurrentSprite.name.Contains("bridge05") || spriteObject.CurrentSprite.name.Contains("bridge06"))
                {
                    AudioManager.I.PlaySound(AudioClipId.sound_steam_bridge_drops, 0f);
                }
                    
                // Stripping _broken turns a name such as obst_bridge03_right_broken, built by
                // GetSpriteName, into obst_bridge03_right.
                spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_broken", ""));
                gameObject.GetComponent<Collider>().enabled = false;
            }
            else if (GameConsts.IsObst_Pit(objectType))
            {
                // Pit and swamp switch to a variant sprite named by appending a suffix to the
                // current name, then disable the collider.
                spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_engulf");
                gameObject.GetComponent<Collider>().enabled = false;
            }
            else if (GameConsts.IsObst_Swamp(objectType))
            {
                spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name + "_bridge");
                gameObject.GetComponent<Collider>().enabled = false;
            }
            else if (GameConsts.IsObst_Waterlily(objectType))
            {
                // A waterlily in state 1 takes two DeInit calls: the first resets it to 0, shows
                // the mesh and destroys its kraken child; the second plays one of plant1 to plant3
                // and disables the collider, and because the state is now 0 it also leaves the
                // path point.
                if (additionalInfo_1 == 1)
                {
                    additionalInfo_1 = 0;
                    GetComponent<MeshRenderer>().enabled = true;
                    Destroy(transform.Find("kraken").gameObject);
                }
                else
                {
                    // Integer Random.Range excludes 4, so the clip is plant1, plant2 or plant3.
                    gameObject.GetComponent<tk2dSpriteAnimator>().Play("plant" + Random.Range(1, 4).ToString());
                    gameObject.GetComponent<Collider>().enabled = false;
                }
            }
            else if (destroy)
            {
                // The collider is checked because plain objects may not have one, unlike the
                // obstacle branches above.
                if (gameObject.GetComponent<Collider>() != null)
                {
                    gameObject.GetComponent<Collider>().enabled = false;
                }

                // Destruction is deferred by destroyDelay through Schedule; true is returned only
                // on this path.
                Schedule.Action(DestroySelf, destroyDelay, true);
                return true;
            }

            return false;
        }

        private void DestroySelf()
        {
            // Unregisters the scheduled callback before the GameObject is destroyed.
            Schedule.RemoveAction(DestroySelf);
            Destroy(gameObject);
        }
        
        //Генерация имени спрайта по входным типам
        protected static string GetSpriteName(ObjectType objType, int additionalInfo1, int additionalInfo2)
        {
            // Resources and most obstacles use the lower-cased type name as their sprite name.
            if (GameConsts.IsResource(objType))
            {
                return objType.ToString().ToLower();
            }
            if (GameConsts.IsObst_Bridge(objType))
            {
                // Any bridge type other than 02 to 08 falls back to bridge01. The side suffix is
                // _left only when additionalInfo1 is 0, else _right, and _broken is always
                // appended: Obst_Bridge03 with additionalInfo1 = 1 gives
                // obst_bridge03_right_broken.
                string bridgeName = "obst_bridge01";
                if (objType == ObjectType.Obst_Bridge02)
                    bridgeName = "obst_bridge02";
                else if (objType == ObjectType.Obst_Bridge03)
                    bridgeName = "obst_bridge03";
                else if (objType == ObjectType.Obst_Bridge04)
                    bridgeName = "obst_bridge04";
                else if (objType == ObjectType.Obst_Bridge05)
                    bridgeName = "obst_bridge05";
                else if (objType == ObjectType.Obst_Bridge06)
                    bridgeName = "obst_bridge06";
                else if (objType == ObjectType.Obst_Bridge07)
                    bridgeName = "obst_bridge07";
                else if (objType == ObjectType.Obst_Bridge08)
                    bridgeName = "obst_bridge08";

                if (additionalInfo1 == 0)
                    bridgeName += "_left";
                else
                    bridgeName += "_right";

                bridgeName += "_broken";

                return bridgeName;
            }
            if (GameConsts.IsObst_Waterlily(objType))
            {
                return "water_leaf_1";
            }
            if (GameConsts.IsObst_Pit(objType) || GameConsts.IsObst_Stone(objType) ||
                GameConsts.IsObst_Swamp(objType) || GameConsts.IsObst_Wood(objType) ||
                GameConsts.IsObst_Food(objType) || GameConsts.IsObst_Gem(objType) ||
                GameConsts.IsObst_Coil(objType) || GameConsts.IsObst_Barrel(objType) ||
                GameConsts.IsObst_Cart(objType) || GameConsts.IsObst_Scrapmetal(objType) ||
                GameConsts.IsObst_Electro(objType) || GameConsts.IsObst_Metalcoil(objType))
            {
                return objType.ToString().ToLower();
            }
            if (GameConsts.IsPortal(objType))
            {
                // additionalInfo1 == 1 marks the portal disabled, and additionalInfo2 picks the
                // colour: 0 blue, 1 green, 2 violet.
                var isDisabled = additionalInfo1 == 1;

                // Other additionalInfo2 values leave color null, which concatenation treats as
                // empty, giving portal_ or portal__disabled.
                string color = null;
                switch (additionalInfo2)
                {
                    case 0:
                        color = "blue";
                        break;
                    case 1:
                        color = "green";
                        break;
                    case 2:
                        color = "violet";
                        break;
                }

                return "portal_" + color + (isDisabled ? "_disabled" : "");
            }
            if (GameConsts.IsFarm(objType))
            {
                // This assumes farm ObjectType values follow FarmType order starting at
                // Obj_Farm01; e.g. Obj_Farm02 maps to FarmType value 1.
                var type = (FarmType) (objType - ObjectType.Obj_Farm01);
                // FarmType's ToString supplies the suffix, or the bare number for a value with no
                // named member.
                return "farm_" + type;
            }
            
            if (GameConsts.IsLantern(objType))
            {
                var spriteName = "lantern";
                if (additionalInfo1 == 1)
                    spriteName += "_destroyed";

                return spriteName;
            }
            // additionalInfo2 numbers the column and additionalInfo1 == 1 marks it destroyed: 3
            // and 1 give water_column_3_destroyed.
            if (GameConsts.IsWaterColumn(objType)) //объект Столб + номер + включен/выключен
            {
                var spriteName = "water_column_" + additionalInfo2;
                if (additionalInfo1 == 1)
                    spriteName += "_destroyed";

                return spriteName;
            }
            if (GameConsts.IsDeadTree(objType))
            {
                // additionalInfo1 selects the variant by number.
                return "garden_tress_burnen_" + additionalInfo1;
            }
            if (objType == ObjectType.Obj_BuildingPlace)
            {
                return "building_place01";
            }
            // Unknown types get an empty name, which Init treats as keeping the current sprite.
            return "";
        }
        
        // Интерфейс для взаимодействия со строителями
        public virtual WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
        {
            // The worker position is ignored; every caller gets the same fallback point, which
            // subclasses can replace by overriding.
            return fakeWorkPoint;
        }

        /// <summary>
        /// Each property reads ObjectType at call time, so the answers change whenever ObjectType
        /// is reassigned.
        /// </summary>
        public bool IsBuildingPlace {get {return GameConsts.IsBuildingPlace(this.ObjectType); }}
        public bool IsHouse { get { return GameConsts.IsHouse(this.ObjectType); } }
        public bool IsRailwHouse { get { return GameConsts.IsRailwHouse(this.ObjectType); }}
        public bool IsFiremanHouse { get { return GameConsts.IsFiremanHouse(this.ObjectType); } }
        public bool IsWizardHouse { get { return GameConsts.IsWizardHouse(this.ObjectType); } }
        public bool IsHumoristHouse { get { return GameConsts.IsHumoristHouse(this.ObjectType); } }
        public bool IsWorkshopHouse { get { return GameConsts.IsWorkshopHouse(this.ObjectType); } }
        public bool IsMill { get { return GameConsts.IsMill(this.ObjectType); } }
        public bool IsSawmill { get { return GameConsts.IsSawmill(this.ObjectType); } }
        public bool IsQuarry { get { return GameConsts.IsQuarry(this.ObjectType); } }
        public bool IsMine { get { return GameConsts.IsMine(this.ObjectType); } }
        public bool IsFarm { get { return GameConsts.IsFarm(this.ObjectType); } }
        public bool IsLantern { get { return GameConsts.IsLantern(this.ObjectType); } }
        public bool IsObstacle { get { return GameConsts.IsObstacle(this.ObjectType); } }
        /// <summary>
        /// Combines four GameConsts checks, and BaseBuilding uses it to give these buildings a
        /// level cap of 3.
        /// </summary>
        public bool IsProductionBuilding { get { return IsMill || IsMine || IsQuarry || IsSawmill; } }
        public bool IsResource { get { return GameConsts.IsResource(this.ObjectType); } }
        
        public bool IsDeadTree { get { return GameConsts.IsDeadTree(this.ObjectType); } }
        public bool IsGardenTree { get { return GameConsts.IsGardenTree(this.ObjectType); } }
        public bool IsStoneheadge { get { return GameConsts.IsStoneheadge(this.ObjectType); } }
        public bool IsMagicTree { get { return GameConsts.IsMagicTree(this.ObjectType); } }
        public bool IsObst_Bees { get { return GameConsts.IsObst_Bees(this.ObjectType); } }
        public bool IsBeeHives { get { return GameConsts.IsBeeHives(this.ObjectType); } }
        public bool IsObst_Eagle { get { return GameConsts.IsObst_Eagle(this.ObjectType); } }
        public bool IsEagleNest { get { return GameConsts.IsEagleNest(this.ObjectType); } }
        public bool IsFishNet { get { return GameConsts.IsFishNet(this.ObjectType); } }
        public bool IsCastle { get { return GameConsts.IsCastle(this.ObjectType); } }
        public bool IsStatue { get { return GameConsts.IsStatue(this.ObjectType); } }
        public bool IsWharf { get { return GameConsts.IsWharf(this.ObjectType); } }
        public bool IsWaterlily { get { return GameConsts.IsWaterlily(this.ObjectType); } }
        public bool IsFern { get { return GameConsts.IsObst_Fern(this.ObjectType); } }
        public bool IsPortal { get { return GameConsts.IsPortal(this.ObjectType); } }
        public bool IsCableway { get { return GameConsts.IsCableway(this.ObjectType); } }
        public bool IsAltar { get { return GameConsts.IsAltar(this.ObjectType); } }
        public bool IsWaterColumn { get { return GameConsts.IsWaterColumn(this.ObjectType); } }
        public bool IsHall { get { return GameConsts.IsHall(this.ObjectType); } }
        public bool IsGremlin { get { return GameConsts.IsGremlin(this.ObjectType); } }
        public bool IsSleepyhead { get { return GameConsts.IsObst_Sleepyhead(this.ObjectType); } }
        public bool IsTroll { get { return GameConsts.IsObst_Troll(this.ObjectType); } }
        public bool IsJackLantern { get { return GameConsts.IsJackLantern(this.ObjectType); } }
        public bool IsGhost { get { return GameConsts.IsObst_Ghost(this.ObjectType); } }    
        public bool IsWolf { get { return GameConsts.IsObst_Wolf(this.ObjectType); } }
        public bool IsIdol { get { return GameConsts.IsObst_Idol(this.ObjectType); } }
        public bool IsBear { get { return GameConsts.IsObst_Bear(this.ObjectType); } }
        public bool IsPlatformMove { get { return GameConsts.IsPlatformMove(this.ObjectType); } }
        public bool IsSubway { get { return GameConsts.IsSubway(this.ObjectType); } }
        public bool IsTunnelCrash { get { return GameConsts.IsTunnelCrash(this.ObjectType); } }
        public bool IsMantikora { get { return GameConsts.IsObst_Mantikora(this.ObjectType); } }
        public bool IsMummy { get { return GameConsts.IsObst_Mummy(this.ObjectType); } }
        public bool IsSphinks { get { return GameConsts.IsObst_Sphinks(this.ObjectType); } }
        public bool IsYeti { get { return GameConsts.IsObst_Yeti(this.ObjectType); } }
        public bool IsCyclop { get { return GameConsts.IsObst_Cyclop(this.ObjectType); } }
        public bool IsBogomol { get { return GameConsts.IsObst_Bogomol(this.ObjectType); } }
        public bool IsIceman { get { return GameConsts.IsObst_Iceman(this.ObjectType); } }
        public bool IsLeon { get { return GameConsts.IsObst_Leon(this.ObjectType); } }
        public bool IsLohnes { get { return GameConsts.IsObst_Lohnes(this.ObjectType); } }
        public bool IsRicar { get { return GameConsts.IsObst_Ricar(this.ObjectType); } }
        public bool IsRobotBlack { get { return GameConsts.IsObst_RobotBlack(this.ObjectType); } }
        public bool IsAirballoonBasket { get { return GameConsts.IsAirballoonBasket(this.ObjectType); } }
        public bool IsAirballoon { get { return GameConsts.IsAirballoon(this.ObjectType); } }
        public bool IsHeadSfinks { get { return GameConsts.IsHeadSfinks(this.ObjectType); } }
        public bool IsHoldingDevice { get { return GameConsts.IsHoldingDevice(this.ObjectType); } }
        public bool IsLapaSfinks { get { return GameConsts.IsLapaSfinks(this.ObjectType); } }
        public bool IsRadiotower { get { return GameConsts.IsRadiotower(this.ObjectType); } }
        public bool IsSuperweapon { get { return GameConsts.IsSuperweapon(this.ObjectType); } }
        public bool IsTent { get { return GameConsts.IsTent(this.ObjectType); } }
        public bool IsDirfinder { get { return GameConsts.IsDirfinder(this.ObjectType); } }
        public bool IsMeteoshield { get { return GameConsts.IsMeteoshield(this.ObjectType); } }
        public bool IsPowerhouse { get { return GameConsts.IsPowerhouse(this.ObjectType); } }
        public bool IsBoer { get { return GameConsts.IsBoer(this.ObjectType); } }
        public bool IsHarvester { get { return GameConsts.IsHarvester(this.ObjectType); } }
        public bool IsSteamram { get { return GameConsts.IsSteamram(this.ObjectType); } }
        public bool IsSpybaloon { get { return GameConsts.IsSpybaloon(this.ObjectType); } }
        public bool IsSteamboat { get { return GameConsts.IsSteamboat(this.ObjectType); } }
        public bool IsObservatory { get { return GameConsts.IsObservatory(this.ObjectType); } }
        public bool IsRayGun { get { return GameConsts.IsRayGun(this.ObjectType); } }
        public bool IsSfinks { get { return GameConsts.IsSfinks(this.ObjectType); } }
        public bool IsShip { get { return GameConsts.IsShip(this.ObjectType); } }
        public bool IsTower { get { return GameConsts.IsTower(this.ObjectType); } }
        public bool IsChestProduct { get { return GameConsts.IsChestProduct(this.ObjectType); } }
        public bool IsCoil { get { return GameConsts.IsCoil(this.ObjectType); } }
        public bool IsCart { get { return GameConsts.IsCart(this.ObjectType); } }
        public bool IsMetalcoil { get { return GameConsts.IsMetalcoil(this.ObjectType); } }
        public bool IsBarrel { get { return GameConsts.IsBarrel(this.ObjectType); } }
        public bool IsElectro { get { return GameConsts.IsElectro(this.ObjectType); } }
        public bool IsScrapmetal { get { return GameConsts.IsScrapmetal(this.ObjectType); } }
        public bool IsChristmasTree { get { return GameConsts.IsChristmasTree(this.ObjectType); } }
        public bool IsChristmasBall { get { return GameConsts.IsChristmasBall(this.ObjectType); } }
    }
}
