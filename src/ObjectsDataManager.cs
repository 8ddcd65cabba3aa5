/*
 * Loads action data from a tab-separated config in the streaming assets folder when the component
 * starts, then answers game queries about what an action on an object type costs, gives back and
 * how long it takes. Start reads the text, ConfigParser turns it into cost and reward rows, and
 * LoadCosts and LoadGives index those rows by the private Act_Type_Raw enum into three tables.
 * Most queries pass an ObjectType and ActionType to getRawActType, which assembles an act name
 * string and parses it back into the enum, then read a table. A name that matches no enum member
 * becomes ACT_NONE, and guarded getters then return an empty ResourcesAmount. The tables stay null
 * until the Start coroutine has finished both loads, so queries must come after that.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Holds no state beyond the three tables built in Start; every public getter derives its
    /// answer from them or from fixed values written in the method.
    /// </summary>
    public class ObjectsDataManager : wqLocalSingletonBehaviour<ObjectsDataManager>
    {
        #region workers

        /// <summary>
        /// Member names are the exact strings used as row names in the config and as the names
        /// getRawActType builds, so renaming or misspelling a member breaks both the config parse
        /// and the name lookup. The numeric values are only used in memory, as the int stored into
        /// each row's type during loading.
        /// </summary>
        private enum Act_Type_Raw
        {
            /// <summary>
            /// Fallback for any assembled name that is not a member. Getters that check ContainsKey
            /// return an empty amount for it, unless the config happens to contain a row named
            /// ACT_NONE.
            /// </summary>
            ACT_NONE = 0,

            /// <summary>
            /// Gather names have no level suffix; getRawActType builds them as act_gather_ plus the
            /// detected kind, so a food resource gives act_gather_food and a sword gives
            /// act_gather_sword.
            /// </summary>
            act_gather_food,
            act_gather_wood,
            act_gather_stone,
            act_gather_gem,
            act_gather_shotgun,
            act_gather_binoculars,
            act_gather_bagpipes,
            act_gather_cork_helmet,
            act_gather_golden_plate,
            act_gather_glass_ball,
            act_gather_kilt,
            act_gather_knights_hemlet,
            act_gather_maliiski_shit,
            act_gather_stone_with,
            act_gather_sword,
            act_gather_toothy_coral,
            act_gather_balmoral,

            /// <summary>
            /// Numbered remove names come from the obstacle branch, which appends the last two
            /// characters of the ObjectType name, e.g. a stone obstacle whose type name ends in 02
            /// resolves to act_remove_stone02.
            /// </summary>
            act_remove_stone01,
            act_remove_stone02,
            act_remove_stone03,
            act_remove_wood01,
            act_remove_wood02,
            act_remove_wood03,
            act_remove_swamp01,
            act_remove_swamp02,
            act_remove_swamp03,
            act_remove_pit01,
            act_remove_pit02,
            act_remove_pit03,
            act_remove_bridge01,
            act_remove_bridge02,
            act_remove_bridge03,

            /// <summary>
            /// House build names are act_build_ plus the house kind plus the two-character suffix
            /// of the type name; GetActionTime also reaches these rows for upgrades after mapping
            /// the type through GameConsts.GetUpgradeType.
            /// </summary>
            act_build_worker_house01,
            act_build_worker_house02,
            act_build_worker_house03,
            act_build_railw_house01,
            act_build_railw_house02,
            act_build_railw_house03,
            act_build_wizard_house01,
            act_build_wizard_house02,
            act_build_wizard_house03,
            act_build_fireman_house01,
            act_build_fireman_house02,
            act_build_fireman_house03,

            /// <summary>
            /// Production building build rows follow the same pattern, e.g. a mill type ending in
            /// 03 resolves to act_build_mill03.
            /// </summary>
            act_build_mill01,
            act_build_mill02,
            act_build_mill03,
            act_build_sawmill01,
            act_build_sawmill02,
            act_build_sawmill03,
            act_build_quarry01,
            act_build_quarry02,
            act_build_quarry03,
            act_build_mine01,
            act_build_mine02,
            act_build_mine03,

            /// <summary>
            /// Fixed names that getRawActType assigns whole, without a suffix, for special map
            /// objects such as the dead tree, the megalith and the portal.
            /// </summary>
            act_plant_tree,
            act_restore_beehive,
            act_enable_portal,
            act_restore_wharf,
            act_feed_fire,
            act_restore_tree,
            act_plant_waterlily,
            act_build_megalith,
            act_build_farm,
            act_restore_signal_tower,
            act_burn_signal_fire,
            act_restore_lotus,
            act_restore_altar,
            act_plant_big_tree,
            act_restore_well,
            act_water_seedbed,
            act_extinguish_building,
            act_kill_monster01,
            act_kill_monster02,
            act_kill_monster03,
            act_open_big_lotus,
            act_restore_big_tree,

            /// <summary>
            /// Production rows carry the per-cycle reward in the gives table and the cycle length
            /// in the time table; act_production_altar is also read directly by GetAltarReward.
            /// </summary>
            act_production_food01,
            act_production_food02,
            act_production_food03,
            act_production_wood01,
            act_production_wood02,
            act_production_wood03,
            act_production_stone01,
            act_production_stone02,
            act_production_stone03,
            act_production_shotgun,
            act_production_binoculars,
            act_production_bagpipes,
            act_production_cork_helmet,
            act_production_golden_plate,
            act_production_glass_ball,
            act_production_key,
            act_production_kilt,
            act_production_knights_hemlet,
            act_production_maliiski_shit,
            act_production_stone_with,
            act_production_sword,
            act_production_toothy_coral,
            act_production_balmoral,
            act_production_gem01,
            act_production_gem02,
            act_production_gem03,
            act_production_altar,
            act_production_farm01,
            act_production_farm02,
            act_production_farm03,
            act_production_farm04,

            /// <summary>
            /// Several of these are read by fixed member rather than by name building:
            /// act_stun_delay by GetStunCooldownTime, act_kill_kraken by GetRemoveKrakenCost and
            /// act_speedup_production by GetSpeedUpProductionCost.
            /// </summary>
            act_stun_delay,
            act_remove_bridge04,
            act_restore_fishnet,
            act_set_table,
            act_turn_on_scene,
            act_kill_kraken,
            act_restore_statue,
            act_kill_monster04,
            act_restore_cableway,
            act_speedup_production,
            act_build_humorist_house01,
            act_build_humorist_house02,
            act_build_humorist_house03,
            act_restore_castle,
            act_remove_fern01,
            act_build_lantern,
            act_plant_jack_lantern,
            act_water_jack_lantern,
            act_enable_jack_lantern,
            act_gather_key,
            act_kill_monster05,
            act_kill_monster06,
            act_kill_monster07,
            act_kill_monster08,
            act_plant_christmas_tree,
            act_wizard_christmas_tree,
            act_enable_christmas_tree,
            act_plant_christmas_ball,
            act_water_christmas_ball,

            /// <summary>
            /// Upgrade names here are built as act_upgrade_ plus QuestObject.GetActString(), so
            /// that string must match the rest of a member name exactly for a lookup to succeed.
            /// </summary>
            act_kill_monster09,
            act_kill_monster10,
            act_kill_monster11,
            act_kill_monster12,
            act_kill_monster13,
            act_kill_monster14,
            act_kill_monster15,
            act_kill_monster16,
            act_kill_monster17,
            act_kill_monster18,
            act_kill_monster19,
            act_upgrade_airballoon_basket_1,
            act_upgrade_airballoon_basket_2,
            act_upgrade_airballoon_1,
            act_upgrade_airballoon_2,
            act_upgrade_head_sfinks_1,
            act_upgrade_head_sfinks_2,
            act_upgrade_Holding_device_1,
            act_upgrade_Holding_device_2,
            act_upgrade_lapa_sfinks_1,
            act_upgrade_lapa_sfinks_2,
            act_upgrade_observatory_1,
            act_upgrade_observatory_2,
            act_upgrade_ray_gun_1,
            act_upgrade_ray_gun_2,
            act_upgrade_sfinks_1,
            act_upgrade_sfinks_2,
            act_upgrade_sfinks_3,
            act_upgrade_ship_1,
            act_upgrade_ship_2,
            act_upgrade_tower_1,
            act_upgrade_tower_2,
            act_remove_food01,
            act_remove_food02,
            act_remove_food03,
            act_remove_gem01,
            act_remove_gem02,
            act_remove_gem03,
            act_remove_shotgun,
            act_remove_binoculars,
            act_remove_bagpipes,
            act_remove_cork_helmet,
            act_remove_golden_plate,
            act_remove_glass_ball,
            act_remove_key,
            act_remove_kilt,
            act_remove_knights_hemlet,
            act_remove_maliiski_shit,
            act_remove_stone_with,
            act_remove_sword,
            act_remove_toothy_coral,
            act_remove_balmoral,
            act_remove_bridge05,
            act_remove_bridge06,
            act_remove_bridge07,
            act_remove_bridge08,
            act_upgrade_platform_move,
            act_build_platform_move,
            act_upgrade_subway,
            act_build_subway,
            act_upgrade_tunnel_crash,
            act_build_tunnel_crash,
            act_restore_eaglenest,
            act_build_workshop_house01,
            act_build_workshop_house02,
            act_build_workshop_house03,
            act_upgrade_radiotower_1,
            act_upgrade_radiotower_2,
            act_upgrade_tent_1,
            act_upgrade_tent_2,
            act_upgrade_tent_3,
            act_upgrade_dirfinder_1,
            act_upgrade_dirfinder_2,
            act_upgrade_dirfinder_3,
            act_upgrade_meteoshield_1,
            act_upgrade_meteoshield_2,
            act_upgrade_meteoshield_3,
            act_upgrade_powerhouse_1,
            act_upgrade_powerhouse_2,
            act_upgrade_powerhouse_3,
            act_upgrade_boer_1,
            act_upgrade_boer_2,
            act_upgrade_boer_3,
            act_upgrade_harvester_1,
            act_upgrade_harvester_2,
            act_upgrade_harvester_3,
            act_upgrade_steamram_1,
            act_upgrade_steamram_2,
            act_upgrade_steamram_3,
            act_upgrade_spybaloon_1,
            act_upgrade_spybaloon_2,
            act_upgrade_spybaloon_3,
            act_upgrade_superweapon_1,
            act_upgrade_superweapon_2,
            act_upgrade_superweapon_3,
            act_gather_coil,
            act_remove_coil,
            act_gather_barrel,
            act_gather_cart,
            act_gather_scrapmetal,
            act_gather_electro,
            act_gather_metalcoil,
            act_remove_barrel,
            act_remove_cart,
            act_remove_scrapmetal,
            act_remove_electro,
            act_remove_metalcoil,
            act_upgrade_spybaloon_4,
            act_upgrade_steamboat_1,
            act_upgrade_steamboat_2,
            act_upgrade_steamboat_3,
            act_upgrade_steamboat_4,
            act_upgrade_steamboat_5,
            act_upgrade_tent_4
        }

        #endregion
        /// <summary>
        /// Cost of each act, filled from the costs table of the config; getters add it into a fresh
        /// ResourcesAmount rather than returning the stored entry.
        /// </summary>
        private Dictionary<Act_Type_Raw, ResourcesAmount> acts_costs;
        /// <summary>
        /// Reward of each act, filled from the gives table of the config; GetReward and
        /// GetAltarReward read it.
        /// </summary>
        private Dictionary<Act_Type_Raw, ResourcesAmount> acts_gives;
        /// <summary>
        /// Duration of each act, filled only from the costs rows, so it has exactly the same keys
        /// as acts_costs.
        /// </summary>
        private Dictionary<Act_Type_Raw, int> acts_time;


        /// <summary>
        /// Relative to Application.streamingAssetsPath; Start joins the two before reading.
        /// </summary>
        private const string configPath = "Config/config.tsv";

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so the file read on mobile can take
        /// several frames; the tables are null until the final two calls run, and any getter used
        /// before then dereferences a null dictionary.
        /// </summary>
        IEnumerator Start()
        {
            // Both tables start null so that configData has a defined value even when neither read
            // branch below runs.
            ConfigData configData = new ConfigData();
            configData.costs = null;
            configData.gives = null;

            // Path.Combine inserts the separator between the streaming assets folder and the
            // relative config path.
            string path = System.IO.Path.Combine(Application.streamingAssetsPath, ObjectsDataManager.configPath);

            // On Android and iOS the file is read through WWW instead of System.IO, since the
            // Android streaming assets folder is inside the application package and is not
            // reachable as a plain file path.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!path.Contains("://"))
                {
                    path = "file://" + path;
                }
                WWW www = new WWW(path);
                yield return www;
                configData = ConfigParser.GetConfigData(www.text);
            }
            else if (System.IO.File.Exists(path))
            {
                // Editor and desktop builds read the file directly, and only when it exists.
                configData = ConfigParser.GetConfigData(System.IO.File.ReadAllText(path));
            }

            // Costs must load first only in the sense that both tables are needed before any
            // query; LoadCosts also builds acts_time, which LoadGives does not touch.
            LoadCosts(configData.costs);
            LoadGives(configData.gives);
        }



        /// <summary>
        /// Builds acts_costs and acts_time from the cost rows. Each row's name is parsed into
        /// Act_Type_Raw and written into the row's type field in place, and InitDictionary then
        /// keys on that field, so the parse has to happen first.
        /// </summary>
        private void LoadCosts(ODActionResourcesData data)
        {
            // New dictionaries are created on each call, so loading twice replaces the tables
            // instead of adding to them.
            acts_costs = new Dictionary<Act_Type_Raw, ResourcesAmount>();
            acts_time = new Dictionary<Act_Type_Raw, int>();
            data.actions_resources.ForEach((ODActionResources a) => {
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // is not a member, so every config row name must match a member exactly.
                a.type = (int)System.Enum.Parse(typeof(Act_Type_Raw), a.name);
                // Dictionary.Add throws on a duplicate key, so each act name may appear only once
                // in the cost rows.
                acts_time.Add((Act_Type_Raw)a.type, a.time);
            });
            InitDictionary(acts_costs, data);
        }

        /// <summary>
        /// Same two-pass scheme as LoadCosts for the reward rows, but without times: the type of
        /// each row is set from its name, then InitDictionary indexes the rows.
        /// </summary>
        private void LoadGives(ODActionResourcesData data)
        {
            acts_gives = new Dictionary<Act_Type_Raw, ResourcesAmount>();
            data.actions_resources.ForEach((ODActionResources a) => {
                // A gives row name that is not an enum member throws here, just as in LoadCosts.
                a.type = (int)System.Enum.Parse(typeof(Act_Type_Raw), a.name);
            });
            InitDictionary(acts_gives, data);
        }

        /// <summary>
        /// Copies each row's resource fields into a new ResourcesAmount and stores it under the
        /// row's parsed type. It relies on the caller having set Obj.type for every row first; an
        /// unset type would be 0, which is ACT_NONE.
        /// </summary>
        private void InitDictionary(Dictionary<Act_Type_Raw, ResourcesAmount> dict, ODActionResourcesData data)
        {
            // Clearing keeps the result a pure image of the given rows even if a filled dictionary
            // is passed in.
            dict.Clear();
            foreach (ODActionResources Obj in data.actions_resources)
            {
                // A new ResourcesAmount per row keeps every entry independent of the config
                // objects and of the other entries.
                ResourcesAmount ra = new ResourcesAmount();
                ra.food = Obj.food;
                ra.wood = Obj.wood;
                ra.stone = Obj.stone;
                ra.gem = Obj.gem;
                // worker, fireman, wizard and humorist are stored the same way as material
                // resources, so a cost can demand units of these kinds and a reward can grant
                // them.
                ra.worker = Obj.worker;
                ra.fireman = Obj.fireman;
                ra.wizard = Obj.wizard;
                ra.humorist = Obj.humorist;
                ra.coil = Obj.coil;
                ra.barrel = Obj.barrel;
                ra.cart = Obj.cart;
                ra.scrapmetal = Obj.scrapmetal;
                ra.electro = Obj.electro;
                ra.metalcoil = Obj.metalcoil;
                ra.robotwork = Obj.robotwork;

                // The named items after this point are copied field by field like the basic
                // resources; a field added to ODActionResources is not picked up unless it is also
                // copied here.
                ra.shotgun = Obj.shotgun;
                ra.binoculars = Obj.binoculars;
                ra.bagpipes = Obj.bagpipes;
                ra.cork_helmet = Obj.cork_helmet;
                ra.golden_plate = Obj.golden_plate;
                ra.glass_ball = Obj.glass_ball;
                ra.key = Obj.key;
                ra.kilt = Obj.kilt;
                ra.knights_hemlet = Obj.knights_hemlet;
                ra.maliiski_shit = Obj.maliiski_shit;
                ra.stone_with = Obj.stone_with;
                ra.sword = Obj.sword;
                ra.toothy_coral = Obj.toothy_coral;
                ra.balmoral = Obj.balmoral;
                // Dictionary.Add throws ArgumentException when two rows parse to the same act.
                dict.Add((Act_Type_Raw)Obj.type, ra);
            }
        }

        #region requests

        /// <summary>
        /// Turns an object type and an action into an Act_Type_Raw by building the member name as a
        /// string. Each case appends fragments chosen by GameConsts predicates, or replaces the
        /// name outright for objects with fixed act names, and the final string is checked against
        /// the enum. Unmatched names give ACT_NONE instead of an exception. objSelf is only read in
        /// the quest-object branch, which needs it to be a QuestObject.
        /// </summary>
        private Act_Type_Raw getRawActType(ObjectType obj, ActionType act, BaseObject objSelf = null)
        {
            // Every branch either appends to this prefix or assigns a full name that begins with
            // it.
            string actName = "act_";
            switch (act)
            {
                // Build, upgrade and enable share one branch; for kinds that are not staged, the
                // action does not change the name, and upgrades reach the next level's row only
                // because callers pass an already-upgraded type.
                case ActionType.Act_Obj_Build:
                case ActionType.Act_Obj_Upgrade:
                case ActionType.Acr_Obj_Enable:
                    {
                        // For the house and building kinds below, build_ plus the kind is later
                        // completed by the two-character suffix step at the end of this case.
                        actName += "build_";
                        // The else-if chain stops at the first predicate that matches, so when
                        // GameConsts classes a type under two kinds, the earlier branch decides
                        // the name.
                        if (GameConsts.IsHouse(obj))
                        {
                            actName += "worker_house";
                        }
                        else if (GameConsts.IsRailwHouse(obj))
                        {
                            actName += "railw_house";
                        }
                        else if (GameConsts.IsFiremanHouse(obj))
                        {
                            actName += "fireman_house";
                        }
                        else if (GameConsts.IsWizardHouse(obj))
                        {
                            actName += "wizard_house";
                        }
                        else if (GameConsts.IsHumoristHouse(obj))
                        {
                            actName += "humorist_house";
                        }
                        else if (GameConsts.IsWorkshopHouse(obj))
                        {
                            actName += "workshop_house";
                        }
                        else if (GameConsts.IsMill(obj))
                        {
                            actName += "mill";
                        }
                        else if (GameConsts.IsMine(obj))
                        {
                            actName += "mine";
                        }
                        else if (GameConsts.IsQuarry(obj))
                        {
                            actName += "quarry";
                        }
                        else if (GameConsts.IsSawmill(obj))
                        {
                            actName += "sawmill";
                        }
                        else if (GameConsts.IsFarm(obj))
                        {
                            actName += "farm";
                        }
                        else if (GameConsts.IsLantern(obj))
                        {
                            actName += "lantern";
                        }
                        else if (GameConsts.IsDeadTree(obj))
                        {
                            // Assignments like this one replace the whole name, discarding the
                            // build_ prefix, and the type is excluded from the suffix step below,
                            // so the name stays act_restore_tree.
                            actName = "act_restore_tree";
                        }
                        else if (GameConsts.IsGardenTree(obj))
                        {
                            // Garden trees have two stages: build plants the tree and upgrade
                            // waters the seedbed. Enable sets no name here, so actName stays
                            // act_build_, which is not a member and resolves to ACT_NONE.
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_plant_tree";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_water_seedbed";
                                }
                            }

                        }
                        else if (GameConsts.IsStoneheadge(obj))
                        {
                            actName = "act_build_megalith";
                        }
                        else if (GameConsts.IsMagicTree(obj))
                        {
                            actName = "act_restore_big_tree";
                        }
                        else if (GameConsts.IsWaterColumn(obj))
                        {
                            actName = "act_restore_well";
                        }
                        else if (GameConsts.IsBeeHives(obj))
                        {
                            actName = "act_restore_beehive";
                        }
                        else if (GameConsts.IsEagleNest(obj))
                        {
                            actName = "act_restore_eaglenest";
                        }
                        else if (GameConsts.IsFishNet(obj))
                        {
                            actName = "act_restore_fishnet";
                        }
                        else if (GameConsts.IsTower(obj))
                        {
                            actName = "act_restore_signal_tower";
                        }
                        else if (GameConsts.IsWharf(obj))
                        {
                            actName = "act_restore_wharf";
                        }
                        else if (GameConsts.IsPortal(obj))
                        {
                            actName = "act_enable_portal";
                        }
                        else if (GameConsts.IsAltar(obj))
                        {
                            actName = "act_restore_altar";
                        }
                        else if (GameConsts.IsCableway(obj))
                        {
                            actName = "act_restore_cableway";
                        }
                        else if (GameConsts.IsStatue(obj))
                        {
                            actName = "act_restore_statue";
                        }
                        else if (GameConsts.IsCastle(obj))
                        {
                            actName = "act_restore_castle";
                        }
                        else if (GameConsts.IsJackLantern(obj))
                        {
                            // Jack lanterns have three stages, one per action sharing this case:
                            // build plants, upgrade waters and enable lights the lantern.
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_plant_jack_lantern";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_water_jack_lantern";
                                }
                                else
                                {
                                    if (act == ActionType.Acr_Obj_Enable)
                                    {
                                        actName = "act_enable_jack_lantern";
                                    }
                                }
                            }

                        }
                        else if (GameConsts.IsChristmasTree(obj))
                        {
                            // Christmas trees use the same three-stage mapping; the upgrade stage
                            // is act_wizard_christmas_tree rather than a watering act.
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_plant_christmas_tree";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_wizard_christmas_tree";
                                }
                                else
                                {
                                    if (act == ActionType.Acr_Obj_Enable)
                                    {
                                        actName = "act_enable_christmas_tree";
                                    }
                                }
                            }

                        }
                        else if (GameConsts.IsChristmasBall(obj))
                        {
                            // Christmas balls have two stages; enable leaves the name incomplete
                            // and resolves to ACT_NONE.
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_plant_christmas_ball";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_water_christmas_ball";
                                }
                            }

                        }
                        else if (GameConsts.IsPlatformMove(obj))
                        {
                            // Platform, subway and tunnel objects map build and upgrade to
                            // separate fixed names; enable resolves to ACT_NONE for them.
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_build_platform_move";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_upgrade_platform_move";
                                }
                            }
                        }
                        else if (GameConsts.IsSubway(obj))
                        {
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_build_subway";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_upgrade_subway";
                                }
                            }
                        }
                        else if (GameConsts.IsTunnelCrash(obj))
                        {
                            if (act == ActionType.Act_Obj_Build)
                            {
                                actName = "act_build_tunnel_crash";
                            }
                            else
                            {
                                if (act == ActionType.Act_Obj_Upgrade)
                                {
                                    actName = "act_upgrade_tunnel_crash";
                                }
                            }
                        }
                        else if (GameConsts.IsAirballoonBasket(obj)
                            || GameConsts.IsAirballoon(obj)
                            || GameConsts.IsHeadSfinks(obj)
                            || GameConsts.IsHoldingDevice(obj)
                            || GameConsts.IsLapaSfinks(obj)
                            || GameConsts.IsObservatory(obj)
                            || GameConsts.IsRayGun(obj)
                            || GameConsts.IsSfinks(obj)
                            || GameConsts.IsShip(obj)
                            || GameConsts.IsTower(obj)
                            || GameConsts.IsRadiotower(obj)
                            || GameConsts.IsTent(obj)
                            || GameConsts.IsDirfinder(obj)
                            || GameConsts.IsMeteoshield(obj)
                            || GameConsts.IsPowerhouse(obj)
                            || GameConsts.IsBoer(obj)
                            || GameConsts.IsHarvester(obj)
                            || GameConsts.IsSteamram(obj)
                            || GameConsts.IsSpybaloon(obj)
                            || GameConsts.IsSteamboat(obj)
                            || GameConsts.IsSuperweapon(obj)
                            )
                        {
                            // Quest objects supply their own name fragment through GetActString,
                            // so the same type can map to different upgrade levels, e.g. a
                            // fragment of ship_2 gives act_upgrade_ship_2. objSelf must be a
                            // QuestObject here, because the as cast yields null for any other
                            // object and for a missing one.
                            QuestObject questObject = objSelf as QuestObject;
                            actName = "act_upgrade_" + questObject.GetActString();
                        }
                        // Only types whose name is still open, such as act_build_mill, get a level
                        // suffix; every kind that received a full fixed name above is excluded
                        // here so the suffix is not appended to it.
                        if (!GameConsts.IsFarm(obj)
                            && !GameConsts.IsDeadTree(obj)
                            && !GameConsts.IsGardenTree(obj)
                            && !GameConsts.IsStoneheadge(obj)
                            && !GameConsts.IsMagicTree(obj)
                            && !GameConsts.IsWaterColumn(obj)
                            && !GameConsts.IsBeeHives(obj)
                            && !GameConsts.IsFishNet(obj)
                            && !GameConsts.IsTower(obj)
                            && !GameConsts.IsWharf(obj)
                            && !GameConsts.IsPortal(obj)
                            && !GameConsts.IsAltar(obj)
                            && !GameConsts.IsStatue(obj)
                            && !GameConsts.IsCableway(obj)
                            && !GameConsts.IsCastle(obj)
                            && !GameConsts.IsLantern(obj)
                            && !GameConsts.IsJackLantern(obj)
                            && !GameConsts.IsKey(obj)
                            && !GameConsts.IsChristmasTree(obj)
                            && !GameConsts.IsChristmasBall(obj)
                            && !GameConsts.IsAirballoonBasket(obj)
                            && !GameConsts.IsAirballoon(obj)
                            && !GameConsts.IsHeadSfinks(obj)
                            && !GameConsts.IsHoldingDevice(obj)
                            && !GameConsts.IsLapaSfinks(obj)
                            && !GameConsts.IsObservatory(obj)
                            && !GameConsts.IsRayGun(obj)
                            && !GameConsts.IsSfinks(obj)
                            && !GameConsts.IsShip(obj)
                            && !GameConsts.IsTower(obj)
                            && !GameConsts.IsPlatformMove(obj)
                            && !GameConsts.IsSubway(obj)
                            && !GameConsts.IsTunnelCrash(obj)
                            && !GameConsts.IsEagleNest(obj)
                            && !GameConsts.IsRadiotower(obj)
                            && !GameConsts.IsTent(obj)
                            && !GameConsts.IsDirfinder(obj)
                            && !GameConsts.IsMeteoshield(obj)
                            && !GameConsts.IsPowerhouse(obj)
                            && !GameConsts.IsBoer(obj)
                            && !GameConsts.IsHarvester(obj)
                            && !GameConsts.IsSteamram(obj)
                            && !GameConsts.IsSpybaloon(obj)
                            && !GameConsts.IsSteamboat(obj)
                            && !GameConsts.IsSuperweapon(obj)
                           )
                        {
                            string typeString = obj.ToString();
                            // Takes the last two characters of the enum name of the type, e.g. a
                            // mill type whose name ends in 02 turns act_build_mill into
                            // act_build_mill02. A type name shorter than two characters makes
                            // Substring throw ArgumentOutOfRangeException.
                            actName += typeString.Substring(typeString.Length - 2, 2);
                        }
                        break;
                    }

                // Production names are production_ plus the output kind of the building and the
                // two-character suffix of its type name, e.g. a sawmill type ending in 01 gives
                // act_production_wood01.
                case ActionType.Act_Res_Product:
                    {
                        actName += "production_";
                        if (GameConsts.IsMill(obj))
                        {
                            actName += "food";
                        }
                        else if (GameConsts.IsSawmill(obj))
                        {
                            actName += "wood";
                        }
                        else if (GameConsts.IsQuarry(obj))
                        {
                            actName += "stone";
                        }
                        else if (GameConsts.IsMine(obj))
                        {
                            actName += "gem";
                        }
                        else if (GameConsts.IsFarm(obj))
                        {
                            actName += "farm";
                        }
                        else if (GameConsts.IsCoil(obj))
                        {
                            actName += "coil";
                        }
                        else if (GameConsts.IsBarrel(obj))
                        {
                            actName += "barrel";
                        }
                        else if (GameConsts.IsCart(obj))
                        {
                            actName += "cart";
                        }
                        else if (GameConsts.IsScrapmetal(obj))
                        {
                            actName += "scrapmetal";
                        }
                        else if (GameConsts.IsElectro(obj))
                        {
                            actName += "electro";
                        }
                        else if (GameConsts.IsMetalcoil(obj))
                        {
                            actName += "metalcoil";
                        }


                        // The suffix is appended for every production type, including ones no
                        // predicate above matched, so an unknown type gives a name like
                        // act_production_ plus two characters that is not a member and resolves to
                        // ACT_NONE.
                        string typeString = obj.ToString();
                        actName += typeString.Substring(typeString.Length - 2, 2);
                        break;
                    }

                // Gather names are act_gather_ plus the resource kind. The four chains below run
                // one after another, not as one else-if chain, so a type that matches predicates
                // in more than one chain gets all of those fragments concatenated; no level suffix
                // is added.
                case ActionType.Act_Res_Take:
                    {
                        actName += "gather_";
                        if (GameConsts.IsFood(obj))
                        {
                            actName += "food";
                        }
                        else if (GameConsts.IsWood(obj))
                        {
                            actName += "wood";
                        }
                        else if (GameConsts.IsStone(obj))
                        {
                            actName += "stone";
                        }
                        else if (GameConsts.IsGem(obj))
                        {
                            actName += "gem";
                        }
                        else if (GameConsts.IsKey(obj))
                        {
                            actName += "key";
                        }
                        else if (GameConsts.IsCoil(obj))
                        {
                            actName += "coil";
                        }
                        else if (GameConsts.IsBarrel(obj))
                        {
                            actName += "barrel";
                        }
                        else if (GameConsts.IsCart(obj))
                        {
                            actName += "cart";
                        }
                        else if (GameConsts.IsScrapmetal(obj))
                        {
                            actName += "scrapmetal";
                        }
                        else if (GameConsts.IsElectro(obj))
                        {
                            actName += "electro";
                        }
                        else if (GameConsts.IsMetalcoil(obj))
                        {
                            actName += "metalcoil";
                        }

                        // Second chain: named items, checked independently of the basic resources
                        // above.
                        if (GameConsts.IsShotgun(obj))
                        {
                            actName += "shotgun";
                        }
                        else if (GameConsts.IsBinoculars(obj))
                        {
                            actName += "binoculars";
                        }
                        else if (GameConsts.Isbagpipes(obj))
                        {
                            actName += "bagpipes";
                        }
                        else if (GameConsts.Iscork_helmet(obj))
                        {
                            actName += "cork_helmet";
                        }
                        else if (GameConsts.Isgolden_plate(obj))
                        {
                            actName += "golden_plate";
                        }

                        // Third chain, again independent, so its fragment is appended after any
                        // fragment from the previous chains.
                        if (GameConsts.Isglass_ball(obj))
                        {
                            actName += "glass_ball";
                        }
                        else if (GameConsts.Iskey(obj))
                        {
                            actName += "key";
                        }
                        else if (GameConsts.Iskilt(obj))
                        {
                            actName += "kilt";
                        }
                        else if (GameConsts.Isknights_hemlet(obj))
                        {
                            actName += "knights_hemlet";
                        }
                        else if (GameConsts.Ismaliiski_shit(obj))
                        {
                            actName += "maliiski_shit";
                        }

                        // Fourth chain of named items, with the same independent appending.
                        if (GameConsts.Isstone_with(obj))
                        {
                            actName += "stone_with";
                        }
                        else if (GameConsts.IsSword(obj))
                        {
                            actName += "sword";
                        }
                        else if (GameConsts.Istoothy_coral(obj))
                        {
                            actName += "toothy_coral";
                        }
                        else if (GameConsts.Isbalmoral(obj))
                        {
                            actName += "balmoral";
                        }

                        break;
                    }
                // Obstacle removal: monsters map to fixed kill names, the coil-like and waterlily
                // obstacles keep the act_ prefix and append a fixed tail, and everything else
                // falls through to the remove_ naming with a level suffix.
                case ActionType.Act_Obst_Remove:
                    {

                        // Each monster kind has one fixed kill number, e.g. a troll obstacle
                        // always resolves to act_kill_monster04 whatever its level.
                        if (GameConsts.IsObst_Sleepyhead(obj))
                        {
                            actName = "act_kill_monster02";
                        }
                        else if (GameConsts.IsObst_Troll(obj))
                        {
                            actName = "act_kill_monster04";
                        }
                        else if (GameConsts.IsObst_Ghost(obj))
                        {
                            actName = "act_kill_monster05";
                        }
                        else if (GameConsts.IsObst_Wolf(obj))
                        {
                            actName = "act_kill_monster06";
                        }
                        else if (GameConsts.IsObst_Idol(obj))
                        {
                            actName = "act_kill_monster07";
                        }
                        else if (GameConsts.IsObst_Bear(obj))
                        {
                            actName = "act_kill_monster08";
                        }
                        else if (GameConsts.IsObst_Mantikora(obj))
                        {
                            actName = "act_kill_monster09";
                        }
                        else if (GameConsts.IsObst_Mummy(obj))
                        {
                            actName = "act_kill_monster10";
                        }
                        else if (GameConsts.IsObst_Sphinks(obj))
                        {
                            actName = "act_kill_monster11";
                        }
                        else if (GameConsts.IsObst_Yeti(obj))
                        {
                            actName = "act_kill_monster12";
                        }
                        else if (GameConsts.IsObst_Cyclop(obj))
                        {
                            actName = "act_kill_monster13";
                        }
                        else if (GameConsts.IsObst_Bogomol(obj))
                        {
                            actName = "act_kill_monster14";
                        }
                        else if (GameConsts.IsObst_Iceman(obj))
                        {
                            actName = "act_kill_monster15";
                        }
                        else if (GameConsts.IsObst_Leon(obj))
                        {
                            actName = "act_kill_monster16";
                        }
                        else if (GameConsts.IsObst_Lohnes(obj))
                        {
                            actName = "act_kill_monster17";
                        }
                        else if (GameConsts.IsObst_Ricar(obj))
                        {
                            actName = "act_kill_monster18";
                        }
                        else if (GameConsts.IsObst_Coil(obj))
                        {
                            // These append to the existing act_ prefix, so the result is
                            // act_remove_coil with no level suffix.
                            actName += "remove_coil";
                        }
                        else if (GameConsts.IsObst_Barrel(obj))
                        {
                            actName += "remove_barrel";
                        }
                        else if (GameConsts.IsObst_Cart(obj))
                        {
                            actName += "remove_cart";
                        }
                        else if (GameConsts.IsObst_Scrapmetal(obj))
                        {
                            actName += "remove_scrapmetal";
                        }
                        else if (GameConsts.IsObst_Electro(obj))
                        {
                            actName += "remove_electro";
                        }
                        else if (GameConsts.IsObst_Metalcoil(obj))
                        {
                            actName += "remove_metalcoil";
                        }
                        else if (GameConsts.IsObst_RobotBlack(obj))
                        {
                            actName = "act_kill_monster19";
                        }
                        else if (GameConsts.IsObst_Waterlily(obj))
                        {
                            // Clearing a waterlily obstacle shares its row with planting, so both
                            // resolve to act_plant_waterlily.
                            actName += "plant_waterlily";
                        }
                        else
                        {
                            // Generic obstacles: remove_ plus the kind, any named-item fragments
                            // from the three independent chains below, and the two-character
                            // suffix, e.g. a swamp obstacle ending in 03 gives act_remove_swamp03.
                            actName += "remove_";
                            if (GameConsts.IsObst_Bridge(obj))
                            {
                                actName += "bridge";
                            }
                            else if (GameConsts.IsObst_Stone(obj))
                            {
                                actName += "stone";
                            }
                            else if (GameConsts.IsObst_Wood(obj))
                            {
                                actName += "wood";
                            }
                            else if (GameConsts.IsObst_Swamp(obj))
                            {
                                actName += "swamp";
                            }
                            else if (GameConsts.IsObst_Pit(obj))
                            {
                                actName += "pit";
                            }
                            else if (GameConsts.IsObst_Fern(obj))
                            {
                                actName += "fern";
                            }
                            else if (GameConsts.IsObst_Food(obj))
                            {
                                actName += "food";
                            }
                            else if (GameConsts.IsObst_Gem(obj))
                            {
                                actName += "gem";
                            }

                            if (GameConsts.IsShotgun(obj))
                            {
                                actName += "shotgun";
                            }
                            else if (GameConsts.IsBinoculars(obj))
                            {
                                actName += "binoculars";
                            }
                            else if (GameConsts.Isbagpipes(obj))
                            {
                                actName += "bagpipes";
                            }
                            else if (GameConsts.Iscork_helmet(obj))
                            {
                                actName += "cork_helmet";
                            }
                            else if (GameConsts.Isgolden_plate(obj))
                            {
                                actName += "golden_plate";
                            }

                            if (GameConsts.Isglass_ball(obj))
                            {
                                actName += "glass_ball";
                            }
                            else if (GameConsts.Iskey(obj))
                            {
                                actName += "key";
                            }
                            else if (GameConsts.Iskilt(obj))
                            {
                                actName += "kilt";
                            }
                            else if (GameConsts.Isknights_hemlet(obj))
                            {
                                actName += "knights_hemlet";
                            }
                            else if (GameConsts.Ismaliiski_shit(obj))
                            {
                                actName += "maliiski_shit";
                            }

                            if (GameConsts.Isstone_with(obj))
                            {
                                actName += "stone_with";
                            }
                            else if (GameConsts.IsSword(obj))
                            {
                                actName += "sword";
                            }
                            else if (GameConsts.Istoothy_coral(obj))
                            {
                                actName += "toothy_coral";
                            }
                            else if (GameConsts.Isbalmoral(obj))
                            {
                                actName += "balmoral";
                            }
                            string typeString = obj.ToString();
                            // The suffix is appended whatever matched above, so a name here always
                            // ends with the last two characters of the type name.
                            actName += typeString.Substring(typeString.Length - 2, 2);
                        }

                        break;
                    }

                case ActionType.Act_Obj_SpeedUpProduction:
                    {
                        // Speed-up is not tied to an object type; every type resolves to the same
                        // act.
                        actName += "speedup_production";
                        break;
                    }
            }

            Act_Type_Raw res = Act_Type_Raw.ACT_NONE;
            // Enum.IsDefined requires an exact, case-sensitive member name, so checking it first
            // avoids the ArgumentException that Enum.Parse would throw for an unmatched name;
            // unmatched names yield ACT_NONE instead.
            if (System.Enum.IsDefined(typeof(Act_Type_Raw), actName))
            {
                res = (Act_Type_Raw)System.Enum.Parse(typeof(Act_Type_Raw), actName);
            }

            return res;
        }

        /// <summary>
        /// Returns the configured build cost of the type, or an empty amount when the type maps to
        /// no act or the act has no cost row.
        /// </summary>
        public ResourcesAmount GetBuildingCost(ObjectType type)
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = getRawActType(type, ActionType.Act_Obj_Build);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }
        public ResourcesAmount GetObstRemoveCost(ObjectType type)
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.ACT_NONE;
            // Resources and keys lying on the map are collected rather than removed, so their cost
            // row is the gather one, e.g. a food resource resolves to act_gather_food.
            if (GameConsts.IsResource(type) || GameConsts.IsKey(type))
            {
                act_type = getRawActType(type, ActionType.Act_Res_Take);
            }
            else
            {
                act_type = getRawActType(type, ActionType.Act_Obst_Remove);
            }
            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Indexes acts_time directly, so a type with no production row, or one that resolves to
        /// ACT_NONE, throws KeyNotFoundException instead of returning 0.
        /// </summary>
        public int GetProductionTime(ObjectType type)
        {
            Act_Type_Raw act_type = getRawActType(type, ActionType.Act_Res_Product);
            return acts_time[act_type];
        }

        /// <summary>
        /// Returns the configured duration of an action on a type, or 0 when no time row matches.
        /// obj is passed through for quest objects, whose act name comes from the object itself.
        /// </summary>
        public int GetActionTime(ObjectType type, ActionType action, BaseObject obj = null)
        {
            // Houses and production buildings have no separate upgrade rows: upgrading to the next
            // level takes as long as building that level, so the type is swapped before the name
            // is built.
            if (action == ActionType.Act_Obj_Upgrade && (
                (GameConsts.IsProductionBuilding(type)) || 
                (GameConsts.IsHouse(type)) || 
                (GameConsts.IsFiremanHouse(type)) ||
                (GameConsts.IsWizardHouse(type)) ||
                (GameConsts.IsHumoristHouse(type)) ||
                (GameConsts.IsRailwHouse(type)) ||
                (GameConsts.IsWorkshopHouse(type))
                ))
            {
                // GameConsts.GetUpgradeType supplies the type whose build row is used, e.g. a mill
                // whose type maps to one ending in 02 reads the act_build_mill02 row.
                type = GameConsts.GetUpgradeType(type);
            }
            Act_Type_Raw act_type = getRawActType(type, action, obj);


            // Missing rows, including ACT_NONE, give a duration of 0 rather than an exception.
            if (acts_time.ContainsKey(act_type))
            {
                return acts_time[act_type];
            }
            return 0;
        }

        /// <summary>
        /// Starts from the altar production reward and keeps only the part that matches the
        /// requested type: a basic resource keeps its own amount and zeroes the other three, e.g.
        /// an altar row of 5 food, 5 wood, 5 stone and 1 gem with Res_Wood gives 5 wood only. Named
        /// items zero all four basic resources. Types not listed keep the whole row. The direct
        /// index throws KeyNotFoundException when the config has no act_production_altar row in the
        /// gives table.
        /// </summary>
        public ResourcesAmount GetAltarReward(ObjectType type)
        {
            ResourcesAmount ra = new ResourcesAmount(acts_gives[Act_Type_Raw.act_production_altar]);
            switch (type)
            {
                // Each basic-resource case zeroes the three others; fields other than food, wood,
                // stone and gem are never changed in this method.
                case (ObjectType.Res_Food):
                    {
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_Gem):
                    {
                        ra.food = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_Wood):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_Stone):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        break;
                    }
                // For every named item the four basic resources are cleared, leaving whatever else
                // the altar row gives.
                case (ObjectType.Res_bagpipes):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_balmoral):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_binoculars):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_cork_helmet):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_glass_ball):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_golden_plate):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_key):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_kilt):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_knights_hemlet):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_maliiski_shit):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_shotgun):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_stone_with):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_sword):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
                case (ObjectType.Res_toothy_coral):
                    {
                        ra.food = 0;
                        ra.gem = 0;
                        ra.wood = 0;
                        ra.stone = 0;
                        break;
                    }
            }
            return ra;
        }

        /// <summary>
        /// Builds the reward of an action on a type. Houses compute their reward from the type
        /// name; other build, removal, gather and production actions read the gives table through
        /// getRawActType. Any other action returns an empty amount.
        /// </summary>
        public ResourcesAmount GetReward(ObjectType type, ActionType action)
        {
            ResourcesAmount ra = new ResourcesAmount();
            // Demolishing gives the same amount as building, so a house returns the same number of
            // units both ways.
            if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Demolish)
            {
                if (GameConsts.IsHouse(type))
                {
                    ra.worker = 1;
                    // The level is read from the digits in the type name: a name containing 2
                    // gives 2 workers, otherwise one containing 3 gives 3, otherwise 1. The 2 is
                    // checked first, so a name containing both digits counts as level 2.
                    if (type.ToString().Contains("2"))
                    {
                        ra.worker = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        ra.worker = 3;
                    }
                }
                else if (GameConsts.IsRailwHouse(type))
                {
                    ra.worker = 1;
                    if (type.ToString().Contains("2"))
                    {
                        ra.worker = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        ra.worker = 3;
                    }
                }
                else if (GameConsts.IsFiremanHouse(type))
                {
                    ra.fireman = 1;
                    if (type.ToString().Contains("2"))
                    {
                        ra.fireman = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        ra.fireman = 3;
                    }
                }
                else if (GameConsts.IsWizardHouse(type))
                {
                    ra.wizard = 1;
                    if (type.ToString().Contains("2"))
                    {
                        ra.wizard = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        ra.wizard = 3;
                    }
                }
                else if (GameConsts.IsHumoristHouse(type))
                {
                    ra.humorist = 1;
                    if (type.ToString().Contains("2"))
                    {
                        ra.humorist = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        ra.humorist = 3;
                    }
                }
                else if (GameConsts.IsWorkshopHouse(type))
                {
                    // Workshop houses follow the same digit rule and set the humorist count.
                    ra.humorist = 1;
                    if (type.ToString().Contains("2"))
                    {
                        ra.humorist = 2;
                    }
                    else if (type.ToString().Contains("3"))
                    {
                        ra.humorist = 3;
                    }
                }
                else
                {
                    // Buildings other than houses take their build reward from the gives table; a
                    // type without a row returns an empty amount.
                    Act_Type_Raw act_type = getRawActType(type, ActionType.Act_Obj_Build);
                    if (acts_gives.ContainsKey(act_type))
                    {
                        ra.AddResources(acts_gives[act_type]);
                    }
                }
            }
            else if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
            {
                // A resource lying on the map is gathered rather than removed, so its reward is
                // looked up under the gather name.
                if (action == ActionType.Act_Obst_Remove && GameConsts.IsResource(type))
                {
                    action = ActionType.Act_Res_Take;
                }
                Act_Type_Raw act_type = getRawActType(type, action);
                if (acts_gives.ContainsKey(act_type))
                {
                    ra.AddResources(acts_gives[act_type]);
                }
            }
            else if (action == ActionType.Act_Res_Product || action == ActionType.Act_Obj_Work)
            {
                // Work on a building reads the same row as its production.
                if (action == ActionType.Act_Obj_Work)
                {
                    action = ActionType.Act_Res_Product;
                }
                Act_Type_Raw act_type = getRawActType(type, action);
                if (acts_gives.ContainsKey(act_type))
                {
                    ra.AddResources(acts_gives[act_type]);
                }
            }
            return ra;
        }


        /// <summary>
        /// Does not read the config; the amount comes entirely from
        /// ResourcesAmount.AddSpecialResources with the given id and count.
        /// </summary>
        public ResourcesAmount GetSpecialReward(int idResource, int Count)
        {
            ResourcesAmount ra = new ResourcesAmount();
            ra.AddSpecialResources(idResource, Count);



            return ra;
        }

        /// <summary>
        /// Reads the build cost of the type returned by GameConsts.GetUpgradeType, since houses and
        /// production buildings have no upgrade rows of their own; curLevel does not take part in
        /// the lookup.
        /// </summary>
        public ResourcesAmount GetUpgradeCost(ObjectType type, int curLevel)
        {
            ResourcesAmount ra = new ResourcesAmount();
            type = GameConsts.GetUpgradeType(type);
            Act_Type_Raw act_type = getRawActType(type, ActionType.Act_Obj_Upgrade);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Resolves through the garden-tree upgrade branch of getRawActType, which gives
        /// act_water_seedbed when GameConsts classes Obj_GardenTree as a garden tree.
        /// </summary>
        public ResourcesAmount GetTreeGrowCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            ObjectType objType = ObjectType.Obj_GardenTree;
            Act_Type_Raw act_type = getRawActType(objType, ActionType.Act_Obj_Upgrade);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Resolves to act_water_jack_lantern through the jack-lantern upgrade branch of
        /// getRawActType.
        /// </summary>
        public ResourcesAmount GetJackLanternGrowCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            ObjectType objType = ObjectType.Obj_JackLantern;
            Act_Type_Raw act_type = getRawActType(objType, ActionType.Act_Obj_Upgrade);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Resolves to act_wizard_christmas_tree through the Christmas-tree upgrade branch of
        /// getRawActType.
        /// </summary>
        public ResourcesAmount GetChristmasTreeGrowCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            ObjectType objType = ObjectType.Obj_Christmas_Tree;
            Act_Type_Raw act_type = getRawActType(objType, ActionType.Act_Obj_Upgrade);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Resolves to act_water_christmas_ball through the Christmas-ball upgrade branch of
        /// getRawActType.
        /// </summary>
        public ResourcesAmount GetChristmasBallGrowCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            ObjectType objType = ObjectType.Obj_Christmas_Ball;
            Act_Type_Raw act_type = getRawActType(objType, ActionType.Act_Obj_Upgrade);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Only kinds with an enable stage map to a row, e.g. a jack lantern gives
        /// act_enable_jack_lantern and a portal gives act_enable_portal; other types end with an
        /// incomplete or unmatched name and return an empty amount.
        /// </summary>
        public ResourcesAmount GetEnableCost(ObjectType objType)
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = getRawActType(objType, ActionType.Acr_Obj_Enable);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// A dead tree built through getRawActType resolves to act_restore_tree, so this returns
        /// the restore cost from that row.
        /// </summary>
        public ResourcesAmount GetTreeRestoreCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            ObjectType objType = ObjectType.Obj_DeadTree;
            Act_Type_Raw act_type = getRawActType(objType, ActionType.Act_Obj_Build);

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// acts_costs and acts_time are filled from the same rows in LoadCosts, so the cost key
        /// check also guarantees the time entry exists. The cooldown is the configured integer time
        /// converted to float, or 0 without a stun_delay row.
        /// </summary>
        public float GetStunCooldownTime()
        {
            if (acts_costs.ContainsKey(Act_Type_Raw.act_stun_delay))
            {
                return (float)acts_time[Act_Type_Raw.act_stun_delay];
            }
            return 0;
        }

        /// <summary>
        /// Uses the fixed act_kill_monster01 row, which none of the obstacle mappings in
        /// getRawActType produce.
        /// </summary>
        public ResourcesAmount GetGremlinKillCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_kill_monster01;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Reads the act_burn_signal_fire row directly; building a tower through getRawActType
        /// resolves to act_restore_signal_tower, a different row.
        /// </summary>
        public ResourcesAmount GetSignalTowerBurnCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_burn_signal_fire;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// The same act_plant_waterlily row that removing a waterlily obstacle resolves to in
        /// getRawActType.
        /// </summary>
        public ResourcesAmount GetWaterlilyPlantCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_plant_waterlily;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Reads the fixed act_kill_kraken row, which no branch of getRawActType produces.
        /// </summary>
        public ResourcesAmount GetRemoveKrakenCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_kill_kraken;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Same row as the speed-up action in getRawActType, read here without building the name.
        /// </summary>
        public ResourcesAmount GetSpeedUpProductionCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_speedup_production;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Builds the name the same way as the quest-object branch of getRawActType but for any
        /// object that is a QuestObject, with no type check. obj must be a QuestObject, since the
        /// as cast gives null otherwise; an unmatched name falls back to ACT_NONE and an empty
        /// amount.
        /// </summary>
        public ResourcesAmount GetQuestObjUpgradeCost(BaseObject obj)
        {
            QuestObject questObject = obj as QuestObject;

            ResourcesAmount ra = new ResourcesAmount();
            string actName = "act_upgrade_" + questObject.GetActString();
            Act_Type_Raw res = Act_Type_Raw.ACT_NONE;
            if (System.Enum.IsDefined(typeof(Act_Type_Raw), actName))
            {
                res = (Act_Type_Raw)System.Enum.Parse(typeof(Act_Type_Raw), actName);
            }
            if (acts_costs.ContainsKey(res))
            {
                ra.AddResources(acts_costs[res]);
            }
            return ra;
        }

        /// <summary>
        /// Reads the fixed act_upgrade_tunnel_crash row; the obj argument takes no part in the
        /// lookup.
        /// </summary>
        public ResourcesAmount GetTunnelCrashUpgradeCost(BaseObject obj)
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_upgrade_tunnel_crash;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Reads the fixed act_upgrade_subway row; the obj argument takes no part in the lookup.
        /// </summary>
        public ResourcesAmount GetSubwayUpgradeCost(BaseObject obj)
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_upgrade_subway;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Reads the fixed act_upgrade_platform_move row; the obj argument takes no part in the
        /// lookup.
        /// </summary>
        public ResourcesAmount GetPlatformMoveUpgradeCost(BaseObject obj)
        {
            ResourcesAmount ra = new ResourcesAmount();
            Act_Type_Raw act_type = Act_Type_Raw.act_upgrade_platform_move;

            if (acts_costs.ContainsKey(act_type))
            {
                ra.AddResources(acts_costs[act_type]);
            }
            return ra;
        }

        /// <summary>
        /// Not read from the config: opening a chest always costs exactly one worker and nothing
        /// else.
        /// </summary>
        public ResourcesAmount GetChestProductOpenCost()
        {
            ResourcesAmount ra = new ResourcesAmount();
            ra.worker = 1;

            return ra;
        }

        #endregion
    }
}
