/*
 * Builds and tracks map objects under this transform. LoadData turns saved records into
 * instantiated prefabs, using GetPrefab to pick the prefab for each ObjectType. Each new object is
 * registered in objectsList and, by kind, in the house, water column, hive, bee, nest, eagle and
 * hall registries. HandleWorkFinished applies the outcome of a finished action, either changing an
 * object's state in place or swapping it through CreateBuilding, which keeps the old ID, position
 * and path point. Path queries ask PathGraph for routes from houses to a target to decide whether
 * enough workers can reach it. PathGraph must be loaded before LoadData, and questObject is only
 * filled by ContainsQuestObject at the end of LoadData.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace TimeManagerEngine
{
	/// <summary>
	/// Parents every object it instantiates under its own transform, which is what lets
	/// ContainsQuestObject find them with GetComponentsInChildren and ties each object's depth to
	/// this transform's z.
	/// </summary>
	public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
	{
        /// <summary>
        /// Master registry of live objects, filled by LoadData and CreateBuilding and searched by
        /// GetObjectById. HideInInspector only hides it from the Inspector; it stays public.
        /// Entries leave it in HandleWorkFinished when an object is removed or replaced, and
        /// ClearAll empties it after destroying each object.
        /// </summary>
        [HideInInspector]
        public List<BaseObject>                 objectsList = new List<BaseObject>();
        /// <summary>
        /// Holds objects of the IsHouse, IsFiremanHouse, IsWizardHouse, IsHumoristHouse,
        /// IsRailwHouse and IsWorkshopHouse kinds. GetHousesWithPathesTo uses the whole list when
        /// given null, and GetPathesToPerformAction filters it by workerType.
        /// </summary>
        public List<House>                      housesList = new List<House>();
        /// <summary>
        /// Filled only by LoadData for objects whose IsWaterColumn holds; CreateBuilding does not
        /// add to it.
        /// </summary>
        public List<WaterColumn>                waterColumnsList = new List<WaterColumn>();
        /// <summary>
        /// Keyed by the hive's additionalInfo_2. The bees stored under the same key in beesList
        /// belong to this hive, and rebuilding the hive hides and deinitialises them. Only the
        /// first hive loaded with a given key is stored here; later ones still exist in
        /// objectsList.
        /// </summary>
        public Dictionary<int, Beehives>        beehivesList = new Dictionary<int, Beehives>();
        /// <summary>
        /// Bees keyed by additionalInfo_2, matching the key of their hive. The entry is read when
        /// the hive is rebuilt and is not taken out of this dictionary afterwards.
        /// </summary>
        public Dictionary<int, Bees>            beesList = new Dictionary<int, Bees>();
        /// <summary>
        /// Uses the same key scheme as beehivesList: the nest's additionalInfo_2 links it to the
        /// eagle stored under that key in eagleList.
        /// </summary>
        public Dictionary<int, EagleNest>       eaglenestList = new Dictionary<int, EagleNest>();
        /// <summary>
        /// Eagles keyed by additionalInfo_2; looked up when the nest with the same key is rebuilt.
        /// </summary>
        public Dictionary<int, Eagle>           eagleList = new Dictionary<int, Eagle>();
        public List<int>                        collectionItemList = new List<int>();
        public Transform            AnchorLine;
        /// <summary>
        /// Fallback prefab that GetPrefab returns when none of its type checks match.
        /// </summary>
        public GameObject	        prefab_baseObject;
        public GameObject	        prefab_worker;
        public GameObject	        prefab_fireman;
        public GameObject	        prefab_wizard;
        public GameObject	        prefab_humorist;
        public GameObject	        prefab_robotwork;
       
        /// <summary>
        /// Indexed by objType minus Obj_House01, so entries must follow the enum order of the house
        /// types starting at Obj_House01. The other per-kind prefab lists below follow the same
        /// rule, each relative to its own first enum member.
        /// </summary>
        public List<GameObject>     prefabs_houses;
        public List<GameObject>     prefabs_wizardHouses;
        public List<GameObject>     prefabs_firemanHouses;
        public List<GameObject>     prefabs_humoristHouses;
        public List<GameObject>     prefabs_workshopHouses;
        public List<GameObject>     prefabs_railwcarrierHouses;
        public List<GameObject>     prefabs_Sundhouses;
        /// <summary>
        /// One prefab serves every type for which GameConsts.IsHall holds.
        /// </summary>
        public GameObject           prefab_hall;
        public List<GameObject>     prefabs_mills;
        public List<GameObject>     prefabs_sawmills;
        public List<GameObject>     prefabs_quarries;
        public List<GameObject>     prefabs_mines;
        /// <summary>
        /// Shared by every obstacle or resource type that GetPrefab does not catch with a more
        /// specific check first.
        /// </summary>
        public GameObject           prefab_obstacle;
        public GameObject           prefab_buildingArea;

        public GameObject           prefab_farm;
        public GameObject           prefab_lantern;
        public GameObject           prefab_jackLantern;
        public GameObject           prefab_christmasTree;
        public GameObject           prefab_christmasBall;
        public GameObject           prefab_deadTree;
        public GameObject           prefab_gardenTree;
        public GameObject           prefab_stoneHeadge;
        public GameObject           prefab_waterColumn;
        public GameObject           prefab_magicTree;
        public GameObject           prefab_bees;
        public GameObject           prefab_beehives;
        public GameObject           prefab_fishnet;
        public GameObject           prefab_wharf;
        public GameObject           prefab_waterlily;
        public GameObject           prefab_portal;
        public GameObject           prefab_altar;
        public GameObject           prefab_castle;
        public GameObject           prefab_kraken;
        public GameObject           prefab_statue;
        public GameObject           prefab_cableway;
        public GameObject           prefab_fern;

        public GameObject           prefab_gremlin;
        public GameObject           prefab_chest;
        public GameObject           prefab_sleepyhead;
        public GameObject           prefab_sleepyhead2;
        public GameObject           prefab_troll ;
        public GameObject           prefab_troll2 ;
        public GameObject           prefab_ghost ;
        public GameObject           prefab_wolf ;
        public GameObject           prefab_idol ;
        public GameObject           prefab_bear ;
        public wqCustomClip         clip_fog_alpha;
        public wqCustomClip         clip_fog_scale;
        public GameObject           prefab_mantikora ;
        public GameObject           prefab_mummy;
        public GameObject           prefab_sphinks;
        public GameObject           prefab_yeti;
        public GameObject           prefab_cyclop;
        public GameObject           prefab_bogomol;
        public GameObject           prefab_iceman ;
        public GameObject           prefab_lohnes ;
        public GameObject           prefab_leon;
        public GameObject           prefab_ricar;
        public GameObject           prefab_robotblack;

        public GameObject           prefab_airballoon_basket;
        public GameObject           prefab_airballoon;
        public GameObject           prefab_head_sfinks;
        public GameObject           prefab_Holding_device;
        public GameObject           prefab_lapa_sfinks;
        public GameObject           prefab_observatory;
        public GameObject           prefab_ray_gun;
        public GameObject           prefab_sfinks;
        public GameObject           prefab_ship;
        public GameObject           prefab_tower;

        public GameObject           prefab_chest_product;
        public GameObject           prefab_chest_product2;
        public GameObject           prefab_platform_move;
        public GameObject           prefab_subway;
        public GameObject           prefab_tunnel_crash;
        public GameObject           prefab_shotgun;

        public GameObject           prefab_binoculars;
        public GameObject           prefab_bagpipes;
        public GameObject           prefab_cork_helmet;
        public GameObject           prefab_golden_plate;
        public GameObject           prefab_glass_ball;
        public GameObject           prefab_key;
        public GameObject           prefab_kilt;
        public GameObject           prefab_knights_hemlet;
        public GameObject           prefab_maliiski_shit;
        public GameObject           prefab_stone_with;
        public GameObject           prefab_sword;
        public GameObject           prefab_toothy_coral;

        public GameObject           prefab_balmoral;

        public GameObject           prefab_eaglenest;
        public GameObject           prefab_eagle;
        public GameObject           prefab_radiotower;
        public GameObject           prefab_coil;
        public GameObject           prefab_tent;
        public GameObject           prefab_dirfinder;
        public GameObject           prefab_meteoshield;
        public GameObject           prefab_powerhouse;
        public GameObject           prefab_boer;
        public GameObject           prefab_harvester;
        public GameObject           prefab_steamram;
        public GameObject           prefab_spybaloon;
        public GameObject           prefab_steamboat;
        public GameObject           prefab_superweapon;
        /// <summary>
        /// Emptied by ClearAll along with the other registries; LoadData does not add to it.
        /// </summary>
        public List<Fireman>        firemans;
        /// <summary>
        /// Halls registered by LoadData; CreateBuilding does not add to it.
        /// </summary>
        public List<BaseMapObject>  hallsList;
        /// <summary>
        /// Filled by ContainsQuestObject with the QuestObject components found under this
        /// transform, after its powerhouse overwrite. GetQuestObject and FindQuestObject read it.
        /// </summary>
        public QuestObject[]        questObject;
        public List<Obstacle>       questresurce;
        /// <summary>
        /// Set to true by ContainsQuestObject when it meets a quest object whose type is not
        /// Obj_powerhouse. Nothing here sets it back to false, ClearAll included.
        /// </summary>
        public bool                 QuestObjectContains = false;
        public int                  idcollectionitem = 0;

        /// <summary>
        /// Reset to 0 at the end of every LoadData.
        /// </summary>
        public int                  findCollectItems = 0;
        public  bool                showCollectItems = false;
        [SerializeField]
        GameObject UIBlockers;

        /// <summary>
        /// Tears down the map. Each registered object is deinitialised and destroyed, then the
        /// object, house, water column, hive, bee, nest, eagle, fireman and hall collections are
        /// emptied. questObject, QuestObjectContains and the counters keep their values until the
        /// next LoadData.
        /// </summary>
        public void ClearAll()
		{
            foreach (BaseObject obj in objectsList)
            {
                obj.DeInit(false, 0f);
                // DestroyImmediate removes the GameObject at once rather than at the end of the
                // frame. Because of this, a LoadData in the same frame does not find the old
                // objects among this transform's children.
                DestroyImmediate(obj.gameObject);
            }
            // The collections are cleared only after the loop, because changing objectsList while
            // a foreach walks it would throw.
            objectsList.Clear();
            housesList.Clear();
            waterColumnsList.Clear();
            beehivesList.Clear();
            beesList.Clear();
            eaglenestList.Clear();
            eagleList.Clear();
            firemans.Clear();
            hallsList.Clear();
        }

        /// <summary>
        /// Deinitialises each house without destroying it and without taking it out of housesList
        /// or objectsList.
        /// </summary>
        public void DeInitHouses()
        {
            foreach (House obj in housesList)
            {
                obj.DeInit(false, 0f);
            }
        }

        void Update()
        {
        }

            #region LOAD

            /// <summary>
            /// Rebuilds the map from saved records. For each record it places a prefab, copies the
            /// stored fields onto its BaseObject, calls Init and registers it. Objects are appended
            /// to whatever the registries already hold; nothing here empties them first.
            /// </summary>
            public void LoadData(List<LDObject> objects)
        {   
            // One Vector3 is reused for all records. As a struct it is copied into Instantiate, so
            // later changes do not move objects already placed.
            Vector3 v = Vector3.zero;
            BaseObject obj;
            foreach (LDObject lobj in objects)
            {
                v.x = lobj.pos_x;
                v.y = lobj.pos_y;
                // Depth is derived from height as z = this transform's z + y × 0.000001. For
                // example, with z = 0 and y = 250 the object gets z = 0.00025, so objects on
                // different rows get slightly different depths while staying near the manager's
                // plane.
                v.z = transform.position.z + v.y * 0.000001f;
                // The assignment compiles inside a foreach only because LDObject is a reference
                // type, so the converted type is also written back into the caller's record.
                lobj.type = GameConsts.UpdateObjType(lobj.type);    // для конвертации старых объектов в новые
                GameObject go = Instantiate(GetPrefab((ObjectType)lobj.type), v, Quaternion.identity);
                // Setting the parent keeps the world position given to Instantiate and makes the
                // object a child that ContainsQuestObject will find.
                go.transform.parent = transform;

                obj = go.GetComponent<BaseObject>();
                obj.ObjectID = lobj.id;
                obj.additionalInfo_1 = lobj.additionalInfo_1;
                obj.additionalInfo_2 = lobj.additionalInfo_2;
                obj.additionalInfo_3 = lobj.additionalInfo_3;
                // A missing spawn point becomes Vector3.zero; otherwise its x, y and z are copied
                // into a new vector.
                if (lobj.spawnPoint != null)
                    obj.spawnPoint = new Vector3(lobj.spawnPoint.x, lobj.spawnPoint.y, lobj.spawnPoint.z);
                else
                    obj.spawnPoint = Vector3.zero;
                // Resolves the stored path point id through PathGraph, so the path graph must
                // already be loaded.
                obj.ObjectPathPoint = PathGraph.I.GetPathPointById(lobj.object_pointId);

                // Init runs only after the ID, extra info, spawn point and path point are
                // assigned, so those values are in place when it executes.
                obj.Init((ObjectType)lobj.type);

                objectsList.Add(obj);
                // This six-way house test recurs in HandleWorkFinished and, by ObjectType, in
                // CreateBuilding. A new house kind has to be added to all of them and to
                // GetPrefab.
                if (obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse || obj.IsRailwHouse || obj.IsWorkshopHouse)
                {
                    housesList.Add(obj as House);

                    (obj as House).InitWorkers(null);
                    
                }
                if (obj.IsWaterColumn)
                {
                    waterColumnsList.Add(obj as WaterColumn);
                }
                // The ContainsKey check keeps the first hive for a key, so a duplicate key is
                // skipped rather than throwing from Dictionary.Add. The bees, nest and eagle
                // dictionaries below follow the same rule.
                if( obj.IsBeeHives && !beehivesList.ContainsKey(obj.additionalInfo_2))
                {
                    beehivesList.Add(obj.additionalInfo_2, obj as Beehives);  //добавляем в лист наш улей с прикрепленными к нему пчелами
                }          
                if( obj.IsObst_Bees && !beesList.ContainsKey(obj.additionalInfo_2))
                {
                    beesList.Add(obj.additionalInfo_2, obj as Bees); //добавляем в лист наших пчел
                }
                if (obj.IsEagleNest && !eaglenestList.ContainsKey(obj.additionalInfo_2))
                {
                    eaglenestList.Add(obj.additionalInfo_2, obj as EagleNest);  //добавляем в лист наше орлиное гнездо с прикрепленнным к нему орлом
                }
                if( obj.IsObst_Eagle && !eagleList.ContainsKey(obj.additionalInfo_2))
                {
                    eagleList.Add(obj.additionalInfo_2, obj as Eagle); //добавляем в лист нашего орла
                }
                if(obj.IsHall)
                {
                    hallsList.Add(obj as BaseMapObject);
                }
            }
            findCollectItems = 0;
            // Runs after the loop because it scans this transform's children, which now include
            // every object just loaded.
            ContainsQuestObject();
        }

        /// <summary>
        /// Maps an ObjectType to its prefab by testing type groups in a fixed order and returning
        /// on the first match. A type that belongs to several groups therefore gets the prefab of
        /// the earliest one. A type matched by no check gets prefab_baseObject.
        /// </summary>
        public GameObject GetPrefab(ObjectType objType)
        {
            if (GameConsts.IsHall(objType))
                return prefab_hall;
            if (GameConsts.IsHouse(objType))
                return prefabs_houses[ objType - ObjectType.Obj_House01 ];
            if (GameConsts.IsRailwHouse(objType))
                return prefabs_railwcarrierHouses[objType - ObjectType.Obj_Railwhouse01];
            if (GameConsts.IsWizardHouse(objType))
                return prefabs_wizardHouses[objType - ObjectType.Obj_WizardHouse01 ];
            if (GameConsts.IsFiremanHouse(objType))
                return prefabs_firemanHouses[objType - ObjectType.Obj_FiremanHouse01];
            if (GameConsts.IsHumoristHouse(objType))
                return prefabs_humoristHouses[objType - ObjectType.Obj_HumoristHouse01 ];
            if (GameConsts.IsWorkshopHouse(objType))
                return prefabs_workshopHouses[objType - ObjectType.Obj_WorkshopHouse01 ];
            // A production building whose subtype matches none of the four inner checks falls
            // through to the tests below.
            if (GameConsts.IsProductionBuilding(objType))
            {
                if (GameConsts.IsMill(objType))
                    return prefabs_mills[objType - ObjectType.Obj_Mill01 ];
                if (GameConsts.IsSawmill(objType))
                    return prefabs_sawmills[objType - ObjectType.Obj_Sawmill01 ];
                if (GameConsts.IsQuarry(objType))
                    return prefabs_quarries[objType - ObjectType.Obj_Quarry01 ];
                if (GameConsts.IsMine(objType))
                    return prefabs_mines[objType - ObjectType.Obj_Mine01 ];
            }

            if (GameConsts.IsFarm(objType))
                return prefab_farm;
            if (GameConsts.IsLantern(objType))
                return prefab_lantern;
            if (GameConsts.IsJackLantern(objType))
                return prefab_jackLantern;
            if (GameConsts.IsChristmasTree(objType))
                return prefab_christmasTree;
            if (GameConsts.IsChristmasBall(objType))
                return prefab_christmasBall;
            
            if (GameConsts.IsObst_Sleepyhead(objType))
            {
                // The exact Obst_Slepyhead type uses the first prefab, and any other type in the
                // sleepyhead group uses the second. The troll group below follows the same
                // pattern.
                if (objType == ObjectType.Obst_Slepyhead)
                    return prefab_sleepyhead;
                else
                    return prefab_sleepyhead2;
            }
            if (GameConsts.IsObst_Troll(objType))
            {
                if (objType == ObjectType.Obst_Troll)
                    return prefab_troll;
                else
                    return prefab_troll2;
            }
                
            if (GameConsts.IsObst_Ghost(objType))
                return prefab_ghost;
            if (GameConsts.IsObst_Wolf(objType))
                return prefab_wolf;
            if (GameConsts.IsObst_Idol(objType))
                return prefab_idol;
            if (GameConsts.IsObst_Bear(objType))
                return prefab_bear;

            if (GameConsts.IsObst_Mantikora(objType))
                return prefab_mantikora;
            if (GameConsts.IsObst_Mummy(objType))
                return prefab_mummy;
            if (GameConsts.IsObst_Sphinks(objType))
                return prefab_sphinks;
            if (GameConsts.IsObst_Yeti(objType))
                return prefab_yeti;
            if (GameConsts.IsObst_Cyclop(objType))
                return prefab_cyclop;
            if (GameConsts.IsObst_Bogomol(objType))
                return prefab_bogomol;
            if (GameConsts.IsObst_Iceman(objType))
                return prefab_iceman;
            if (GameConsts.IsObst_Ricar(objType))
                return prefab_ricar;
            if (GameConsts.IsObst_RobotBlack(objType))
                return prefab_robotblack;
            if (GameConsts.IsObst_Lohnes(objType))
                return prefab_lohnes;
            if (GameConsts.IsObst_Leon(objType))
                return prefab_leon;

            if (GameConsts.IsAirballoonBasket(objType))
                return prefab_airballoon_basket;
            if (GameConsts.IsAirballoon(objType))
                return prefab_airballoon;
            if (GameConsts.IsHeadSfinks(objType))
                return prefab_head_sfinks;
            if (GameConsts.IsHoldingDevice(objType))
                return prefab_Holding_device;
            if (GameConsts.IsLapaSfinks(objType))
                return prefab_lapa_sfinks;
            if (GameConsts.IsRadiotower(objType))
                return prefab_radiotower;
            if (GameConsts.IsSuperweapon(objType))    
                return prefab_superweapon;
            if (GameConsts.IsTent(objType))
                return prefab_tent;
            if (GameConsts.IsDirfinder(objType))
                return prefab_dirfinder;
            if (GameConsts.IsMeteoshield(objType))
                return prefab_meteoshield;
           
            if (GameConsts.IsPowerhouse(objType))
                return prefab_powerhouse;
            if (GameConsts.IsBoer(objType))
                return prefab_boer;
            if (GameConsts.IsHarvester(objType))    
                return prefab_harvester;
            if (GameConsts.IsSteamram(objType))    
                return prefab_steamram;
            if (GameConsts.IsSpybaloon(objType))    
                return prefab_spybaloon;
            if (GameConsts.IsSteamboat(objType))    
                return prefab_steamboat;
            if (GameConsts.IsObservatory(objType))
                return prefab_observatory;
            if (GameConsts.IsRayGun(objType))
                return prefab_ray_gun;
            if (GameConsts.IsSfinks(objType))
                return prefab_sfinks;
            if (GameConsts.IsShip(objType))
                return prefab_ship;
            if (GameConsts.IsTower(objType))
                return prefab_tower;
            
            
            
            if (GameConsts.IsChestProduct(objType))
                return prefab_chest_product;

            // Any obstacle or resource type not caught above stops here. The checks further down
            // therefore only decide types outside those two groups.
            if (GameConsts.IsObstacle(objType) || GameConsts.IsResource(objType))
            {
                return prefab_obstacle;
            }
            if (objType == ObjectType.Obj_BuildingPlace)
                return prefab_buildingArea;

            if (GameConsts.IsDeadTree(objType))
                return prefab_deadTree;
            if (GameConsts.IsGardenTree(objType))
                return prefab_gardenTree;
            if (GameConsts.IsStoneheadge(objType))
                return prefab_stoneHeadge;
            if (GameConsts.IsWaterColumn(objType))
                return prefab_waterColumn;
            if (GameConsts.IsMagicTree(objType))
                return prefab_magicTree;
            if (GameConsts.IsObst_Bees(objType))
                return prefab_bees;
            if (GameConsts.IsBeeHives(objType))
                return prefab_beehives;
            if (GameConsts.IsEagleNest(objType))                
                return prefab_eaglenest;
            if (GameConsts.IsObst_Eagle(objType))
                return prefab_eagle;
            if (GameConsts.IsFishNet(objType))
                return prefab_fishnet;
            if (GameConsts.IsTower(objType))
                return prefab_tower;
            if (GameConsts.IsCastle(objType))
                return prefab_castle;
            if (GameConsts.IsWharf(objType))
                return prefab_wharf;
            if (GameConsts.IsWaterlily(objType))
                return prefab_waterlily;
            if (GameConsts.IsPortal(objType))
                return prefab_portal;
            if (GameConsts.IsCableway(objType))
                return prefab_cableway;
            if (GameConsts.IsAltar(objType))
                return prefab_altar;
            if (GameConsts.IsStatue(objType))
                return prefab_statue;
            
            if (objType == ObjectType.kObject_Enemy_Gremlin)
                return prefab_gremlin;
            if ( objType == ObjectType.kObject_Enemy_Chest)
                return prefab_chest;
            if (GameConsts.IsPlatformMove(objType))
                return prefab_platform_move;
            if (GameConsts.IsSubway(objType))
                return prefab_subway;
            if (GameConsts.IsTunnelCrash(objType))
                return prefab_tunnel_crash;
            if (GameConsts.IsBagpipes(objType))
                return prefab_bagpipes;
            if (GameConsts.IsBalmoral(objType))
                return prefab_balmoral;
            if (objType == ObjectType.Coll_binoculars)
                return prefab_binoculars;
           
            if (GameConsts.IsCork_helmet(objType))
                return prefab_cork_helmet;
            if (GameConsts.IsGolden_plate(objType))
                return prefab_golden_plate;
            if (GameConsts.IsGlass_ball(objType))
                return prefab_glass_ball;
            if (GameConsts.IsKeycol(objType))
                return prefab_key;
            if (GameConsts.IsKilt(objType))
                return prefab_kilt;
           
            if (GameConsts.IsKnights_hemlet(objType))
                return prefab_knights_hemlet;
            if (GameConsts.IsMaliiski_shit(objType))
                return prefab_maliiski_shit;
            if (GameConsts.IsStone_with(objType))
                return prefab_stone_with;
            if (GameConsts.IsSwordcol(objType))
                return prefab_sword;
            if (GameConsts.IsToothy_coral(objType))
                return prefab_toothy_coral;
            if (objType == ObjectType.Coll_shotgun)
                return prefab_shotgun;

            return prefab_baseObject;
		}

        #endregion



        #region WORK

        /// <summary>
        /// For each given house that can reach the target, stores its path as the key and the house
        /// as the value. Houses with no route are left out, so the result may be empty.
        /// </summary>
        Dictionary<PathInfo, House> GetHousesWithPathesTo(BaseObject target, List<House> houses, bool ignoreObstacles = false)
        {
            Dictionary<PathInfo, House> res = new Dictionary<PathInfo, House>();

            // Null stands for all registered houses.
            if (houses == null)
                houses = housesList;

            foreach (House house in houses)
            {
                PathInfo path = null;
                // When the target is the house itself, a one-point path of length 1 is built
                // directly instead of asking PathGraph for a route from a point to itself.
                if (house == target)
                {
                    path = new PathInfo();
                    path.Add(target.ObjectPathPoint);
                    path.length = 1;
                }
                else
                    path = PathGraph.I.CalculatePath(house.ObjectPathPoint, target.ObjectPathPoint, ignoreObstacles);
                // The length is a float, so it is compared with the no-way marker through
                // Mathf.Approximately rather than with ==.
                if (!Mathf.Approximately(path.length, PathPointToFind.PNT_NO_WAY))
                    res.Add(path, house);
            }

            return res;
        }

        /// <summary>
        /// Получить список домов с дорогой для их работников до цели.
        /// </summary>
        /// <param name="objToWork">Цель. Куда требуется дорога.</param>
        /// <param name="neededHouseTypes">Типы домов, от которых дорога нужна.</param>
        /// <returns>Ключ - путь от данного дома до цели. Значение - в каком доме стоит искать рабочего.</returns>
        public Dictionary<PathInfo, House> GetPathesToPerformAction(BaseObject objToWork, List<ResourceType> neededHouseTypes, bool ignoreObstacles)
        {
            // Builds one combined dictionary across all requested house types; an empty type list
            // gives an empty result.
            Dictionary<PathInfo, House> resDict = new Dictionary<PathInfo, House>();

            foreach (ResourceType curHouseType in neededHouseTypes)
            {
                // A house qualifies when its workerType equals the requested ResourceType.
                List<House> housesForCurType = housesList.Where(a => a.workerType == curHouseType).ToList();
                // Results for each type are merged with Dictionary.Add, which throws
                // ArgumentException if a path key is already present.
                GetHousesWithPathesTo(objToWork, housesForCurType, ignoreObstacles).Do(a => resDict.Add(a.Key, a.Value));
            }

            return resDict;
        }

        /// <summary>
        /// Есть ли путь для указанного количества работников.
        /// </summary>
        /// <param name="objToWork">Объект до которого нужно путь.</param>
        /// <param name="workersAmount">Требуемое количество работников.</param>
        /// <returns>true - если требуемое количество работников можно собрать с дорогой.</returns>
        public bool PathExists(BaseObject objToWork, ResourcesAmount workersAmount)
        {
            // Obstacles are not ignored here, so only houses with an open route count.
            Dictionary<PathInfo, House> pathes = GetPathesToPerformAction(objToWork, workersAmount.WorkersTypes, false);
            ResourcesAmount workers = new ResourcesAmount();
            // Sums workersCount of the reachable houses per worker type. For example, if three
            // workers of one type are needed and the reachable houses hold 2 and 1, the sum is 3,
            // and IsEnoughWorkers compares these sums against the requirement.
            pathes.Values.Do(a => workers[a.workerType] += a.workersCount);

            return workers.IsEnoughWorkers(workersAmount);
        }
        
        /// <summary>
        /// Applies the effect of a finished action on obj. The action checks below are separate
        /// ifs, not a chain, so Act_Res_Take runs both the removal block and the product block.
        /// In-place kinds change state and stay registered; other kinds are replaced through
        /// CreateBuilding.
        /// </summary>
        public void HandleWorkFinished(BaseMapObject obj, ActionType action)
		{
            // обработка наград и штрафов
            ResourcesAmount reward = GameLogicManager.I.GetReward(action, obj);
            // Taking from a hall does not remove it. A sound plays, and the action amount with
            // workers reset is first decreased, with obj passed along, and then added back to the
            // player.
            if (obj.IsHall && action == ActionType.Act_Res_Take)
            {
                if (obj.IsHall)
                    AudioManager.I.PlaySound(AudioClipId.sound_hall);
                Player.I.DecreaseResources(GameLogicManager.I.GetResourcesAmountForAction(action, obj).ResetWorkers(), obj);
                Player.I.AddResources(GameLogicManager.I.GetResourcesAmountForAction(action, obj).ResetWorkers());
                reward = null;
            }
            else
            {
                reward = GameLogicManager.I.GetReward(action, obj);
            }

            // Removing an obstacle or taking a resource tears the target down unless it is a hall;
            // halls were handled above.
            if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
            {
                if (!obj.IsHall)
                {
                    // Called before DeInit, so game logic sees the object while it is still
                    // initialised and still in objectsList.
                    GameLogicManager.I.BeforeObjectDestroyed(obj);

                    // A fern is told it is being destroyed, is opened and stays in the list. Any
                    // other object leaves the list only if DeInit returns true.
                    if (obj.IsFern)
                        (obj as Obstacle).FernOpened();
                    if (!obj.IsFern && obj != null && obj.DeInit(true, .01f))
                        objectsList.Remove(obj);
                    
                }
                
            }

            // Taking a product sets the reward from the creator type, and altar products use
            // GetAltarReward on the product's own type. The cast assumes every non-hall target of
            // Act_Res_Take is an Obstacle; for any other type, as yields null and reading creator
            // throws NullReferenceException.
            if (action == ActionType.Act_Res_Take && !obj.IsHall && (obj as Obstacle).creator != ObjectType.Obj_None)
            {
                //взять продукт
                if ((obj as Obstacle).creator == ObjectType.Obj_Altar)
                {
                    reward = ObjectsDataManager.I.GetAltarReward(obj.ObjectType);
                }
                else
                {
                    reward = ObjectsDataManager.I.GetReward((obj as Obstacle).creator, ActionType.Act_Res_Product);
                }
            }

            // Demolishing turns a building back into an empty building place. It is taken out of
            // housesList and objectsList and deinitialised, and a building-place object takes over
            // its position, ID and path point.
            if (action == ActionType.Act_Obj_Demolish)
            {
                GameLogicManager.I.BeforeObjectDestroyed(obj);
                if (obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse || obj.IsRailwHouse || obj.IsWorkshopHouse)
                    housesList.Remove(obj as House);
                objectsList.Remove(obj);
                obj.DeInit(true, 0f);
                // CreateBuilding reads position, ID and path point from obj, so obj is still
                // passed after DeInit.
                CreateBuilding(obj, ObjectType.Obj_BuildingPlace);

            }

            // An upgrade either advances the object's own state, keeping the same instance as
            // obj_new, or replaces it with the type from GameConsts.GetUpgradeType.
            if (action == ActionType.Act_Obj_Upgrade)
            {
                // Обновление объекта

                BaseMapObject obj_new = null;
                if (obj.IsFarm)
                {
                    obj_new = obj;
                    (obj as Farm).Restore();
                }
                else if (obj.IsGardenTree)
                {
                    obj_new = obj;
                    (obj as GardenTree).SetState(GardenTree.State.tree);
                }
                else if (obj.IsJackLantern)
                {
                    (obj as JackLantern).SetState(JackLantern.State.tree); 
                    obj_new = obj;
                }
                else if (obj.IsChristmasTree)
                {
                    (obj as ChristmasTree).SetState(ChristmasTree.State.tree);
                    obj_new = obj;
                }
                else if (obj.IsChristmasBall)
                {
                    (obj as ChristmasBall).SetState(ChristmasBall.State.tree);
                    obj_new = obj;
                }
                else if (obj.IsAirballoonBasket || obj.IsAirballoon ||  obj.IsHeadSfinks || obj.IsHoldingDevice
                      || obj.IsLapaSfinks || obj.IsObservatory || obj.IsRayGun || obj.IsSfinks
                      || obj.IsShip || obj.IsTower || obj.IsRadiotower || obj.IsDirfinder || obj.IsMeteoshield
                      || obj.IsPowerhouse || obj.IsBoer || obj.IsHarvester || obj.IsSteamram || obj.IsSpybaloon || obj.IsSteamboat || obj.IsTent  || obj.IsSuperweapon)
                {
                    if ((obj as QuestObject).state == QuestObject.State.stage2 && obj.ObjectType == ObjectType.Obj_steamram)
                    {
                        (obj as QuestObject).SetNextState();
                        obj_new = obj;
                    }

                    else
                    { 
                        (obj as QuestObject).SetNextState();
                        obj_new = obj;
                    }
                }

                else if (obj.IsTunnelCrash)
                {
                    (obj as TunnelCrash).SetState(TunnelCrash.State.stage2, true);
                    obj_new = obj;
                }

                else if (obj.IsSubway)
                {
                    (obj as Subway).SetState(Subway.State.stage2, true);
                    obj_new = obj;
                }
                else if (!obj.IsPlatformMove)
                {
                    // GetUpgradeType supplies the replacement type. The old object is
                    // deinitialised and unregistered before CreateBuilding registers the new one
                    // under the same ID.
                    ObjectType newType = GameConsts.GetUpgradeType(obj.ObjectType);
                    obj.DeInit(true, 0f);
                    objectsList.Remove(obj);
                    obj_new = CreateBuilding(obj, newType);
                    // The test uses the old object's kind. CreateBuilding has already added the
                    // new house to housesList, so only the old one is removed here, after
                    // InitWorkers has read from it.
                    if (obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse || obj.IsRailwHouse || obj.IsWorkshopHouse)
                    {
                        (obj_new as House).InitWorkers(obj as House);
                        housesList.Remove(obj as House);
                        if (obj.IsHouse)
                        {
                            // Each counter increment is saved at once through PlayerProfile; for
                            // example, upgrading a plain house raises WorkerFullCount by one and
                            // saves.
                            Player.I.WorkerFullCount ++;
                            PlayerProfile.I.Save();
                        }
                            
                        if (obj.IsHumoristHouse)
                        {
                            Player.I.HumoristFullCount ++;
                            PlayerProfile.I.Save();
                        }
                            
                        if (obj.IsWizardHouse)
                        {
                            Player.I.WizardFullCount ++;
                            PlayerProfile.I.Save();
                        }
                            
                        if(obj.IsWorkshopHouse)
                        {
                            Player.I.HumoristFullCount ++;
                            Player.I.RobotworkFullCount ++;
                            PlayerProfile.I.Save();

                        }
                    }
                    else if (obj.IsMill || obj.IsMine || obj.IsSawmill || obj.IsQuarry)
                    {
                        (obj_new as ProductionBuilding).spawnPoint = obj.spawnPoint;
                        (obj_new as ProductionBuilding).product = (obj as ProductionBuilding).product;
                        if ((obj_new as ProductionBuilding).product != null)
                            (obj_new as ProductionBuilding).product.transform.parent = (obj_new as ProductionBuilding).transform;
                    }
                }
                // Runs for every upgrade branch with the resulting object.
                GameLogicManager.I.AfterObjectCreated(obj_new);
            }

            // Acr_Obj_Enable switches a jack lantern or Christmas tree to enable, or opens a chest
            // product; any other kind is left unchanged.
            if (action == ActionType.Acr_Obj_Enable)
            {
                if (obj.IsJackLantern)
                {
                    (obj as JackLantern).SetState(JackLantern.State.enable);
                    GameLogicManager.I.AfterObjectCreated(obj);
                }
                if (obj.IsChristmasTree)
                {
                    (obj as ChristmasTree).SetState(ChristmasTree.State.enable);
                    GameLogicManager.I.AfterObjectCreated(obj);
                }
                if ( obj.IsChestProduct)
                {
                    (obj as ChestProduct).SetState(ChestProduct.State.open);
                    GameLogicManager.I.AfterObjectCreated(obj);
                }
            }

            // Building either restores an existing object in place or, in the final case, replaces
            // a building place with the type it was set to build.
            if (action == ActionType.Act_Obj_Build)
			{
                // Строительство объекта
                BaseMapObject obj_new = null;

                if (obj.IsDeadTree)
                {
                    obj_new = obj;
                    (obj as DeadTree).Restore();
                }
                else if (obj.IsGardenTree)
                {
                    obj_new = obj;
                    (obj as GardenTree).SetState(GardenTree.State.sprout);
                }
                else if (obj.IsStoneheadge)
                {
                    obj_new = obj;
                    (obj as Stoneheadge).Restore();
                }
                else if (obj.IsMagicTree)
                {
                    obj_new = obj;
                    (obj as MagicTree).Restore();
                }
                else if (obj.IsWaterColumn)
                {
                    obj_new = obj;
                    (obj as WaterColumn).Restore();
                }
                else if (obj.IsBeeHives)
                {
                    obj_new = obj;
                    (obj as Beehives).Restore();
                    // Rebuilding a hive also tears down the bees stored under the same
                    // additionalInfo_2. They are hidden, DeInit(true, 12f) is called, and they
                    // leave objectsList only if DeInit returns true; their beesList entry stays.
                    if (beesList.ContainsKey(obj.additionalInfo_2))  
                    {
                        beesList[obj.additionalInfo_2].HideBees();
                        if (beesList[obj.additionalInfo_2].DeInit(true, 12f))
                            objectsList.Remove(beesList[obj.additionalInfo_2]); 
                    }    
                }
                else if (obj.IsEagleNest)
                {
                    obj_new = obj;
                    (obj as EagleNest).Restore();
                    // Same handling as for hives: the eagle under the nest's key is hidden,
                    // deinitialised, and leaves objectsList only if DeInit returns true.
                    if (eagleList.ContainsKey(obj.additionalInfo_2))  
                    {
                        eagleList[obj.additionalInfo_2].HideEagle();
                        if (eagleList[obj.additionalInfo_2].DeInit(true, 12f)) 
                            objectsList.Remove(eagleList[obj.additionalInfo_2]);
                    }    
                }
                else if (obj.IsFishNet)
                {
                    obj_new = obj;
                    (obj as FishNet).Restore();
                }
                else if (obj.IsTower)
                {
                    obj_new = obj;
                    (obj as Tower).Restore();
                }
                else if (obj.IsWharf)
                {
                    obj_new = obj;
                    (obj as Wharf).Restore();
                }
                else if (obj.IsPortal)
                {
                    (obj as Portal).Activate();
                    obj_new = obj;
                }
                else if (obj.IsCableway)
                {
                    obj_new = obj;
                    (obj as Cableway).Restore();
                }
                else if (obj.IsAltar)
                {
                    obj_new = obj;
                    (obj as Altar).Restore();
                }
                else if (obj.IsStatue)
                {
                    obj_new = obj;
                    (obj as Statue).Restore();
                }
                else if (obj.IsCastle)
                {
                    obj_new = obj;
                    (obj as Castle).Restore();
                }
                else if (obj.IsLantern)
                {
                    obj_new = obj;
                    (obj as Lantern).Restore();
                }
                else if (obj.IsJackLantern)
                {
                    JackLantern jlantern = obj as JackLantern;
                    // A jack lantern in the bed state sprouts, one in the tree state becomes
                    // enabled, and any other state is left as is. The Christmas tree below follows
                    // the same rule, while the Christmas ball only goes from bed to sprout.
                    if (jlantern.state == JackLantern.State.bed)
                        jlantern.SetState(JackLantern.State.sprout);
                    else if (jlantern.state == JackLantern.State.tree)
                        jlantern.SetState(JackLantern.State.enable);
                    obj_new = obj;
                }
                else if (obj.IsChristmasTree)
                {
                    ChristmasTree xTree = obj as ChristmasTree;
                    if (xTree.state == ChristmasTree.State.bed)
                        xTree.SetState(ChristmasTree.State.sprout);
                    else if (xTree.state == ChristmasTree.State.tree)
                        xTree.SetState(ChristmasTree.State.enable);
                    obj_new = obj;
                }
                else if (obj.IsChristmasBall)
                {
                    ChristmasBall xBall = obj as ChristmasBall;
                    if (xBall.state == ChristmasBall.State.bed)
                        xBall.SetState(ChristmasBall.State.sprout);
                    obj_new = obj;
                }
                else if (obj.IsTunnelCrash)
                {
                    (obj as TunnelCrash).SetState(TunnelCrash.State.stage3, true);
                    obj_new = obj;
                }
                else if (obj.IsSubway)
                {
                    (obj as Subway).SetState(Subway.State.stage3, true);
                    obj_new = obj;
                }
                else if (!obj.IsPlatformMove)
                {
                    // The final case treats obj as a BuildingArea and builds its objToBuild type.
                    // obj must be a BuildingArea, since as otherwise yields null and reading
                    // objToBuild throws.
                    ObjectType newType = (obj as BuildingArea).objToBuild;
                    obj.DeInit(true, 0f);
                    objectsList.Remove(obj);
                    obj_new = CreateBuilding(obj, newType);
                    // CreateBuilding does not copy spawnPoint, so it is carried over here.
                    obj_new.spawnPoint = obj.spawnPoint;
                    // Here the kind of the new object decides, since the old one is a building
                    // place. New houses are already in housesList through CreateBuilding.
                    if (obj_new.IsHouse || obj_new.IsFiremanHouse || obj_new.IsWizardHouse || obj_new.IsHumoristHouse || obj_new.IsRailwHouse || obj_new.IsWorkshopHouse)
                    {
                        (obj_new as House).InitWorkers(obj as House);
                        reward = null;
                        if (obj_new.IsHumoristHouse)
                        {
                            Player.I.HumoristFullCount ++;
                            PlayerProfile.I.Save();
                        }
                            
                        if (obj_new.IsWizardHouse)
                        {
                            Player.I.WizardFullCount ++;
                            PlayerProfile.I.Save();
                        }
                           
                        if (obj_new.IsWorkshopHouse)
                        {
                            Player.I.HumoristFullCount ++;
                            Player.I.RobotworkFullCount ++;
                            PlayerProfile.I.Save();
                        }
                    }
                }
                // As with upgrades, game logic is told about the resulting object.
                GameLogicManager.I.AfterObjectCreated(obj_new);
            }

            if (action == ActionType.Act_Obj_Work)
            {
                // Finishing work on a farm reinitialises it through InitFarm; work on any other
                // kind has no effect here.
                if (obj.IsFarm)
                {
                    reward = null;
                    (obj as Farm).InitFarm();
                } 
            }

        }

        public void HandleWorkStarted(BaseMapObject obj, ActionType action)
        {
            if (action == ActionType.Act_Obj_Upgrade || action == ActionType.Act_Obj_Build)
            {
                if (obj.IsDeadTree)
                {

                }
                else if (obj.IsFarm)
                {

                }
            }
        }

        // Создание объекта на месте другого
        BaseMapObject CreateBuilding(BaseObject insteadOf, ObjectType objType)
		{
			// Instantiates objType at insteadOf's world position, parents it here, and gives it
			// insteadOf's ObjectID and path point before Init. spawnPoint and the additionalInfo
			// fields are not copied, and the old object is not removed from any list here; callers
			// handle both.
			GameObject go = Instantiate<GameObject>(
				GetPrefab(objType), insteadOf.transform.position, Quaternion.identity );
			go.transform.parent = transform;

			BaseObject obj = go.GetComponent<BaseObject>();
			// Reusing the ID keeps GetObjectById lookups pointing at the replacement once the old
			// object is gone from objectsList.
			obj.ObjectID = insteadOf.ObjectID;
			obj.ObjectPathPoint = insteadOf.ObjectPathPoint;
			obj.Init(objType);
			objectsList.Add( obj );
			// House membership is decided by objType here, matching the six kinds tested by the
			// object flags elsewhere.
			if (GameConsts.IsHouse(objType)
				|| GameConsts.IsFiremanHouse(objType)
				|| GameConsts.IsWizardHouse(objType)
				|| GameConsts.IsHumoristHouse(objType)
				|| GameConsts.IsRailwHouse(objType)
				|| GameConsts.IsWorkshopHouse(objType))
			{
				housesList.Add(obj as House);
			}
            // Returns null if the new object's BaseObject component is not a BaseMapObject.
            return obj as BaseMapObject;
        }

		void OnBGColliderClicked()
		{
			// Clicking the background clears the current selection in game logic.
			GameLogicManager.I.ResetSelectedObject();
		}

        public BaseObject GetObjectById(int id)
        {
            // Returns the first object with this ID, or null when none matches.
            return objectsList.FirstOrDefault(a => a.ObjectID == id);
         }

        #endregion
        /// <summary>
        /// Collects the QuestObject components under this transform into questObject and sets
        /// QuestObjectContains when a non-powerhouse one is present.
        /// </summary>
        public void ContainsQuestObject()
        {

            QuestObject[] questObj = gameObject.GetComponentsInChildren<QuestObject>();

            for (int i = 0; i < questObj.Length; i++)
            {
                if (questObj[i].GetComponent<QuestObject>().ObjectType == ObjectType.Obj_powerhouse)
                {
                    // A powerhouse entry is overwritten by its left neighbour, or by its right one
                    // if it is first. For example, [powerhouse, A, B] becomes [A, A, B] and [A,
                    // powerhouse] becomes [A, A], while a lone powerhouse stays.
                    if (i > 0)
                    {
                        questObj[i] = questObj[i - 1];
                        continue;
                    }
                    else if (i + 1 < questObj.Length)
                    {
                        questObj[i] = questObj[i + 1];
                        continue;
                    }
                }

                else
                {
                    QuestObjectContains = true;
                }
            }

            if (questObj != null)
            {
                questObject = questObj;
                Obstacle[] questSource = gameObject.GetComponentsInChildren<Obstacle>();
                for (int i = 0; i < questSource.Length; i++)
                {
                    if (questSource[i].ObjectType == ObjectType.Obst_Coil || questSource[i].ObjectType == ObjectType.Obst_Metalcoil || questSource[i].ObjectType == ObjectType.Obst_Scrapmetal || questSource[i].ObjectType == ObjectType.Obst_Cart || questSource[i].ObjectType == ObjectType.Obj_chest_product2)
                    {
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }

            }

        }

        /// <summary>
        /// Returns the first entry of questObject. ContainsQuestObject must have filled it with at
        /// least one object, or indexing throws.
        /// </summary>
        public QuestObject GetQuestObject(int idResource)
        {

            return questObject[0];
        }

        /// <summary>
        /// Scans questObject in order and returns the first entry of the given type, or null.
        /// Because of the overwrite in ContainsQuestObject, Obj_powerhouse is only found when it
        /// had no neighbour to be replaced by.
        /// </summary>
        public QuestObject FindQuestObject(ObjectType objType)
        {

            for (int i = 0; i < questObject.Length; i++)
            {
                if (questObject[i].ObjectType == objType)
                    return questObject[i];
            }
            return null;
        }

        /// <summary>
        /// Coroutine to be run through StartCoroutine. It waits four seconds of scaled time, then
        /// advances one to its next quest state, so one must be a QuestObject.
        /// </summary>
        IEnumerator TimeToFinalStage(BaseMapObject one, BaseMapObject two)
        {
            yield return new WaitForSeconds(4f);
            (one as QuestObject).SetNextState();
            two = one;
        }
    }
}
