/*
 * Pure, stateless lookups over the ObjectType, ActionType, TaskType and AchievementType enums.
 * Small predicates classify an object type by comparing it with one or a few named members. Larger
 * predicates such as IsObstacle and IsProductionBuilding are built by OR-ing the small ones.
 * GetUpgradeType uses those predicates to decide whether a type belongs to a levelled family, then
 * derives the next level from the member's name. Separate switch tables give each action a
 * duration and map object types, tasks and achievements to key strings. Nothing is cached or
 * shared between calls, so the methods can be called in any order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;

namespace TimeManagerEngine
{
    /// <summary>
    /// Holds only static methods and no fields, so every result depends only on the argument and on
    /// the enum declarations. Renaming or reordering enum members can change results here without
    /// any edit to this class, because IsHouse compares underlying values and IsResource and
    /// GetUpgradeType work on member names.
    /// </summary>
    public static class GameConsts
	{

		/// <summary>
		/// Returns the configured duration for one kind of action as a float through a plain
		/// switch. Any ActionType value without a case, including members added to the enum later,
		/// falls through to 0 rather than throwing. Callers that wait on or divide by this value
		/// therefore have to handle a zero duration.
		/// </summary>
		public static float GetActionTime(ActionType act)
        {
            switch (act)
            {
                // Acts Act_Obj_Build, Act_Obj_Upgrade, Act_Obj_Demolish and Acr_Obj_Enable each
                // have their own case with the value 5. Changing one of them leaves the others as
                // they are.
                case ActionType.Act_Obj_Build: return 5;
                case ActionType.Act_Obj_Upgrade: return 5;
                // Act_Obj_Work and Act_Obst_Remove both take 3.
                case ActionType.Act_Obj_Work: return 3;
                case ActionType.Act_Obj_Demolish: return 5;
                // The only fractional duration in the table, 0.1, so callers should not assume
                // whole-number times.
                case ActionType.Act_Res_Take: return 0.1f;
                case ActionType.Act_Obst_Remove: return 3;
                // The longest listed time, 20, which is four times the build and upgrade time of
                // 5.
                case ActionType.Act_Obj_SpeedUpProduction: return 20;
                case ActionType.Acr_Obj_Enable: return 5;
            }
            // Reached by every ActionType value without a case above. The switch has no default
            // branch, so this return is what makes every path return a value.
            return 0;
        }

        //Список базовых обьектов
        public static bool IsBuildingPlace(ObjectType objType) => objType == ObjectType.Obj_BuildingPlace;
        /// <summary>
        /// Unlike its sibling predicates, this one tests a numeric range, so it depends on
        /// declaration order. Every ObjectType whose underlying value lies between Obj_House01 and
        /// Obj_House03 inclusive counts as a house. A member inserted between those two in the enum
        /// would silently become a house here, and GetUpgradeType would then run its name-based
        /// level search on it.
        /// </summary>
        public static bool IsHouse(ObjectType objType) => objType >= ObjectType.Obj_House01 && objType <= ObjectType.Obj_House03;
        /// <summary>
        /// These house families each test exactly three members, suffixes 01 to 03, by equality, so
        /// they do not depend on enum order. GetUpgradeType relies on that two-digit suffix to find
        /// the next level of each family.
        /// </summary>
        public static bool IsRailwHouse(ObjectType objType) => objType == ObjectType.Obj_Railwhouse01 || objType == ObjectType.Obj_Railwhouse02 || objType == ObjectType.Obj_Railwhouse03;
        public static bool IsFiremanHouse(ObjectType objType) => objType == ObjectType.Obj_FiremanHouse01 || objType == ObjectType.Obj_FiremanHouse02 || objType == ObjectType.Obj_FiremanHouse03;
        public static bool IsWizardHouse(ObjectType objType) => objType == ObjectType.Obj_WizardHouse01 || objType == ObjectType.Obj_WizardHouse02 || objType == ObjectType.Obj_WizardHouse03;
        public static bool IsHumoristHouse(ObjectType objType) => objType == ObjectType.Obj_HumoristHouse01 || objType == ObjectType.Obj_HumoristHouse02 || objType == ObjectType.Obj_HumoristHouse03;
        public static bool IsWorkshopHouse(ObjectType objType) => objType == ObjectType.Obj_WorkshopHouse01 || objType == ObjectType.Obj_WorkshopHouse02 || objType == ObjectType.Obj_WorkshopHouse03;

        /// <summary>
        /// The mill, sawmill, quarry and mine predicates below each cover levels 01 to 03.
        /// IsProductionBuilding combines them with Ischestcollect.
        /// </summary>
        public static bool IsMill(ObjectType objType) => objType == ObjectType.Obj_Mill01 || objType == ObjectType.Obj_Mill02 || objType == ObjectType.Obj_Mill03;
        public static bool IsSawmill(ObjectType objType) => objType == ObjectType.Obj_Sawmill01 || objType == ObjectType.Obj_Sawmill02 || objType == ObjectType.Obj_Sawmill03;
        public static bool IsQuarry(ObjectType objType) => objType == ObjectType.Obj_Quarry01 || objType == ObjectType.Obj_Quarry02 || objType == ObjectType.Obj_Quarry03;
        public static bool IsMine(ObjectType objType) => objType == ObjectType.Obj_Mine01 || objType == ObjectType.Obj_Mine02 || objType == ObjectType.Obj_Mine03;
        /// <summary>
        /// The only family here with four members. GetUpgradeType handles farms before every other
        /// case and maps any farm back to Obj_Farm01 instead of to the next number.
        /// </summary>
        public static bool IsFarm(ObjectType objType) => objType == ObjectType.Obj_Farm01 || objType == ObjectType.Obj_Farm02 || objType == ObjectType.Obj_Farm03 || objType == ObjectType.Obj_Farm04;

        /// <summary>
        /// Union of the Obst_ family predicates in this class plus IsObst_Food and IsObst_Gem. The
        /// || operators short-circuit, so evaluation stops at the first predicate that returns
        /// true; order affects only speed, never the result. A new obstacle predicate counts here
        /// only once it is added to this expression. IsObst_Bees and IsObst_Eagle are defined below
        /// but are not part of it, so IsObstacle returns false for those members.
        /// </summary>
        public static bool IsObstacle(ObjectType objType) => IsObst_Bridge(objType) || IsObst_Pit(objType) || IsObst_Stone(objType) || IsObst_Swamp(objType) || IsObst_Wood(objType) || 
               IsObst_Coil(objType) || IsObst_Barrel(objType) || IsObst_Cart(objType) || 
               IsObst_Scrapmetal(objType) || IsObst_Electro(objType) || IsObst_Metalcoil(objType) || IsObst_Sleepyhead(objType) || 
               IsObst_Troll(objType) || IsObst_Waterlily(objType) || IsObst_Fern(objType) || IsObst_Ghost(objType) || IsObst_Wolf(objType) || IsObst_Idol(objType) ||
               IsObst_Bear(objType) || IsObst_Mantikora(objType) || IsObst_Mummy(objType) || IsObst_Sphinks(objType) || IsObst_Yeti(objType) || IsObst_Cyclop(objType) ||
               IsObst_Bogomol(objType) || IsObst_Iceman(objType) || IsObst_Leon(objType) || IsObst_Lohnes(objType) || IsObst_Ricar(objType) || IsObst_RobotBlack(objType) ||
               IsObst_Food(objType) || IsObst_Gem(objType) || IsObst_Shotgun(objType) || IsObst_Binoculars(objType) || IsObst_bagpipes(objType) || 
               IsObst_cork_helmet(objType) || IsObst_golden_plate(objType) || IsObst_glass_ball(objType) || IsObst_key(objType) || IsObst_kilt(objType) || 
               IsObst_knights_hemlet(objType) || IsObst_maliiski_shit(objType) || IsObst_stone_with(objType) || IsObst_Sword(objType) || IsObst_toothy_coral(objType) || IsObst_balmoral(objType);

        /// <summary>
        /// Classifies by name rather than by value. Any ObjectType member whose name starts with
        /// Res_ counts, including members with no dedicated predicate and both Res_key and Res_Key.
        /// The enum name is formatted as a new string on every call. string.StartsWith(string)
        /// compares using the current culture.
        /// </summary>
        public static bool IsResource(ObjectType objType) => objType.ToString().StartsWith("Res_");
        /// <summary>
        /// From here each resource predicate matches a single Res_ member by equality. Every one of
        /// them is also true under IsResource, because all their names start with Res_.
        /// </summary>
        public static bool IsFood(ObjectType objType) => objType == ObjectType.Res_Food;
        public static bool IsWood(ObjectType objType) => objType == ObjectType.Res_Wood;
        public static bool IsStone(ObjectType objType) => objType == ObjectType.Res_Stone;
        public static bool IsGem(ObjectType objType) => objType == ObjectType.Res_Gem;
        public static bool IsCoil(ObjectType objType) => objType == ObjectType.Res_Coil;     //катушка
        public static bool IsBarrel(ObjectType objType) => objType == ObjectType.Res_Barrel;     //бочка
        public static bool IsCart(ObjectType objType) => objType == ObjectType.Res_Cart; //телега
        public static bool IsScrapmetal(ObjectType objType) => objType == ObjectType.Res_Scrapmetal;
        public static bool IsElectro(ObjectType objType) => objType == ObjectType.Res_Electro;
        public static bool IsMetalcoil(ObjectType objType) => objType == ObjectType.Res_Metalcoil;
        /// <summary>
        /// Lowercase item resources. Each has an Obst_ predicate with the same suffix further down.
        /// IsSwordcol, lower in the class, tests the Coll_sword member rather than Res_sword.
        /// </summary>
        public static bool IsSword(ObjectType objType) => objType == ObjectType.Res_sword;
        public static bool IsShotgun(ObjectType objType) => objType == ObjectType.Res_shotgun;
        public static bool IsBinoculars(ObjectType objType) => objType == ObjectType.Res_binoculars;
        public static bool Isbagpipes(ObjectType objType) => objType == ObjectType.Res_bagpipes;
        public static bool Iscork_helmet(ObjectType objType) => objType == ObjectType.Res_cork_helmet;
        public static bool Isgolden_plate(ObjectType objType) => objType == ObjectType.Res_golden_plate;
        public static bool Isglass_ball(ObjectType objType) => objType == ObjectType.Res_glass_ball;
        /// <summary>
        /// Iskey tests Res_key, while IsKey further down tests the separately declared Res_Key.
        /// Enum names are case-sensitive, so these are two different members, and
        /// ObjectTypeToInfoName gives them different keys: resources07 and goal_object14.
        /// </summary>
        public static bool Iskey(ObjectType objType) => objType == ObjectType.Res_key;
        public static bool Iskilt(ObjectType objType) => objType == ObjectType.Res_kilt;
        public static bool Isknights_hemlet(ObjectType objType) => objType == ObjectType.Res_knights_hemlet;
        public static bool Ismaliiski_shit(ObjectType objType) => objType == ObjectType.Res_maliiski_shit;
        public static bool Isstone_with(ObjectType objType) => objType == ObjectType.Res_stone_with;
        public static bool Istoothy_coral(ObjectType objType) => objType == ObjectType.Res_toothy_coral;
        public static bool Isbalmoral(ObjectType objType) => objType == ObjectType.Res_balmoral;

        /// <summary>
        /// Obstacle forms of the lowercase items. Every one of these predicates is listed in
        /// IsObstacle, and ObjectTypeToInfoName maps all of them to keys with the
        /// resourceobstacle81 prefix.
        /// </summary>
        public static bool IsObst_Sword(ObjectType objType) => objType == ObjectType.Obst_sword;
        public static bool IsObst_Shotgun(ObjectType objType) => objType == ObjectType.Obst_shotgun;
        public static bool IsObst_Binoculars(ObjectType objType) => objType == ObjectType.Obst_binoculars;
        public static bool IsObst_bagpipes(ObjectType objType) => objType == ObjectType.Obst_bagpipes;
        public static bool IsObst_cork_helmet(ObjectType objType) => objType == ObjectType.Obst_cork_helmet;
        public static bool IsObst_golden_plate(ObjectType objType) => objType == ObjectType.Obst_golden_plate;
        public static bool IsObst_glass_ball(ObjectType objType) => objType == ObjectType.Obst_glass_ball;
        public static bool IsObst_key(ObjectType objType) => objType == ObjectType.Obst_key;
        public static bool IsObst_kilt(ObjectType objType) => objType == ObjectType.Obst_kilt;
        public static bool IsObst_knights_hemlet(ObjectType objType) => objType == ObjectType.Obst_knights_hemlet;
        public static bool IsObst_maliiski_shit(ObjectType objType) => objType == ObjectType.Obst_maliiski_shit;
        public static bool IsObst_stone_with(ObjectType objType) => objType == ObjectType.Obst_stone_with;
        public static bool IsObst_toothy_coral(ObjectType objType) => objType == ObjectType.Obst_toothy_coral;
        public static bool IsObst_balmoral(ObjectType objType) => objType == ObjectType.Obst_balmoral;

        /// <summary>
        /// The only obstacle predicate covering eight members. ObjectTypeToInfoName maps Bridge01
        /// to 04 to obstacle01 to 04, and Bridge05 to 08 to obstacle18 to 21.
        /// </summary>
        public static bool IsObst_Bridge(ObjectType objType) => (objType == ObjectType.Obst_Bridge01 || objType == ObjectType.Obst_Bridge02 || objType == ObjectType.Obst_Bridge03 || objType == ObjectType.Obst_Bridge04 ||
                                  objType == ObjectType.Obst_Bridge05 || objType == ObjectType.Obst_Bridge06 || objType == ObjectType.Obst_Bridge07 || objType == ObjectType.Obst_Bridge08);

        public static bool IsObst_Fern(ObjectType objType) => objType == ObjectType.Obst_Fern01;
        public static bool IsObst_Waterlily(ObjectType objType) => objType == ObjectType.Obst_Waterlily;
        /// <summary>
        /// Stone and wood obstacles test three levels each. ObjectTypeToInfoName maps them to the
        /// resourceobstacle01 and resourceobstacle02 upgrade series, level by level.
        /// </summary>
        public static bool IsObst_Stone(ObjectType objType) => objType == ObjectType.Obst_Stone01 || objType == ObjectType.Obst_Stone02 || objType == ObjectType.Obst_Stone03;
        public static bool IsObst_Wood(ObjectType objType) => objType == ObjectType.Obst_Wood01 || objType == ObjectType.Obst_Wood02 || objType == ObjectType.Obst_Wood03;
        public static bool IsObst_Coil(ObjectType objType) => objType == ObjectType.Obst_Coil;       //катушка
        public static bool IsObst_Barrel(ObjectType objType) => objType == ObjectType.Obst_Barrel;       //бочка
        public static bool IsObst_Cart(ObjectType objType) => objType == ObjectType.Obst_Cart; //телега
        public static bool IsObst_Scrapmetal(ObjectType objType) => objType == ObjectType.Obst_Scrapmetal;
        public static bool IsObst_Electro(ObjectType objType) => objType == ObjectType.Obj_chest_product2;
        public static bool IsObst_Metalcoil(ObjectType objType) => objType == ObjectType.Obst_Metalcoil;
        /// <summary>
        /// Swamp and pit obstacles test three levels each and map to the obstacle01 and obstacle02
        /// upgrade series. Those strings differ from the plain obstacle01 and obstacle02 keys used
        /// by the first two bridges.
        /// </summary>
        public static bool IsObst_Swamp(ObjectType objType) => objType == ObjectType.Obst_Swamp01 || objType == ObjectType.Obst_Swamp02 || objType == ObjectType.Obst_Swamp03;
        public static bool IsObst_Pit(ObjectType objType) => objType == ObjectType.Obst_Pit01 || objType == ObjectType.Obst_Pit02 || objType == ObjectType.Obst_Pit03;

        /// <summary>
        /// Single-member goal objects tested by equality. None of these members appears in
        /// IsObstacle or IsProductionBuilding.
        /// </summary>
        public static bool IsDeadTree(ObjectType objType) => objType == ObjectType.Obj_DeadTree;
        public static bool IsGardenTree(ObjectType objType) => objType == ObjectType.Obj_GardenTree;
        public static bool IsStoneheadge(ObjectType objType) => objType == ObjectType.Obj_Stoneheadge;
        public static bool IsMagicTree(ObjectType objType) => objType == ObjectType.Obj_MagicTree;
        /// <summary>
        /// Obst_Bees carries an Obst_ name but is not part of IsObstacle, so IsObstacle returns
        /// false for it. The same holds for Obst_Eagle a few lines below.
        /// </summary>
        public static bool IsObst_Bees(ObjectType objType) => objType == ObjectType.Obst_Bees;
        public static bool IsBeeHives(ObjectType objType) => objType == ObjectType.Obj_Behives;
        public static bool IsEagleNest(ObjectType objType) => objType == ObjectType.Obj_EagleNest;
        public static bool IsObst_Eagle(ObjectType objType) => objType == ObjectType.Obst_Eagle;
        public static bool IsFishNet(ObjectType objType) => objType == ObjectType.Obj_FishNet;
        public static bool IsCastle(ObjectType objType) => objType == ObjectType.Obj_Castle;
        public static bool IsStatue(ObjectType objType) => objType == ObjectType.Obj_Statue;
        public static bool IsWharf(ObjectType objType) => objType == ObjectType.Obj_Wharf;
        /// <summary>
        /// Tests the same member as IsObst_Waterlily above, so the two predicates always return the
        /// same result.
        /// </summary>
        public static bool IsWaterlily(ObjectType objType) => objType == ObjectType.Obst_Waterlily;
        public static bool IsPortal(ObjectType objType) => objType == ObjectType.Obj_Portal;
        public static bool IsCableway(ObjectType objType) => objType == ObjectType.Obj_Cableway;
        public static bool IsAltar(ObjectType objType) => objType == ObjectType.Obj_Altar;
        public static bool IsWaterColumn(ObjectType objType) => objType == ObjectType.Obj_WaterColumn;

        /// <summary>
        /// A production building is a mill, mine, quarry or sawmill at any level, or
        /// Obj_chestcollect; farms are not included. GetUpgradeType uses this predicate to admit
        /// these types to its name-based level search. Obj_chestcollect enters that search too, but
        /// its name does not end in two digits, so it yields Obj_None.
        /// </summary>
        public static bool IsProductionBuilding(ObjectType objType) => IsMill(objType) || IsMine(objType) || IsQuarry(objType) || IsSawmill(objType) || Ischestcollect(objType);

        public static bool IsHall(ObjectType objType) => objType == ObjectType.Obj_Hall;

        /// <summary>
        /// These two predicates test members with a kObject_ prefix rather than Obj_ or Obst_.
        /// Name-based checks such as IsResource therefore never match them.
        /// </summary>
        public static bool IsGremlin(ObjectType objType) => objType == ObjectType.kObject_Enemy_Gremlin;
        public static bool IsChest(ObjectType objType) => objType == ObjectType.kObject_Enemy_Chest;
        /// <summary>
        /// Sleepyhead and troll each test two members, the second without a two-digit suffix.
        /// ObjectTypeToInfoName gives both trolls the same key but gives the two sleepyheads
        /// different keys.
        /// </summary>
        public static bool IsObst_Sleepyhead(ObjectType objType) => (objType == ObjectType.Obst_Slepyhead || objType == ObjectType.Obst_Slepyhead2);
        public static bool IsObst_Troll(ObjectType objType) => (objType == ObjectType.Obst_Troll || objType == ObjectType.Obst_Troll2);

        /// <summary>
        /// In ObjectTypeToInfoName, the lantern and the jack lantern both return goal_object13,
        /// which Obj_Christmas_Tree also uses.
        /// </summary>
        public static bool IsLantern(ObjectType objType) => objType == ObjectType.kObject_Obj_Lantern01;
        public static bool IsJackLantern(ObjectType objType) => objType == ObjectType.Obj_JackLantern;

        public static bool IsObst_Ket(ObjectType objType) => objType == ObjectType.Obst_Wood01;
        /// <summary>
        /// Res_Key is a different member from the lowercase Res_key tested by Iskey. Both count as
        /// resources under IsResource.
        /// </summary>
        public static bool IsKey(ObjectType objType) => objType == ObjectType.Res_Key;
        public static bool IsObst_Ghost(ObjectType objType) => objType == ObjectType.Obst_Ghost;
        public static bool IsObst_Wolf(ObjectType objType) => objType == ObjectType.Obst_Wolf;
        public static bool IsObst_Idol(ObjectType objType) => objType == ObjectType.Obst_Idol;
        public static bool IsObst_Bear(ObjectType objType) => objType == ObjectType.Obst_Bear;


        /// <summary>
        /// Movement and tunnel objects. ObjectTypeToInfoName gives them keys built from their own
        /// names rather than numbered goal or obstacle keys.
        /// </summary>
        public static bool IsPlatformMove(ObjectType objType) => objType == ObjectType.Obj_Platform_Move;
        public static bool IsSubway(ObjectType objType) => objType == ObjectType.Obj_Subway;
        public static bool IsTunnelCrash(ObjectType objType) => objType == ObjectType.Obj_Tunnel_Crash;

        /// <summary>
        /// Creature obstacles, each a single member and each included in IsObstacle. Their keys in
        /// ObjectTypeToInfoName run from obstacle13 to 17 and from obstacle24 to 29.
        /// </summary>
        public static bool IsObst_Mantikora(ObjectType objType) => objType == ObjectType.Obst_Mantikora;
        public static bool IsObst_Mummy(ObjectType objType) => objType == ObjectType.Obst_Mummy;
        public static bool IsObst_Sphinks(ObjectType objType) => objType == ObjectType.Obst_Sphinks;
        public static bool IsObst_Leon(ObjectType objType) => objType == ObjectType.Obst_Leon;
        public static bool IsObst_Cyclop(ObjectType objType) => objType == ObjectType.Obst_Cyclop;
        public static bool IsObst_Bogomol(ObjectType objType) => objType == ObjectType.Obst_Bogomol;
        public static bool IsObst_Iceman(ObjectType objType) => objType == ObjectType.Obst_Iceman;
        public static bool IsObst_Yeti(ObjectType objType) => objType == ObjectType.Obst_Yeti;
        public static bool IsObst_Lohnes(ObjectType objType) => objType == ObjectType.Obst_Lohnes;
        public static bool IsObst_Ricar(ObjectType objType) => objType == ObjectType.Obst_Ricar;
        public static bool IsObst_RobotBlack(ObjectType objType) => objType == ObjectType.Obst_RobotBlack;

        /// <summary>
        /// Single-member goal objects. GetUpgradeType has an early check for each of these that
        /// returns the same type it was given.
        /// </summary>
        public static bool IsAirballoonBasket(ObjectType objType) => objType == ObjectType.Obj_airballoon_basket;
        public static bool IsAirballoon(ObjectType objType) => objType == ObjectType.Obj_airballoon;
        public static bool IsHeadSfinks(ObjectType objType) => objType == ObjectType.Obj_head_sfinks;
        public static bool IsHoldingDevice(ObjectType objType) => objType == ObjectType.Obj_Holding_device;
        public static bool IsLapaSfinks(ObjectType objType) => objType == ObjectType.Obj_lapa_sfinks;
        public static bool IsRadiotower(ObjectType objType) => objType == ObjectType.Obj_radiotower;
        public static bool IsSuperweapon(ObjectType objType) => objType == ObjectType.Obj_superweapon;
        public static bool IsTent(ObjectType objType) => objType == ObjectType.Obj_tent;
        public static bool IsDirfinder(ObjectType objType) => objType == ObjectType.Obj_dirfinder;
        public static bool IsMeteoshield(ObjectType objType) => objType == ObjectType.Obj_meteoshield;
        public static bool IsPowerhouse(ObjectType objType) => objType == ObjectType.Obj_powerhouse;
        public static bool IsBoer(ObjectType objType) => objType == ObjectType.Obj_boer;
        public static bool IsHarvester(ObjectType objType) => objType == ObjectType.Obj_harvester;
        public static bool IsSteamram(ObjectType objType) => objType == ObjectType.Obj_steamram;
        public static bool IsSpybaloon(ObjectType objType) => objType == ObjectType.Obj_spybaloon;
        public static bool IsSteamboat(ObjectType objType) => objType == ObjectType.Obj_steamboat;
        public static bool IsObservatory(ObjectType objType) => objType == ObjectType.Obj_observatory;
        public static bool IsRayGun(ObjectType objType) => objType == ObjectType.Obj_ray_gun;
        public static bool IsSfinks(ObjectType objType) => objType == ObjectType.Obj_sfinks;
        public static bool IsShip(ObjectType objType) => objType == ObjectType.Obj_ship;
        public static bool IsTower(ObjectType objType) => objType == ObjectType.Obj_tower;

        /// <summary>
        /// Obj_chest_product is a different member from Obj_chestcollect below; only
        /// Obj_chestcollect counts as a production building.
        /// </summary>
        public static bool IsChestProduct(ObjectType objType) => objType == ObjectType.Obj_chest_product;

        /// <summary>
        /// Food obstacles here and gem obstacles (IsObst_Gem further down) test three levels each
        /// and are both part of IsObstacle. They are separate from the Res_Food and Res_Gem
        /// resources tested by IsFood and IsGem.
        /// </summary>
        public static bool IsObst_Food(ObjectType objType) => objType == ObjectType.Obst_Food01 || objType == ObjectType.Obst_Food02 || objType == ObjectType.Obst_Food03;

        /// <summary>
        /// Included in IsProductionBuilding, which sends it into GetUpgradeType's name search. The
        /// name ends in ct, which does not parse as a level, so its upgrade is Obj_None.
        /// </summary>
        public static bool Ischestcollect(ObjectType objType) => objType == ObjectType.Obj_chestcollect;

        /// <summary>
        /// Collection members use the Coll_ prefix. IsKeycol and IsSwordcol carry a col suffix, so
        /// their names do not clash with Iskey, IsKey and IsSword, which test Res_ members.
        /// </summary>
        public static bool IsBagpipes(ObjectType objType) => objType == ObjectType.Coll_bagpipes;
        public static bool IsBalmoral(ObjectType objType) => objType == ObjectType.Coll_balmoral;
        public static bool IsCork_helmet(ObjectType objType) => objType == ObjectType.Coll_cork_helmet;
        public static bool IsGolden_plate(ObjectType objType) => objType == ObjectType.Coll_golden_plate;
        public static bool IsGlass_ball(ObjectType objType) => objType == ObjectType.Coll_glass_ball;
        public static bool IsKeycol(ObjectType objType) => objType == ObjectType.Coll_key;
        public static bool IsKilt(ObjectType objType) => objType == ObjectType.Coll_kilt;
        public static bool IsKnights_hemlet(ObjectType objType) => objType == ObjectType.Coll_knights_hemlet;
        public static bool IsMaliiski_shit(ObjectType objType) => objType == ObjectType.Coll_maliiski_shit;
        public static bool IsStone_with(ObjectType objType) => objType == ObjectType.Coll_stone_with;
        public static bool IsSwordcol(ObjectType objType) => objType == ObjectType.Coll_sword;
        public static bool IsToothy_coral(ObjectType objType) => objType == ObjectType.Coll_toothy_coral;



        public static bool IsObst_Gem(ObjectType objType) => objType == ObjectType.Obst_Gem01 || objType == ObjectType.Obst_Gem02 || objType == ObjectType.Obst_Gem03;
        /// <summary>
        /// The Christmas tree and ball are single members. GetUpgradeType has early checks for both
        /// of them inside its house and production gate.
        /// </summary>
        public static bool IsChristmasTree(ObjectType objType) => objType == ObjectType.Obj_Christmas_Tree;
        public static bool IsChristmasBall(ObjectType objType) => objType == ObjectType.Obj_Christmas_Ball;
        

        /// <summary>
        /// Finds the type an object becomes when upgraded, or Obj_None when there is none. Farms
        /// are handled first and always map to Obj_Farm01. Otherwise only the six house families
        /// and production buildings go on: the member's name is split into a base and a two-digit
        /// level, the level is incremented, and the resulting name is looked up in ObjectType.
        /// Every other type returns Obj_None.
        /// </summary>
        public static ObjectType GetUpgradeType(ObjectType type)
        {

            // Any farm level, including Obj_Farm01 itself, maps to Obj_Farm01. For example,
            // Obj_Farm03 returns Obj_Farm01, not Obj_Farm04.
            if (IsFarm(type)) return ObjectType.Obj_Farm01;
            // Gate for the name-based level search below. Types outside these families skip
            // straight to the final Obj_None.
            if (IsHouse(type) || IsFiremanHouse(type) || IsWizardHouse(type) || IsProductionBuilding(type) || IsHumoristHouse(type) || IsRailwHouse(type) || IsWorkshopHouse(type))
            {
                // Each of these checks returns its argument unchanged when it matches. A type
                // caught here is therefore reported as upgrading to itself and never reaches the
                // name search.
                if (IsLantern(type)) return ObjectType.kObject_Obj_Lantern01;
                if (IsJackLantern(type)) return ObjectType.Obj_JackLantern;
                if (IsChristmasTree(type)) return ObjectType.Obj_Christmas_Tree;
                if (IsChristmasBall(type)) return ObjectType.Obj_Christmas_Ball;
                if (IsAirballoonBasket(type)) return ObjectType.Obj_airballoon_basket;
                if (IsAirballoon(type)) return ObjectType.Obj_airballoon;
                if (IsHeadSfinks(type)) return ObjectType.Obj_head_sfinks;
                if (IsHoldingDevice(type)) return ObjectType.Obj_Holding_device;
                if (IsLapaSfinks(type)) return ObjectType.Obj_lapa_sfinks;
                if (IsRadiotower(type)) return ObjectType.Obj_radiotower;
                if (IsSuperweapon(type)) return ObjectType.Obj_superweapon;
                if (IsTent(type)) return ObjectType.Obj_tent;
                if (IsDirfinder(type)) return ObjectType.Obj_dirfinder;
                if (IsMeteoshield(type)) return ObjectType.Obj_meteoshield;
                if (IsPowerhouse(type)) return ObjectType.Obj_powerhouse;
                if (IsBoer(type)) return ObjectType.Obj_boer;
                if (IsHarvester(type)) return ObjectType.Obj_harvester;
                if (IsSteamram(type)) return ObjectType.Obj_steamram;
                if (IsSpybaloon(type)) return ObjectType.Obj_spybaloon;
                if (IsSteamboat(type)) return ObjectType.Obj_steamboat;
                if (IsObservatory(type)) return ObjectType.Obj_observatory;
                if (IsRayGun(type)) return ObjectType.Obj_ray_gun;
                if (IsSfinks(type)) return ObjectType.Obj_sfinks;
                if (IsShip(type)) return ObjectType.Obj_ship;
                if (IsTower(type)) return ObjectType.Obj_tower;


                // Enum ToString yields the member name, for example Obj_Mill02. The rest of the
                // method works only on that string, so it depends on member names ending in
                // exactly two level digits.
                var typeName = type.ToString();

                // Takes the last two characters as the level and the rest as the base name, so
                // Obj_Mill02 splits into Obj_Mill and 02. Substring needs the name to be at least
                // two characters long.
                var levelText = typeName.Substring(typeName.Length - 2, 2);
                var baseName = typeName.Substring(0, typeName.Length - 2);
                var level = 0;
                // A name whose last two characters are not a number has no level and gives
                // Obj_None. Obj_chestcollect, which ends in ct, is the case that reaches this
                // point.
                if (!int.TryParse(levelText, out level))
                {
                    return ObjectType.Obj_None;
                }
                var result = ObjectType.Obj_None;
                // The upgraded level is one more than the current one, so 02 parses to 2 and
                // becomes 3.
                level++;
                // D2 pads to at least two digits, so level 3 is written 03 and the next name for
                // Obj_Mill02 is Obj_Mill03. From level 10 upward the number is written without
                // padding.
                var nextName = baseName + level.ToString("D2");
                // When the incremented name is not a declared member, for example past the last
                // level of a family, the result stays Obj_None. Checking first avoids the
                // exception Enum.Parse throws on an unknown name. IsDefined with a string argument
                // matches names case-sensitively.
                if (Enum.IsDefined(typeof(ObjectType), nextName))
                {
                    result = (ObjectType)Enum.Parse(typeof(ObjectType), nextName);
                }
                return result;
            }
            // Reached by every type that is neither a farm nor in one of the gated families, such
            // as obstacles, resources and goal objects.
            return ObjectType.Obj_None;
        }

        /// <summary>
        /// Returns its argument unchanged for every input, so any caller that passes stored object
        /// type numbers through it gets the same number back.
        /// </summary>
        public static int UpdateObjType(int oldObjType)
        {
            return oldObjType;
        }

        /// <summary>
        /// Maps an object type to its key string through one switch. Obj_BuildingPlace returns an
        /// empty string explicitly, and so does every type without a case, so callers cannot tell
        /// an unmapped type from the building place by the result. Several types share a key, so
        /// the mapping cannot be inverted to recover the type.
        /// </summary>
        public static string ObjectTypeToInfoName(ObjectType objType)
        {
            switch (objType)
            {
                case ObjectType.Obj_BuildingPlace: return "";
                case ObjectType.Obj_Hall: return "game_hnt_market";
                // House keys pair a build number, which differs per family, with an upgrade number
                // that follows the enum member's 01 to 03 suffix.
                case ObjectType.Obj_House01: return "game_hnt_build01_upgrade01";
                case ObjectType.Obj_House02: return "game_hnt_build01_upgrade02";
                case ObjectType.Obj_House03: return "game_hnt_build01_upgrade03";
                case ObjectType.Obj_WizardHouse01: return "game_hnt_build02_upgrade01";
                case ObjectType.Obj_WizardHouse02: return "game_hnt_build02_upgrade02";
                case ObjectType.Obj_WizardHouse03: return "game_hnt_build02_upgrade03";
                case ObjectType.Obj_FiremanHouse01: return "game_hnt_build03_upgrade01";
                case ObjectType.Obj_FiremanHouse02: return "game_hnt_build03_upgrade02";
                case ObjectType.Obj_FiremanHouse03: return "game_hnt_build03_upgrade03";
                case ObjectType.Obj_HumoristHouse01: return "game_hnt_build08_upgrade01";
                case ObjectType.Obj_HumoristHouse02: return "game_hnt_build08_upgrade02";
                case ObjectType.Obj_HumoristHouse03: return "game_hnt_build08_upgrade03";
                case ObjectType.Obj_Mill01: return "game_hnt_build04_upgrade01";
                case ObjectType.Obj_Mill02: return "game_hnt_build04_upgrade02";
                case ObjectType.Obj_Mill03: return "game_hnt_build04_upgrade03";
                case ObjectType.Obj_Sawmill01: return "game_hnt_build05_upgrade01";
                case ObjectType.Obj_Sawmill02: return "game_hnt_build05_upgrade02";
                case ObjectType.Obj_Sawmill03: return "game_hnt_build05_upgrade03";
                case ObjectType.Obj_Quarry01: return "game_hnt_build06_upgrade01";
                case ObjectType.Obj_Quarry02: return "game_hnt_build06_upgrade02";
                case ObjectType.Obj_Quarry03: return "game_hnt_build06_upgrade03";
                case ObjectType.Obj_Mine01: return "game_hnt_build07_upgrade01";
                case ObjectType.Obj_Mine02: return "game_hnt_build07_upgrade02";
                case ObjectType.Obj_Mine03: return "game_hnt_build07_upgrade03";
                // Farm keys follow a different pattern. Obj_Farm01 uses a build_area key, and
                // Obj_Farm02 to Obj_Farm04 use version01 to version03.
                case ObjectType.Obj_Farm01: return "game_hnt_build_area08";
                case ObjectType.Obj_Farm02: return "game_hnt_build08_version01";
                case ObjectType.Obj_Farm03: return "game_hnt_build08_version02";
                case ObjectType.Obj_Farm04: return "game_hnt_build08_version03";

                case ObjectType.Obj_DeadTree: return "game_hnt_goal_object01";
                case ObjectType.Obj_GardenTree: return "game_hnt_goal_object02";
                case ObjectType.Obj_Stoneheadge: return "game_hnt_goal_object03";
                case ObjectType.Obj_WaterColumn: return "game_hnt_goal_object04";
                case ObjectType.Obj_MagicTree: return "game_hnt_goal_object05";
                case ObjectType.Obj_Behives: return "game_hnt_goal_object06";
                case ObjectType.Obj_FishNet: return "game_hnt_goal_object07";

                case ObjectType.Obj_Wharf: return "game_hnt_goal_object11";
                case ObjectType.Obj_Portal: return "game_hnt_portal";
                case ObjectType.Obj_Altar: return "game_hnt_altar";

                case ObjectType.Obst_Waterlily: return "game_hnt_obstacle07";
                case ObjectType.Obst_Bees: return "game_hnt_obstacle05";
                case ObjectType.Obst_Stone01: return "game_hnt_resourceobstacle01_upgrade01";
                case ObjectType.Obst_Stone02: return "game_hnt_resourceobstacle01_upgrade02";
                case ObjectType.Obst_Stone03: return "game_hnt_resourceobstacle01_upgrade03";
                case ObjectType.Obst_Wood01: return "game_hnt_resourceobstacle02_upgrade01";
                case ObjectType.Obst_Wood02: return "game_hnt_resourceobstacle02_upgrade02";
                case ObjectType.Obst_Wood03: return "game_hnt_resourceobstacle02_upgrade03";
                case ObjectType.Obst_Coil: return "game_hnt_resourceobstacle67";
                case ObjectType.Res_Coil: return "game_hnt_resources61";           //катушка
                // From here down to the metal coils, each obstacle key and the resource key on the
                // following line share a number, from 62 for barrels to 66 for metal coils.
                case ObjectType.Obst_Barrel: return "game_hnt_resourceobstacle62";
                case ObjectType.Res_Barrel: return "game_hnt_resources62";           //бочка
                case ObjectType.Obst_Cart: return "game_hnt_resourceobstacle63";
                case ObjectType.Res_Cart: return "game_hnt_resources63";    //телега
                case ObjectType.Obst_Scrapmetal: return "game_hnt_resourceobstacle64";
                case ObjectType.Res_Scrapmetal: return "game_hnt_resources64";
                case ObjectType.Obj_chest_product2: return "game_hnt_resourceobstacle65";
                case ObjectType.Res_Electro: return "game_hnt_resources65";
                case ObjectType.Obst_Metalcoil: return "game_hnt_resourceobstacle66";
                case ObjectType.Res_Metalcoil: return "game_hnt_resources66";

                case ObjectType.Obst_Swamp01: return "game_hnt_obstacle01_upgrade01";
                case ObjectType.Obst_Swamp02: return "game_hnt_obstacle01_upgrade02";
                case ObjectType.Obst_Swamp03: return "game_hnt_obstacle01_upgrade03";
                case ObjectType.Obst_Pit01: return "game_hnt_obstacle02_upgrade01";
                case ObjectType.Obst_Pit02: return "game_hnt_obstacle02_upgrade02";
                case ObjectType.Obst_Pit03: return "game_hnt_obstacle02_upgrade03";
                // The first four bridges take the plain obstacle01 to obstacle04 keys. The other
                // four bridges are mapped further down.
                case ObjectType.Obst_Bridge01: return "game_hnt_obstacle01";
                case ObjectType.Obst_Bridge02: return "game_hnt_obstacle02";
                case ObjectType.Obst_Bridge03: return "game_hnt_obstacle03";
                case ObjectType.Obst_Bridge04: return "game_hnt_obstacle04";
                // The four basic resources take resources01 to resources04, in the same order as
                // their IsFood, IsWood, IsStone and IsGem predicates.
                case ObjectType.Res_Food: return "game_hnt_resources01";
                case ObjectType.Res_Wood: return "game_hnt_resources02";
                case ObjectType.Res_Stone: return "game_hnt_resources03";
                case ObjectType.Res_Gem: return "game_hnt_resources04";
                case ObjectType.Res_bagpipes: return "game_hnt_resources12";
                case ObjectType.Res_balmoral: return "game_hnt_resources13";
                case ObjectType.Res_binoculars: return "game_hnt_resources14";
                case ObjectType.Res_cork_helmet: return "game_hnt_resources15";
                case ObjectType.Res_glass_ball: return "game_hnt_resources05";
                case ObjectType.Res_golden_plate: return "game_hnt_resources06";
                case ObjectType.Res_key: return "game_hnt_resources07";
                case ObjectType.Res_kilt: return "game_hnt_resources081";
                case ObjectType.Res_knights_hemlet: return "game_hnt_resources09";
                case ObjectType.Res_maliiski_shit: return "game_hnt_resources10";
                case ObjectType.Res_shotgun: return "game_hnt_resources11";
                case ObjectType.Res_sword: return "game_hnt_resources19";
                case ObjectType.Res_stone_with: return "game_hnt_resources20";

                case ObjectType.Obj_Statue: return "game_hnt_goal_object12";
                case ObjectType.Obj_Cableway: return "game_hnt_monorail";
                // Both troll members return the same key, unlike the two sleepyheads just below.
                case ObjectType.Obst_Troll: return "game_hnt_obstacle08";
                case ObjectType.Obst_Troll2: return "game_hnt_obstacle08";
                case ObjectType.Obst_Slepyhead: return "game_hnt_obstacle09";
                case ObjectType.Obj_Castle: return "game_hnt_goal_object10";

                // Obj_Christmas_Tree further down returns the same goal_object13 key as both
                // lanterns. Obj_Christmas_Ball shares goal_object14 with Res_Key.
                case ObjectType.kObject_Obj_Lantern01: return "game_hnt_goal_object13";
                case ObjectType.Obst_Slepyhead2: return "game_hnt_obstacle12";
                case ObjectType.Obj_JackLantern: return "game_hnt_goal_object13";
                case ObjectType.Res_Key: return "game_hnt_goal_object14";
                case ObjectType.Obst_Ghost: return "game_hnt_obstacle11";
                // Wolf and bear share obstacle12 with Obst_Slepyhead2, and idol shares obstacle11
                // with ghost.
                case ObjectType.Obst_Wolf: return "game_hnt_obstacle12";
                case ObjectType.Obst_Idol: return "game_hnt_obstacle11";
                case ObjectType.Obst_Bear: return "game_hnt_obstacle12";
                case ObjectType.Obj_Christmas_Tree: return "game_hnt_goal_object13";
                case ObjectType.Obj_Christmas_Ball: return "game_hnt_goal_object14";

                case ObjectType.Obj_Platform_Move: return "game_hnt_platform_move";
                case ObjectType.Obj_Subway: return "game_hnt_subway";
                case ObjectType.Obj_Tunnel_Crash: return "game_hnt_tunnel_crash";

                case ObjectType.Obst_Mantikora: return "game_hnt_obstacle13";
                case ObjectType.Obst_Mummy: return "game_hnt_obstacle14";
                case ObjectType.Obst_Sphinks: return "game_hnt_obstacle15";
                case ObjectType.Obst_Yeti: return "game_hnt_obstacle16";
                case ObjectType.Obst_Cyclop: return "game_hnt_obstacle17";

                case ObjectType.Obst_Bogomol: return "game_hnt_obstacle24";
                case ObjectType.Obst_Iceman: return "game_hnt_obstacle25";
                case ObjectType.Obst_Leon: return "game_hnt_obstacle26";
                case ObjectType.Obst_Lohnes: return "game_hnt_obstacle27";
                case ObjectType.Obst_Ricar: return "game_hnt_obstacle28";
                case ObjectType.Obst_RobotBlack: return "game_hnt_obstacle29";

                // The balloon and sphinx goal objects take consecutive keys from goal_object15 to
                // goal_object23. Some of these numbers are reused by other objects near the end of
                // the switch.
                case ObjectType.Obj_airballoon_basket: return "game_hnt_goal_object15";
                case ObjectType.Obj_airballoon: return "game_hnt_goal_object16";
                case ObjectType.Obj_head_sfinks: return "game_hnt_goal_object17";
                case ObjectType.Obj_Holding_device: return "game_hnt_goal_object18";
                case ObjectType.Obj_lapa_sfinks: return "game_hnt_goal_object19";
                case ObjectType.Obj_observatory: return "game_hnt_goal_object20";
                case ObjectType.Obj_ray_gun: return "game_hnt_goal_object21";
                case ObjectType.Obj_sfinks: return "game_hnt_goal_object22";
                case ObjectType.Obj_ship: return "game_hnt_goal_object23";

                //съестное
                case ObjectType.Obst_Food01: return "game_hnt_resourceobstacle03_upgrade01";
                case ObjectType.Obst_Food02: return "game_hnt_resourceobstacle03_upgrade02";
                case ObjectType.Obst_Food03: return "game_hnt_resourceobstacle03_upgrade03";
                case ObjectType.Obst_Gem01: return "game_hnt_resourceobstacle04_upgrade01";
                case ObjectType.Obst_Gem02: return "game_hnt_resourceobstacle04_upgrade02";
                case ObjectType.Obst_Gem03: return "game_hnt_resourceobstacle04_upgrade03";

                // Item obstacles share the resourceobstacle81 prefix and differ only in their
                // upgrade suffix, which rises in the order the cases are listed.
                case ObjectType.Obst_bagpipes: return "game_hnt_resourceobstacle81_upgrade01";
                case ObjectType.Obst_balmoral: return "game_hnt_resourceobstacle81_upgrade02";
                case ObjectType.Obst_binoculars: return "game_hnt_resourceobstacle81_upgrade03";
                case ObjectType.Obst_cork_helmet: return "game_hnt_resourceobstacle81_upgrade04";
                case ObjectType.Obst_glass_ball: return "game_hnt_resourceobstacle81_upgrade05";
                case ObjectType.Obst_golden_plate: return "game_hnt_resourceobstacle81_upgrade06";
                case ObjectType.Obst_key: return "game_hnt_resourceobstacle81_upgrade07";
                case ObjectType.Obst_kilt: return "game_hnt_resourceobstacle81_upgrade08";
                case ObjectType.Obst_knights_hemlet: return "game_hnt_resourceobstacle81_upgrade09";
                case ObjectType.Obst_maliiski_shit: return "game_hnt_resourceobstacle81_upgrade010";
                case ObjectType.Obst_shotgun: return "game_hnt_resourceobstacle81_upgrade11";
                case ObjectType.Obst_stone_with: return "game_hnt_resourceobstacle81_upgrade12";
                case ObjectType.Obst_sword: return "game_hnt_resourceobstacle81_upgrade13";
                // Fall-through: the obstacle and the resource toothy coral share one key. Among
                // the Res_ members in this switch, Res_toothy_coral is the only one that returns a
                // resourceobstacle key.
                case ObjectType.Obst_toothy_coral:
                case ObjectType.Res_toothy_coral: return "game_hnt_resourceobstacle81_upgrade14";

                case ObjectType.Obj_chest_product: return "game_hnt_goal_object25";

                // The last four bridges take obstacle18 to obstacle21 rather than continuing from
                // obstacle04.
                case ObjectType.Obst_Bridge05: return "game_hnt_obstacle18";
                case ObjectType.Obst_Bridge06: return "game_hnt_obstacle19";
                case ObjectType.Obst_Bridge07: return "game_hnt_obstacle20";
                case ObjectType.Obst_Bridge08: return "game_hnt_obstacle21";

                // Each railway house level uses its own build number, 10, 11 or 12, together with
                // the matching upgrade number.
                case ObjectType.Obj_Railwhouse01: return "game_hnt_build10_upgrade01";
                case ObjectType.Obj_Railwhouse02: return "game_hnt_build11_upgrade02";
                case ObjectType.Obj_Railwhouse03: return "game_hnt_build12_upgrade03";

                // Collection members use the build30 series, with upgrade numbers 01 to 11 in the
                // order listed.
                case ObjectType.Coll_bagpipes: return "game_hnt_build30_upgrade01";
                case ObjectType.Coll_balmoral: return "game_hnt_build30_upgrade02";
                case ObjectType.Coll_binoculars: return "game_hnt_build30_upgrade03";
                case ObjectType.Coll_cork_helmet: return "game_hnt_build30_upgrade04";
                case ObjectType.Coll_glass_ball: return "game_hnt_build30_upgrade05";
                case ObjectType.Coll_golden_plate: return "game_hnt_build30_upgrade06";
                case ObjectType.Coll_key: return "game_hnt_build30_upgrade07";
                case ObjectType.Coll_kilt: return "game_hnt_build30_upgrade08";
                case ObjectType.Coll_knights_hemlet: return "game_hnt_build30_upgrade09";
                case ObjectType.Coll_maliiski_shit: return "game_hnt_build30_upgrade10";
                case ObjectType.Coll_shotgun: return "game_hnt_build30_upgrade11";

                case ObjectType.Obst_Eagle: return "game_hnt_obstacle41";    //:)
                case ObjectType.Obj_EagleNest: return "game_hnt_eagles_nest";

                // Workshop houses return the same keys as the humorist houses, build08 upgrade01
                // to upgrade03, so the string alone does not tell the two families apart.
                case ObjectType.Obj_WorkshopHouse01: return "game_hnt_build08_upgrade01";
                case ObjectType.Obj_WorkshopHouse02: return "game_hnt_build08_upgrade02";
                case ObjectType.Obj_WorkshopHouse03: return "game_hnt_build08_upgrade03";

                case ObjectType.Obj_radiotower: return "game_hnt_radiostation";
                // Several of these reuse goal_object numbers already returned above. For example,
                // Obj_boer and Obj_head_sfinks both return goal_object17, and Obj_steamboat and
                // Obj_airballoon_basket both return goal_object15.
                case ObjectType.Obj_harvester: return "game_hnt_goal_object97";
                case ObjectType.Obj_boer: return "game_hnt_goal_object17";
                case ObjectType.Obj_meteoshield: return "game_hnt_goal_object22";
                case ObjectType.Obj_steamboat: return "game_hnt_goal_object15";                   // стембот
                case ObjectType.Obj_spybaloon: return "game_hnt_goal_object20";                  // шпионский шар
                case ObjectType.Obj_tent: return "game_hnt_goal_object23";                       // пататка
                case ObjectType.Obj_dirfinder: return "game_hnt_goal_object18";                  // пеленгатор
                case ObjectType.Obj_powerhouse: return "game_hnt_goal_object95";                 // электростанция
                case ObjectType.Obj_steamram: return "game_hnt_goal_object96";                   // паровой таран
                case ObjectType.Obj_superweapon: return "game_hnt_goal_object24";                   // аЁтомный солдат
                case ObjectType.Obj_tower: return "game_hnt_goal_object26";               // прожектор

                // Every ObjectType without a case, including Obj_None, returns an empty string.
                default: return "";
            }
        }

        /// <summary>
        /// Forwards through the int overload, so both entry points use the same table.
        /// </summary>
        public static string TaskToString(TaskType task) => TaskToString((int)task);
        /// <summary>
        /// Casts the number back to TaskType. A number that matches no listed task, including one
        /// outside the enum, reaches the default and returns an empty string instead of throwing.
        /// </summary>
        public static string TaskToString(int task)
        {
            switch ((TaskType)task)
            {
                // For most tasks, key numbers rise in the order the cases are listed, starting
                // with the four gathering tasks at goal01 to goal04.
                case TaskType.gather_food: return "goal_txt_goal01";
                case TaskType.gather_wood: return "goal_txt_goal02";
                case TaskType.gather_stone: return "goal_txt_goal03";
                case TaskType.gather_gem: return "goal_txt_goal04";

                case TaskType.build_worker_house01: return "goal_txt_goal05";
                case TaskType.build_worker_house02: return "goal_txt_goal06";
                case TaskType.build_worker_house03: return "goal_txt_goal07";

                case TaskType.build_wizard_house01: return "goal_txt_goal08";
                case TaskType.build_wizard_house02: return "goal_txt_goal09";
                case TaskType.build_wizard_house03: return "goal_txt_goal10";
                case TaskType.build_fireman_house01: return "goal_txt_goal11";
                case TaskType.build_fireman_house02: return "goal_txt_goal12";
                case TaskType.build_fireman_house03: return "goal_txt_goal13";
                case TaskType.build_mill01: return "goal_txt_goal14";
                case TaskType.build_mill02: return "goal_txt_goal15";
                case TaskType.build_mill03: return "goal_txt_goal16";
                case TaskType.build_sawmill01: return "goal_txt_goal17";
                case TaskType.build_sawmill02: return "goal_txt_goal18";
                case TaskType.build_sawmill03: return "goal_txt_goal19";
                case TaskType.build_quarry01: return "goal_txt_goal20";
                case TaskType.build_quarry02: return "goal_txt_goal21";
                case TaskType.build_quarry03: return "goal_txt_goal22";
                case TaskType.build_mine01: return "goal_txt_goal23";
                case TaskType.build_mine02: return "goal_txt_goal24";
                case TaskType.build_mine03: return "goal_txt_goal25";
                case TaskType.remove_stone: return "goal_txt_goal26";
                case TaskType.remove_wood: return "goal_txt_goal27";
                case TaskType.remove_swamp: return "goal_txt_goal28";
                case TaskType.remove_pit: return "goal_txt_goal29";
                case TaskType.build_bridge: return "goal_txt_goal30";
                case TaskType.move_big_stone: return "goal_txt_goal31";
                case TaskType.take_seed: return "goal_txt_goal32";
                case TaskType.restore_beehive: return "goal_txt_goal33";
                case TaskType.enable_portal: return "goal_txt_goal34";
                case TaskType.restore_wharf: return "goal_txt_goal35";
                case TaskType.feed_fire: return "goal_txt_goal36";

                // The eight tree-planting tasks take the consecutive keys goal37 to goal44.
                case TaskType.plant_tree: return "goal_txt_goal37";
                case TaskType.plant_tree01: return "goal_txt_goal38";
                case TaskType.plant_tree02: return "goal_txt_goal39";
                case TaskType.plant_tree03: return "goal_txt_goal40";
                case TaskType.plant_tree04: return "goal_txt_goal41";
                case TaskType.plant_tree05: return "goal_txt_goal42";
                case TaskType.plant_tree06: return "goal_txt_goal43";
                case TaskType.plant_tree07: return "goal_txt_goal44";

                case TaskType.restore_tree: return "goal_txt_goal45";
                case TaskType.plant_waterlily: return "goal_txt_goal46";
                case TaskType.build_megalith: return "goal_txt_goal47";
                case TaskType.restore_farm: return "goal_txt_goal48";
                case TaskType.burn_signal_fire: return "goal_txt_goal49";

                case TaskType.restore_net: return "goal_txt_goal51";
                case TaskType.restore_lotus: return "goal_txt_goal52";
                case TaskType.restore_altar: return "goal_txt_goal53";
                case TaskType.plant_big_tree: return "goal_txt_goal54";
                case TaskType.restore_well: return "goal_txt_goal55";
                case TaskType.set_table: return "goal_txt_goal56";
                case TaskType.turn_on_scene: return "goal_txt_goal57";
                case TaskType.build_statue: return "goal_txt_goal60";
                case TaskType.build_cableway: return "goal_txt_goal61";

                // remove_troll and restore_castle take goal59 and goal58, out of listing order. A
                // key's number therefore cannot be inferred from a task's position in this switch.
                case TaskType.remove_troll: return "goal_txt_goal59";
                case TaskType.restore_castle: return "goal_txt_goal58";
                case TaskType.build_humorist_house01: return "goal_txt_goal62";
                case TaskType.build_humorist_house02: return "goal_txt_goal63";
                case TaskType.build_humorist_house03: return "goal_txt_goal64";

                // Removing creatures uses goal70 to goal74 for the first five tasks and goal94 to
                // goal99 for the later six.
                case TaskType.remove_mantikora: return "goal_txt_goal70";
                case TaskType.remove_mummy: return "goal_txt_goal71";
                case TaskType.remove_sphinks: return "goal_txt_goal72";
                case TaskType.remove_yeti: return "goal_txt_goal73";
                case TaskType.remove_cyclop: return "goal_txt_goal74";
                case TaskType.remove_bogomol: return "goal_txt_goal94";
                case TaskType.remove_iceman: return "goal_txt_goal95";
                case TaskType.remove_leon: return "goal_txt_goal96";
                case TaskType.remove_lohnes: return "goal_txt_goal97";
                case TaskType.remove_ricar: return "goal_txt_goal98";
                case TaskType.remove_robotblack: return "goal_txt_goal99";

                // The balloon, sphinx and related build tasks take goal75 to goal84. Several of
                // these keys are reused by the build tasks at the end of the switch.
                case TaskType.build_airballoon_basket: return "goal_txt_goal75";
                case TaskType.build_airballoon: return "goal_txt_goal76";
                case TaskType.build_head_sfinks: return "goal_txt_goal77";
                case TaskType.build_Holding_device: return "goal_txt_goal78";
                case TaskType.build_lapa_sfinks: return "goal_txt_goal79";
                case TaskType.build_observatory: return "goal_txt_goal80";
                case TaskType.build_ray_gun: return "goal_txt_goal81";
                case TaskType.build_sfinks: return "goal_txt_goal82";
                case TaskType.build_ship: return "goal_txt_goal83";
                case TaskType.build_tower: return "goal_txt_goal84";

                case TaskType.build_platform_move: return "goal_txt_goal85";
                case TaskType.build_subway: return "goal_txt_goal86";
                case TaskType.build_tunnel_crash: return "goal_txt_goal87";
                case TaskType.remove_food: return "goal_txt_goal88";
                case TaskType.remove_gem: return "goal_txt_goal89";
                case TaskType.open_chest_product: return "goal_txt_goal90";
                case TaskType.open_chest_product2: return "goal_txt_goal113";

                case TaskType.build_railw_house01: return "goal_txt_goal91"; // "game_hnt_build10_upgrade01"
                case TaskType.build_railw_house02: return "goal_txt_goal92"; // "game_hnt_build11_upgrade02"
                case TaskType.build_railw_house03: return "goal_txt_goal93"; // "game_hnt_build12_upgrade03"


                // The item-gathering tasks take keys in listing order from goal100 up to goal112,
                // after the first entry.
                case TaskType.gather_bagpipes: return "goal_txt_goal113";
                case TaskType.gather_balmoral: return "goal_txt_goal100";
                case TaskType.gather_binoculars: return "goal_txt_goal101";
                case TaskType.gather_cork_helmet: return "goal_txt_goal102";
                case TaskType.gather_glass_ball: return "goal_txt_goal103";
                case TaskType.gather_golden_plate: return "goal_txt_goal104";
                case TaskType.gather_key: return "goal_txt_goal105";
                case TaskType.gather_kilt: return "goal_txt_goal106";
                case TaskType.gather_knights_hemlet: return "goal_txt_goal107";
                case TaskType.gather_maliiski_shit: return "goal_txt_goal108";
                case TaskType.gather_shotgun: return "goal_txt_goal109";
                case TaskType.gather_stone_with: return "goal_txt_goal110";
                case TaskType.gather_sword: return "goal_txt_goal111";
                case TaskType.gather_toothy_coral: return "goal_txt_goal112";

                case TaskType.restore_eaglenest: return "goal_txt_goal114";
                case TaskType.build_workshop_house01: return "goal_txt_goal115";
                case TaskType.build_workshop_house02: return "goal_txt_goal116";
                case TaskType.build_workshop_house03: return "goal_txt_goal117";

                // Each remove and gather pair for a resource obstacle takes two consecutive keys,
                // with remove first, running from goal124 to goal135.
                case TaskType.remove_coil: return "goal_txt_goal124";       //катушка
                case TaskType.gather_coil: return "goal_txt_goal125";
                case TaskType.remove_barrel: return "goal_txt_goal126";      //бочка
                case TaskType.gather_barrel: return "goal_txt_goal127";
                case TaskType.remove_cart: return "goal_txt_goal128";   //телега
                case TaskType.gather_cart: return "goal_txt_goal129";
                case TaskType.remove_scrapmetal: return "goal_txt_goal130";
                case TaskType.gather_scrapmetal: return "goal_txt_goal131";
                case TaskType.remove_electro: return "goal_txt_goal132";
                case TaskType.gather_electro: return "goal_txt_goal133";
                case TaskType.remove_metalcoil: return "goal_txt_goal134";
                case TaskType.gather_metalcoil: return "goal_txt_goal135";

                case TaskType.build_radiotower: return "build_radiotower";
                // Several build tasks here reuse keys listed earlier. build_harvester returns
                // goal79 like build_lapa_sfinks, and build_boer returns goal77 like
                // build_head_sfinks, so the string alone does not identify the task.
                case TaskType.build_harvester: return "goal_txt_goal79";
                case TaskType.build_boer: return "goal_txt_goal77";
                case TaskType.build_meteoshield: return "goal_txt_goal82";
                case TaskType.build_steamboat: return "goal_txt_goal75";
                case TaskType.build_steamram: return "goal_txt_goal76";
                case TaskType.build_spybaloon: return "goal_txt_goal80";
                case TaskType.build_tent: return "goal_txt_goal83";
                case TaskType.build_dirfinder: return "goal_txt_goal78";
                case TaskType.build_superweapon: return "goal_txt_goal84";


                // Every task without a case returns an empty string, the same result as an
                // out-of-range number passed to the int overload.
                default: return "";
            }
        }

        /// <summary>
        /// Casts the number to AchievementType and delegates, so both overloads give identical
        /// results for the same value.
        /// </summary>
        public static void GetTrophyStrings(int type, out string title, out string body) => GetTrophyStrings((AchievementType)type, out title, out body);
        /// <summary>
        /// Writes the title and body key strings for one achievement into the two out parameters. A
        /// type with no case leaves both as empty strings.
        /// </summary>
        public static void GetTrophyStrings(AchievementType type, out string title, out string body)
        {
            // Both outputs are set before the switch, so every path, including an unmatched type,
            // leaves them definitely assigned as C# requires for out parameters.
            title = "";
            body = "";
            switch (type)
            {
                // In every case the title and body keys share the same stem and differ only in the
                // name or description ending. The goal series covers the Expert, Worker,
                // IskIntellect and OpenedChest20 achievements, and the mission series covers the
                // rest.
                case AchievementType.Expert01: title = "achievements_txt_goal01_name"; body = "achievements_txt_goal01_description"; break;
                case AchievementType.Expert02: title = "achievements_txt_goal02_name"; body = "achievements_txt_goal02_description"; break;
                case AchievementType.Expert03: title = "achievements_txt_goal03_name"; body = "achievements_txt_goal03_description"; break;
                case AchievementType.Expert04: title = "achievements_txt_goal04_name"; body = "achievements_txt_goal04_description"; break;
                case AchievementType.ExpertSE: title = "achievements_txt_goal05_name"; body = "achievements_txt_goal05_description"; break;
                case AchievementType.Worker: title = "achievements_txt_goal06_name"; body = "achievements_txt_goal06_description"; break;
                case AchievementType.IskIntellect: title = "achievements_txt_goal07_name"; body = "achievements_txt_goal07_description"; break;
                case AchievementType.OpenedChest20: title = "achievements_txt_goal08_name"; body = "achievements_txt_goal08_description"; break;
                // The mission series runs from 01 to 07 for the seven achievements listed from
                // here to AllTrophies.
                case AchievementType.AllLevelResource99: title = "achievements_txt_mission01_name"; body = "achievements_txt_mission01_description"; break;
                case AchievementType.RestoreBridge20: title = "achievements_txt_mission02_name"; body = "achievements_txt_mission02_description"; break;
                case AchievementType.TakeResource1000: title = "achievements_txt_mission03_name"; body = "achievements_txt_mission03_description"; break;
                case AchievementType.OtkrPuti: title = "achievements_txt_mission04_name"; body = "achievements_txt_mission04_description"; break;
                case AchievementType.Builder: title = "achievements_txt_mission05_name"; body = "achievements_txt_mission05_description"; break;
                case AchievementType.Champion: title = "achievements_txt_mission06_name"; body = "achievements_txt_mission06_description"; break;
                case AchievementType.AllTrophies: title = "achievements_txt_mission07_name"; body = "achievements_txt_mission07_description"; break;
                // Expert05 to Expert08 continue the goal series after goal08, with the numbers
                // written as 09, 010, 011 and 012 in the keys.
                case AchievementType.Expert05: title = "achievements_txt_goal09_name"; body = "achievements_txt_goal09_description"; break;
                case AchievementType.Expert06: title = "achievements_txt_goal010_name"; body = "achievements_txt_goal010_description"; break;
                case AchievementType.Expert07: title = "achievements_txt_goal011_name"; body = "achievements_txt_goal011_description"; break;
                case AchievementType.Expert08: title = "achievements_txt_goal012_name"; body = "achievements_txt_goal012_description"; break;
            }
        }
    }
}
