/*
 * Tracks a level's goals: up to six task slots, each holding a type, a target and a current count,
 * plus four end-condition amounts that are reduced by a fixed delta on Hard difficulty. LoadData
 * fills the slots and maps each task type to the object type or resource type that advances it. It
 * then subscribes to player resource changes and to object creation and destruction. A resource
 * change copies the player's held amount into the matching slots, while a created or destroyed
 * object adds one to each slot mapped to its type, after variant types are folded together and
 * unfinished objects are filtered out. Each update raises event_taskChanged and defers a check
 * that raises event_tasksCompleted once every slot has reached its target, and ClearAll resets the
 * slots, maps and subscriptions before another load.
 */
using System.Collections.Generic;

using System;

using UnityEngine;

namespace TimeManagerEngine
{
    public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
    {
        private int _endConditionAmountTotal;
        /// <summary>
        /// Holds the raw total from level data. The getter subtracts
        /// ProjectSettings.I.complexityHardDelta when the selected profile entry's complexity
        /// equals Hard. Example: a stored 300 with a delta of 20 reads as 280 on Hard and 300
        /// otherwise.
        /// </summary>
        public int endConditionAmountTotal
        {
            get
            {
                // Difficulty is looked up through PlayerProfile.I.data.ids[selectedId] on every
                // read, so a change of the selected entry or of its complexity changes the value
                // returned mid-level.
                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == (int)SelectorComplexity.Complexity.Hard)
                {
                    return _endConditionAmountTotal - ProjectSettings.I.complexityHardDelta;
                }
                else
                {
                    return _endConditionAmountTotal;
                }
            }
            set { _endConditionAmountTotal = value; }
        }
        private int _endConditionAmount03;
        /// <summary>
        /// Uses the same Hard adjustment as the total: the raw third-tier amount, minus the delta
        /// when the selected complexity is Hard.
        /// </summary>
        public int endConditionAmount03
        {
            get
            {
                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == (int)SelectorComplexity.Complexity.Hard)
                {
                    return _endConditionAmount03 - ProjectSettings.I.complexityHardDelta;
                }
                else
                {
                    return _endConditionAmount03;
                }
            }
            set { _endConditionAmount03 = value; }
        }
        private int _endConditionAmount02;
        /// <summary>
        /// Second-tier amount with the same Hard adjustment applied on each read.
        /// </summary>
        public int endConditionAmount02
        {
            get
            {
                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == (int)SelectorComplexity.Complexity.Hard)
                {
                    return _endConditionAmount02 - ProjectSettings.I.complexityHardDelta;
                }
                else
                {
                    return _endConditionAmount02;
                }
            }
            set { _endConditionAmount02 = value; }
        }
        private int _endConditionAmount01;
        /// <summary>
        /// First-tier amount with the same Hard adjustment; LoadData stores it raised to at least
        /// the raw total.
        /// </summary>
        public int endConditionAmount01
        {
            get
            {
                if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].complexity == (int)SelectorComplexity.Complexity.Hard)
                {
                    return _endConditionAmount01 - ProjectSettings.I.complexityHardDelta;
                }
                else
                {
                    return _endConditionAmount01;
                }
            }
            set { _endConditionAmount01 = value; }
        }
        /// <summary>
        /// Loop counter kept as a field; LoadData and the resource handler both use it as their
        /// slot index.
        /// </summary>
        private int i;
        /// <summary>
        /// Fixed slot count: every per-task array below is sized by it, and every loop over the
        /// slots stops at it.
        /// </summary>
        private static readonly int maxNumTasks = 6;
        /// <summary>
        /// Task type per slot, stored as the int value of a TaskType. A value of 0 marks an empty
        /// slot, which AddToDictionaries skips without logging.
        /// </summary>
        [HideInInspector] public int[] taskType = new int[maxNumTasks];
        /// <summary>
        /// Target count per slot. Empty slots keep 0, and CheckIfTasksCompleted treats 0 of 0 as
        /// already met.
        /// </summary>
        [HideInInspector] public int[] taskAmount = new int[maxNumTasks];
        /// <summary>
        /// Progress per slot: for gather slots the player's absolute held amount, for all other
        /// mapped slots a running tally of matching creations or destructions.
        /// </summary>
        [HideInInspector] public int[] taskHaveAmount = new int[maxNumTasks];

        /// <summary>
        /// Slot index to the resource whose held amount sets that slot's progress.
        /// </summary>
        private Dictionary<int, ResourceType> resourcesIndexes = new Dictionary<int, ResourceType>();
        /// <summary>
        /// Slot index to the object type whose creation or destruction adds one to that slot. Each
        /// switch case in AddToDictionaries writes to only one of the two maps.
        /// </summary>
        private Dictionary<int, ObjectType> objectsIndexes = new Dictionary<int, ObjectType>();

        /// <summary>
        /// Raised by CheckIfTasksCompleted once all six slots meet their targets, and by
        /// Edt_ForceWin without any check.
        /// </summary>
        public event Action event_tasksCompleted;
        /// <summary>
        /// Raised at the end of LoadData and after each slot update so listeners can redraw
        /// progress.
        /// </summary>
        public event Action event_taskChanged;

        public override void DoDestroy()
        {
            // Detaches the resource handler from Player before the base teardown runs, so resource
            // changes no longer call into this component.
            Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            base.DoDestroy();
        }

        /// <summary>
        /// Returns the manager to an empty state so that LoadData can run again. The maps must be
        /// empty because AddToDictionaries uses Dictionary.Add, which throws on a slot index
        /// already present, and the handlers are removed so the next LoadData does not subscribe
        /// them a second time.
        /// </summary>
        public void ClearAll()
        {
            endConditionAmountTotal = 0;
            endConditionAmount03 = 0;
            endConditionAmount02 = 0;
            endConditionAmount01 = 0;
            // Clears all six slots, including those past the last loaded task, because LoadData
            // only writes as many slots as the level has tasks.
            for (int i = 0; i < maxNumTasks; i++)
            {
                taskType[i] = 0;
                taskAmount[i] = 0;
                taskHaveAmount[i] = 0;
            }
            objectsIndexes.Clear();
            resourcesIndexes.Clear();
            // Removing a handler that was never added leaves a C# event unchanged, so ClearAll can
            // also run before the first LoadData.
            Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            GameLogicManager.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
            GameLogicManager.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
        }

        public void LoadData(LDStartCondition start_condition, LDEndCondition end_condition, List<LDTask> level_tasks)
        {
            endConditionAmountTotal = end_condition.end_condition_total;
            endConditionAmount03 = end_condition.end_condition_amount03;
            endConditionAmount02 = end_condition.end_condition_amount02;
            // The first-tier amount is raised to at least the total. Both are stored raw, so on
            // Hard the delta is subtracted once from each when it is read.
            endConditionAmount01 = Mathf.Max(end_condition.end_condition_amount01, end_condition.end_condition_total);

            // Slots from level_tasks.Count up to six are not written here and keep what ClearAll
            // left, normally type 0 and target 0.
            for (i = 0; i < level_tasks.Count; i++)
            {
                // A level with more than six tasks stops filling slots here; the extra tasks are
                // dropped and the first six are tracked.
                if (i >= maxNumTasks)
                {
                    break;
                }
                taskType[i] = level_tasks[i].task_type;
                taskAmount[i] = level_tasks[i].task_amount;
                // Every loaded slot starts at zero. A gather slot only reflects the player's
                // holdings after the next resource change, since nothing here reads the current
                // amount.
                taskHaveAmount[i] = 0;
                // Registers the slot in one map, or in neither for type 0 or an unmapped type.
                AddToDictionaries(i);
            }

            // Subscribing after the slots are filled means the handlers work against the loaded
            // table; the subscriptions stay until ClearAll removes them.
            Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
            GameLogicManager.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
            GameLogicManager.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;
            // A single change notification covers the whole load, so listeners can show the new
            // targets.
            if (event_taskChanged != null)
            {
                event_taskChanged();
            }
        }

        /// <summary>
        /// Translates the slot's TaskType into what advances it: build, remove, restore and similar
        /// tasks go into objectsIndexes with the object type to watch, and gather tasks go into
        /// resourcesIndexes with the resource to read. Example: build_mill02 in slot 3 stores 3
        /// with Obj_Mill02, so each Obj_Mill02 creation adds one to slot 3.
        /// </summary>
        private void AddToDictionaries(int index)
        {
            // The stored int is cast back to the enum; any value without a case falls to default.
            switch ((TaskType)taskType[index])
            {
                case TaskType.build_fireman_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse01);
                    break;
                case TaskType.build_fireman_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse02);
                    break;
                case TaskType.build_fireman_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_FiremanHouse03);
                    break;

                case TaskType.build_mill01:
                    objectsIndexes.Add(index, ObjectType.Obj_Mill01);
                    break;
                case TaskType.build_mill02:
                    objectsIndexes.Add(index, ObjectType.Obj_Mill02);
                    break;
                case TaskType.build_mill03:
                    objectsIndexes.Add(index, ObjectType.Obj_Mill03);
                    break;

                case TaskType.build_mine01:
                    objectsIndexes.Add(index, ObjectType.Obj_Mine01);
                    break;
                case TaskType.build_mine02:
                    objectsIndexes.Add(index, ObjectType.Obj_Mine02);
                    break;
                case TaskType.build_mine03:
                    objectsIndexes.Add(index, ObjectType.Obj_Mine03);
                    break;

                case TaskType.build_quarry01:
                    objectsIndexes.Add(index, ObjectType.Obj_Quarry01);
                    break;
                case TaskType.build_quarry02:
                    objectsIndexes.Add(index, ObjectType.Obj_Quarry02);
                    break;
                case TaskType.build_quarry03:
                    objectsIndexes.Add(index, ObjectType.Obj_Quarry03);
                    break;

                case TaskType.build_sawmill01:
                    objectsIndexes.Add(index, ObjectType.Obj_Sawmill01);
                    break;
                case TaskType.build_sawmill02:
                    objectsIndexes.Add(index, ObjectType.Obj_Sawmill02);
                    break;
                case TaskType.build_sawmill03:
                    objectsIndexes.Add(index, ObjectType.Obj_Sawmill03);
                    break;

                case TaskType.build_wizard_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_WizardHouse01);
                    break;
                case TaskType.build_wizard_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_WizardHouse02);
                    break;
                case TaskType.build_wizard_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_WizardHouse03);
                    break;

                case TaskType.build_worker_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_House01);
                    break;
                case TaskType.build_worker_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_House02);
                    break;
                case TaskType.build_worker_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_House03);
                    break;

                case TaskType.build_humorist_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse01);
                    break;
                case TaskType.build_humorist_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse02);
                    break;
                case TaskType.build_humorist_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_HumoristHouse03);
                    break;

                // Gather tasks map to resources rather than objects, so their progress is
                // overwritten from the player's holdings instead of counted up.
                case TaskType.gather_food:
                    resourcesIndexes.Add(index, ResourceType.Res_Food);
                    break;
                case TaskType.gather_gem:
                    resourcesIndexes.Add(index, ResourceType.Res_Gem);
                    break;
                case TaskType.gather_stone:
                    resourcesIndexes.Add(index, ResourceType.Res_Stone);
                    break;
                case TaskType.gather_wood:
                    resourcesIndexes.Add(index, ResourceType.Res_Wood);
                    break;

                case TaskType.gather_bagpipes:
                    resourcesIndexes.Add(index, ResourceType.Res_bagpipes);
                    break;
                case TaskType.gather_balmoral:
                    resourcesIndexes.Add(index, ResourceType.Res_balmoral);
                    break;
                case TaskType.gather_binoculars:
                    resourcesIndexes.Add(index, ResourceType.Res_binoculars);
                    break;
                case TaskType.gather_cork_helmet:
                    resourcesIndexes.Add(index, ResourceType.Res_cork_helmet);
                    break;
                case TaskType.gather_glass_ball:
                    resourcesIndexes.Add(index, ResourceType.Res_glass_ball);
                    break;
                case TaskType.gather_golden_plate:
                    resourcesIndexes.Add(index, ResourceType.Res_golden_plate);
                    break;
                case TaskType.gather_key:
                    resourcesIndexes.Add(index, ResourceType.Res_key);
                    break;
                case TaskType.gather_kilt:
                    resourcesIndexes.Add(index, ResourceType.Res_kilt);
                    break;
                case TaskType.gather_knights_hemlet:
                    resourcesIndexes.Add(index, ResourceType.Res_knights_hemlet);
                    break;
                case TaskType.gather_maliiski_shit:
                    resourcesIndexes.Add(index, ResourceType.Res_maliiski_shit);
                    break;
                case TaskType.gather_shotgun:
                    resourcesIndexes.Add(index, ResourceType.Res_shotgun);
                    break;
                case TaskType.gather_stone_with:
                    resourcesIndexes.Add(index, ResourceType.Res_stone_with);
                    break;
                case TaskType.gather_sword:
                    resourcesIndexes.Add(index, ResourceType.Res_sword);
                    break;
                case TaskType.gather_toothy_coral:
                    resourcesIndexes.Add(index, ResourceType.Res_toothy_coral);
                    break;


                // Obstacle tasks name the 01 variant; the destruction handler folds the other
                // numbered variants onto it, so removing any of them counts.
                case TaskType.build_bridge:
                    objectsIndexes.Add(index, ObjectType.Obst_Bridge01);
                    break;
                case TaskType.remove_pit:
                    objectsIndexes.Add(index, ObjectType.Obst_Pit01);
                    break;
                case TaskType.remove_wood:
                    objectsIndexes.Add(index, ObjectType.Obst_Wood01);
                    break;
                case TaskType.remove_stone:
                    objectsIndexes.Add(index, ObjectType.Obst_Stone01);
                    break;
                case TaskType.remove_swamp:
                    objectsIndexes.Add(index, ObjectType.Obst_Swamp01);
                    break;

                // Several items have a paired remove task and gather task: the remove slot is
                // advanced by destroying the obstacle, the gather slot by the resulting resource
                // amount.
                case TaskType.remove_coil:
                    objectsIndexes.Add(index, ObjectType.Obst_Coil);
                    break;
                case TaskType.gather_coil:
                    resourcesIndexes.Add(index, ResourceType.Res_Coil);
                    break;

                case TaskType.remove_barrel:
                    objectsIndexes.Add(index, ObjectType.Obst_Barrel);
                    break;
                case TaskType.gather_barrel:
                    resourcesIndexes.Add(index, ResourceType.Res_Barrel);
                    break;

                case TaskType.remove_cart:
                    objectsIndexes.Add(index, ObjectType.Obst_Cart);
                    break;
                case TaskType.gather_cart:
                    resourcesIndexes.Add(index, ResourceType.Res_Cart);
                    break;

                case TaskType.remove_scrapmetal:
                    objectsIndexes.Add(index, ObjectType.Obst_Scrapmetal);
                    break;
                case TaskType.gather_scrapmetal:
                    resourcesIndexes.Add(index, ResourceType.Res_Scrapmetal);
                    break;

                case TaskType.remove_electro:
                    // remove_electro watches Obj_chest_product2, which the destruction handler
                    // passes through unchanged, so destroying that chest advances this slot.
                    objectsIndexes.Add(index, ObjectType.Obj_chest_product2);
                    break;
                case TaskType.gather_electro:
                    resourcesIndexes.Add(index, ResourceType.Res_Electro);
                    break;

                case TaskType.remove_metalcoil:
                    objectsIndexes.Add(index, ObjectType.Obst_Metalcoil);
                    break;
                case TaskType.gather_metalcoil:
                    resourcesIndexes.Add(index, ResourceType.Res_Metalcoil);
                    break;


                case TaskType.remove_bagpipes:
                    objectsIndexes.Add(index, ObjectType.Obst_bagpipes);
                    break;
                case TaskType.remove_balmoral:
                    objectsIndexes.Add(index, ObjectType.Obst_balmoral);
                    break;
                case TaskType.remove_binoculars:
                    objectsIndexes.Add(index, ObjectType.Obst_binoculars);
                    break;
                case TaskType.remove_cork_helmet:
                    objectsIndexes.Add(index, ObjectType.Obst_cork_helmet);
                    break;
                case TaskType.remove_glass_ball:
                    objectsIndexes.Add(index, ObjectType.Obst_glass_ball);
                    break;
                case TaskType.remove_golden_plate:
                    objectsIndexes.Add(index, ObjectType.Obst_golden_plate);
                    break;
                case TaskType.remove_key:
                    objectsIndexes.Add(index, ObjectType.Obst_key);
                    break;
                case TaskType.remove_kilt:
                    objectsIndexes.Add(index, ObjectType.Obst_kilt);
                    break;
                case TaskType.remove_knights_hemlet:
                    objectsIndexes.Add(index, ObjectType.Obst_knights_hemlet);
                    break;
                case TaskType.remove_maliiski_shit:
                    objectsIndexes.Add(index, ObjectType.Obst_maliiski_shit);
                    break;
                case TaskType.remove_shotgun:
                    objectsIndexes.Add(index, ObjectType.Obst_shotgun);
                    break;
                case TaskType.remove_stone_with:
                    objectsIndexes.Add(index, ObjectType.Obst_stone_with);
                    break;
                case TaskType.remove_sword:
                    objectsIndexes.Add(index, ObjectType.Obst_sword);
                    break;
                case TaskType.remove_toothy_coral:
                    objectsIndexes.Add(index, ObjectType.Obst_toothy_coral);
                    break;

                case TaskType.restore_tree:
                    objectsIndexes.Add(index, ObjectType.Obj_DeadTree);
                    break;
                case TaskType.restore_farm:
                    // The creation handler maps every object that reports IsFarm to Obj_Farm01, so
                    // any farm variant advances restore_farm.
                    objectsIndexes.Add(index, ObjectType.Obj_Farm01);
                    break;
                case TaskType.build_megalith:
                    objectsIndexes.Add(index, ObjectType.Obj_Stoneheadge);
                    break;
                
                case TaskType.take_seed:
                    objectsIndexes.Add(index, ObjectType.Obj_MagicTree);
                    break;
                case TaskType.plant_tree:
                    // The creation handler only counts a GardenTree that is created in its tree
                    // state.
                    objectsIndexes.Add(index, ObjectType.Obj_GardenTree);
                    break;
               
                case TaskType.restore_wharf:
                    objectsIndexes.Add(index, ObjectType.Obj_Wharf);
                    break;
              
                case TaskType.plant_waterlily:
                    // The destruction handler skips a waterlily whose additionalInfo_1 is 1, so
                    // removing that one does not advance this slot.
                    objectsIndexes.Add(index, ObjectType.Obst_Waterlily);
                    break;
                
                case TaskType.enable_portal:
                    objectsIndexes.Add(index, ObjectType.Obj_Portal);
                    break;
                
                case TaskType.restore_altar:
                    objectsIndexes.Add(index, ObjectType.Obj_Altar);
                    break;
              
                case TaskType.restore_beehive:
                    objectsIndexes.Add(index, ObjectType.Obj_Behives);
                    break;
                
                case TaskType.restore_well:
                    objectsIndexes.Add(index, ObjectType.Obj_WaterColumn);
                    break;
                
                case TaskType.restore_net:
                    objectsIndexes.Add(index, ObjectType.Obj_FishNet);
                    break;
                
                case TaskType.build_statue:
                    objectsIndexes.Add(index, ObjectType.Obj_Statue);
                    break;
                
                case TaskType.build_cableway:
                    objectsIndexes.Add(index, ObjectType.Obj_Cableway);
                    break;

                case TaskType.remove_troll:
                    objectsIndexes.Add(index, ObjectType.Obst_Troll);
                    break;
                
                case TaskType.restore_castle:
                    objectsIndexes.Add(index, ObjectType.Obj_Castle);
                    break;
               
                case TaskType.set_table:
                    // Destroying either Obst_Slepyhead or Obst_Slepyhead2 counts toward set_table.
                    objectsIndexes.Add(index, ObjectType.Obst_Slepyhead);
                    break;


                case TaskType.remove_mantikora:
                    objectsIndexes.Add(index, ObjectType.Obst_Mantikora);
                    break;
                case TaskType.remove_mummy:
                    objectsIndexes.Add(index, ObjectType.Obst_Mummy);
                    break;
                case TaskType.remove_sphinks:
                    objectsIndexes.Add(index, ObjectType.Obst_Sphinks);
                    break;
                case TaskType.remove_yeti:
                    objectsIndexes.Add(index, ObjectType.Obst_Yeti);
                    break;


                case TaskType.remove_cyclop:
                    objectsIndexes.Add(index, ObjectType.Obst_Cyclop);
                    break;
                case TaskType.remove_bogomol:
                    objectsIndexes.Add(index, ObjectType.Obst_Bogomol);
                    break;
                case TaskType.remove_iceman:
                    objectsIndexes.Add(index, ObjectType.Obst_Iceman);
                    break;
                case TaskType.remove_lohnes:
                    objectsIndexes.Add(index, ObjectType.Obst_Lohnes);
                    break;
                case TaskType.remove_ricar:
                    objectsIndexes.Add(index, ObjectType.Obst_Ricar);
                    break;
                case TaskType.remove_leon:
                    objectsIndexes.Add(index, ObjectType.Obst_Leon);
                    break;
                case TaskType.remove_robotblack:
                    objectsIndexes.Add(index, ObjectType.Obst_RobotBlack);
                    break;


                case TaskType.build_airballoon_basket:
                    // These quest-object builds are credited by CheckTaskSpecial six seconds after
                    // creation, and only when the object already reports IsCompleted at the moment
                    // it is created.
                    objectsIndexes.Add(index, ObjectType.Obj_airballoon_basket);
                    break;
                case TaskType.build_airballoon:
                    objectsIndexes.Add(index, ObjectType.Obj_airballoon);
                    break;
                case TaskType.build_head_sfinks:
                    objectsIndexes.Add(index, ObjectType.Obj_head_sfinks);
                    break;
                case TaskType.build_Holding_device:
                    objectsIndexes.Add(index, ObjectType.Obj_Holding_device);
                    break;
                case TaskType.build_lapa_sfinks:
                    objectsIndexes.Add(index, ObjectType.Obj_lapa_sfinks);
                    break;
                case TaskType.build_observatory:
                    objectsIndexes.Add(index, ObjectType.Obj_observatory);
                    break;
                case TaskType.build_ray_gun:
                    objectsIndexes.Add(index, ObjectType.Obj_ray_gun);
                    break;
                case TaskType.build_sfinks:
                    objectsIndexes.Add(index, ObjectType.Obj_sfinks);
                    break;
                case TaskType.build_ship:
                    objectsIndexes.Add(index, ObjectType.Obj_ship);
                    break;
                case TaskType.build_tower:
                    objectsIndexes.Add(index, ObjectType.Obj_tower);
                    break;

                case TaskType.remove_food:
                    // Destroying any of the three food or gem obstacle variants counts, because
                    // the destruction handler folds 02 and 03 onto 01.
                    objectsIndexes.Add(index, ObjectType.Obst_Food01);
                    break;

                case TaskType.remove_gem:
                    objectsIndexes.Add(index, ObjectType.Obst_Gem01);
                    break;

                case TaskType.build_platform_move:
                    // Subway and tunnel-crash objects only count when created already at stage3.
                    objectsIndexes.Add(index, ObjectType.Obj_Platform_Move);
                    break;
                case TaskType.build_subway:
                    objectsIndexes.Add(index, ObjectType.Obj_Subway);
                    break;
                case TaskType.build_tunnel_crash:
                    objectsIndexes.Add(index, ObjectType.Obj_Tunnel_Crash);
                    break;
                case TaskType.restore_eaglenest:
                    objectsIndexes.Add(index, ObjectType.Obj_EagleNest);
                    break;
                case TaskType.open_chest_product:
                    objectsIndexes.Add(index, ObjectType.Obj_chest_product);
                    break;


                case TaskType.build_workshop_house01:
                    objectsIndexes.Add(index, ObjectType.Obj_WorkshopHouse01);
                    break;
                case TaskType.build_workshop_house02:
                    objectsIndexes.Add(index, ObjectType.Obj_WorkshopHouse02);
                    break;
                case TaskType.build_workshop_house03:
                    objectsIndexes.Add(index, ObjectType.Obj_WorkshopHouse03);
                    break;

                case TaskType.build_tent:
                    objectsIndexes.Add(index, ObjectType.Obj_tent);
                    break;
                case TaskType.build_dirfinder:
                    objectsIndexes.Add(index, ObjectType.Obj_dirfinder);
                    break;
                case TaskType.build_meteoshield:
                    objectsIndexes.Add(index, ObjectType.Obj_meteoshield);
                    break;
                case TaskType.build_powerhouse:
                    objectsIndexes.Add(index, ObjectType.Obj_powerhouse);
                    break;
                case TaskType.build_boer:
                    objectsIndexes.Add(index, ObjectType.Obj_boer);
                    break;
                case TaskType.build_harvester:
                    objectsIndexes.Add(index, ObjectType.Obj_harvester);
                    break;
                case TaskType.build_steamram:
                    objectsIndexes.Add(index, ObjectType.Obj_steamram);
                    break;
                case TaskType.build_spybaloon:
                    objectsIndexes.Add(index, ObjectType.Obj_spybaloon);
                    break;
                case TaskType.build_steamboat:
                    objectsIndexes.Add(index, ObjectType.Obj_steamboat);
                    break;
                case TaskType.build_radiotower:
                    objectsIndexes.Add(index, ObjectType.Obj_radiotower);
                    break;
                case TaskType.build_superweapon:
                    objectsIndexes.Add(index, ObjectType.Obj_superweapon);
                    break;


                default:
                    // Type 0 is the empty-slot value and is skipped quietly. Any other unmapped
                    // value logs an error and leaves the slot in neither map, so its progress
                    // stays 0 and it can only be met if its target is 0 or less.
                    if (taskType[index] != 0)
                    {
                        Debug.LogError("Case for " + (TaskType)taskType[index] + " undefined");
                    }
                    break;
            }
        }

        /// <summary>
        /// Recomputes every gather slot from Player.I.ResourcesHave, indexed by the resource enum's
        /// int value. The value replaces rather than adds, so spending lowers progress again.
        /// Example: with a target of 50 wood and 62 held, the slot reads 62 and is met; after
        /// spending down to 40 it reads 40 and is no longer met.
        /// </summary>
        private void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {
            for (i = 0; i < maxNumTasks; i++)
            {
                if (resourcesIndexes.ContainsKey(i))
                {
                    taskHaveAmount[i] = Player.I.ResourcesHave[(int)resourcesIndexes[i]];
                    // One change event is raised per gather slot, so a level with two gather tasks
                    // sends two notifications for each resource change.
                    if (event_taskChanged != null)
                    {
                        event_taskChanged();
                    }
                }
            }
            // The completion check goes through Schedule.Action with 0.1 as its delay instead of
            // running inline; the bool it returns is not used.
            Schedule.Action(() => { CheckIfTasksCompleted(); }, 0.1f);
        }

        /// <summary>
        /// Counts creations toward build and restore slots. The object's type is first normalised,
        /// then objects with a state are filtered so that only finished ones count, and completed
        /// quest objects are handed to a delayed coroutine instead of being counted at once.
        /// </summary>
        private void Handleevent_afterObjectCreated(BaseObject obj)
        {
            var objectType = obj.ObjectType;

            if (obj.IsFarm)
            {
                // Every farm counts as Obj_Farm01, the type that restore_farm watches.
                objectType = ObjectType.Obj_Farm01;
            }

            // Garden trees, Jack lanterns, Christmas trees and Christmas balls count only when
            // created in their finished state; any other state returns without counting.
            if (obj.IsGardenTree)
            {
                if ((obj as GardenTree).state != GardenTree.State.tree)
                {
                    return;
                }
            }

            if (obj.IsJackLantern)
            {
                if ((obj as JackLantern).state != JackLantern.State.enable)
                {
                    return;
                }
            }
            if (obj.IsChristmasTree)
            {
                if ((obj as ChristmasTree).state != ChristmasTree.State.enable)
                {
                    return;
                }
            }
            if (obj.IsChristmasBall)
            {
                if ((obj as ChristmasBall).state != ChristmasBall.State.tree)
                {
                    return;
                }
            }

            if (obj.IsAirballoonBasket || obj.IsAirballoon || obj.IsHeadSfinks || obj.IsHoldingDevice || obj.IsLapaSfinks || obj.IsObservatory || obj.IsRayGun || obj.IsSfinks || obj.IsShip || obj.IsTower || obj.IsRadiotower || obj.IsTent || obj.IsDirfinder || obj.IsMeteoshield || obj.IsPowerhouse || obj.IsBoer || obj.IsHarvester || obj.IsSteamram || obj.IsSpybaloon || obj.IsSteamboat || obj.IsSuperweapon)
            {
                // A quest object that is not completed at creation is ignored entirely; the same
                // list is tested again below to send completed ones to the coroutine.
                if ((obj as QuestObject).IsCompleted == false)
                {
                    return;
                }
            }

            if (obj.IsSubway)
            {
                // Subway and TunnelCrash count only at stage3; any earlier stage returns without
                // counting.
                if ((obj as Subway).CurrentState != Subway.State.stage3)
                {
                    return;
                }
            }
            if (obj.IsTunnelCrash)
            {
                if ((obj as TunnelCrash).CurrentState != TunnelCrash.State.stage3)
                {
                    return;
                }
            }

            if (obj.IsAirballoonBasket || obj.IsAirballoon || obj.IsHeadSfinks || obj.IsHoldingDevice || obj.IsLapaSfinks || obj.IsObservatory || obj.IsRayGun || obj.IsSfinks || obj.IsShip || obj.IsTower || obj.IsRadiotower || obj.IsTent || obj.IsDirfinder || obj.IsMeteoshield || obj.IsPowerhouse || obj.IsBoer || obj.IsHarvester || obj.IsSteamram || obj.IsSpybaloon || obj.IsSteamboat || obj.IsSuperweapon)
            {
                // Credit for quest objects is delayed by the coroutine instead of being given
                // here, and its completion check is scheduled from there.
                StartCoroutine(CheckTaskSpecial(obj));
            }
            else
            {
                // Every slot mapped to this type gains one, so two slots that share a task type
                // both advance on the same creation.
                foreach (var key in objectsIndexes.Keys)
                {
                    if (objectsIndexes[key] == objectType)
                    {
                        taskHaveAmount[key]++;
                        if (event_taskChanged != null)
                        {
                            event_taskChanged();
                        }
                    }
                }
                Schedule.Action(() => { CheckIfTasksCompleted(); }, 0.1f);
            }
        }

        /// <summary>
        /// Counts destructions toward remove and obstacle slots. The destroyed object's type is
        /// folded onto the representative type that AddToDictionaries uses, then each matching slot
        /// gains one. Example: a destroyed Obst_Bridge05 is read as Obst_Bridge01 and advances a
        /// build_bridge slot.
        /// </summary>
        private void Handleevent_beforeObjectDestroyed(BaseObject obj)
        {
            var objectType = obj.ObjectType;

            if (obj.IsWaterlily)
            {
                // A waterlily with additionalInfo_1 equal to 1 is not counted at all.
                if (obj.additionalInfo_1 == 1)
                {
                    return;
                }
            }

            if (obj.ObjectType == ObjectType.Obst_Pit02 || obj.ObjectType == ObjectType.Obst_Pit03)
            {
                // The 02 and 03 variants of pits, woods, stones, swamps, foods and gems collapse
                // to 01; the chain stops at the first branch that matches.
                objectType = ObjectType.Obst_Pit01;
            }
            else if (obj.ObjectType == ObjectType.Obst_Wood02 || obj.ObjectType == ObjectType.Obst_Wood03)
            {
                objectType = ObjectType.Obst_Wood01;
            }

            else if (obj.ObjectType == ObjectType.Obst_Coil)
            {
                // Branches that assign a type to itself leave objectType unchanged and only end
                // the chain early.
                objectType = ObjectType.Obst_Coil;
            }
            else if (obj.ObjectType == ObjectType.Obst_Barrel)
            {
                objectType = ObjectType.Obst_Barrel;
            }
            else if (obj.ObjectType == ObjectType.Obst_Cart)
            {
                objectType = ObjectType.Obst_Cart;
            }
            else if (obj.ObjectType == ObjectType.Obst_Scrapmetal)
            {
                objectType = ObjectType.Obst_Scrapmetal;
            }
            else if (obj.ObjectType == ObjectType.Obj_chest_product2)
            {
                objectType = ObjectType.Obj_chest_product2;
            }
            else if (obj.ObjectType == ObjectType.Obst_Metalcoil)
            {
                objectType = ObjectType.Obst_Metalcoil;
            }


            else if (obj.ObjectType == ObjectType.Obst_Stone02 || obj.ObjectType == ObjectType.Obst_Stone03)
            {
                objectType = ObjectType.Obst_Stone01;
            }
            else if (obj.ObjectType == ObjectType.Obst_Swamp02 || obj.ObjectType == ObjectType.Obst_Swamp03)
            {
                objectType = ObjectType.Obst_Swamp01;
            }
            else if (obj.ObjectType == ObjectType.Obst_Bridge02 || obj.ObjectType == ObjectType.Obst_Bridge03 || obj.ObjectType == ObjectType.Obst_Bridge04
             || obj.ObjectType == ObjectType.Obst_Bridge05 || obj.ObjectType == ObjectType.Obst_Bridge06 || obj.ObjectType == ObjectType.Obst_Bridge07 || obj.ObjectType == ObjectType.Obst_Bridge08)
            {
                // All seven extra bridge variants count as Obst_Bridge01.
                objectType = ObjectType.Obst_Bridge01;
            }
            else if (obj.ObjectType == ObjectType.Obst_Troll2)
            {
                // Obst_Troll2 counts toward remove_troll through Obst_Troll.
                objectType = ObjectType.Obst_Troll;
            }

            else if (obj.ObjectType == ObjectType.Obst_Slepyhead || obj.ObjectType == ObjectType.Obst_Slepyhead2)
            {
                objectType = ObjectType.Obst_Slepyhead;
            }
            else if (obj.ObjectType == ObjectType.Obst_Ghost)
            {
                objectType = ObjectType.Obst_Ghost;
            }
            else if (obj.ObjectType == ObjectType.Obst_Wolf)
            {
                objectType = ObjectType.Obst_Wolf;
            }
            else if (obj.ObjectType == ObjectType.Obst_Idol)
            {
                objectType = ObjectType.Obst_Idol;
            }
            else if (obj.ObjectType == ObjectType.Obst_Bear)
            {
                objectType = ObjectType.Obst_Bear;
            }


            else if (obj.ObjectType == ObjectType.Obst_Food02 || obj.ObjectType == ObjectType.Obst_Food03)
            {
                objectType = ObjectType.Obst_Food01;
            }
            else if (obj.ObjectType == ObjectType.Obst_Gem02 || obj.ObjectType == ObjectType.Obst_Gem03)
            {
                objectType = ObjectType.Obst_Gem01;
            }
            else if (obj.ObjectType == ObjectType.Obst_shotgun)
            {
                objectType = ObjectType.Obst_shotgun;
            }
            else if (obj.ObjectType == ObjectType.Obst_binoculars)
            {
                objectType = ObjectType.Obst_binoculars;
            }
            else if (obj.ObjectType == ObjectType.Obst_bagpipes || obj.ObjectType == ObjectType.Obst_bagpipes02 || obj.ObjectType == ObjectType.Obst_bagpipes01)
            {
                // Both numbered bagpipe variants count as Obst_bagpipes.
                objectType = ObjectType.Obst_bagpipes;
            }
            else if (obj.ObjectType == ObjectType.Obst_cork_helmet)
            {
                objectType = ObjectType.Obst_cork_helmet;
            }
            else if (obj.ObjectType == ObjectType.Obst_golden_plate)
            {
                objectType = ObjectType.Obst_golden_plate;
            }
            else if (obj.ObjectType == ObjectType.Obst_glass_ball)
            {
                objectType = ObjectType.Obst_glass_ball;
            }
            else if (obj.ObjectType == ObjectType.Obst_key)
            {
                objectType = ObjectType.Obst_key;
            }
            else if (obj.ObjectType == ObjectType.Obst_kilt)
            {
                objectType = ObjectType.Obst_kilt;
            }
            else if (obj.ObjectType == ObjectType.Obst_knights_hemlet)
            {
                objectType = ObjectType.Obst_knights_hemlet;
            }
            else if (obj.ObjectType == ObjectType.Obst_maliiski_shit)
            {
                objectType = ObjectType.Obst_maliiski_shit;
            }
            else if (obj.ObjectType == ObjectType.Obst_stone_with)
            {
                objectType = ObjectType.Obst_stone_with;
            }
            else if (obj.ObjectType == ObjectType.Obst_sword)
            {
                objectType = ObjectType.Obst_sword;
            }
            else if (obj.ObjectType == ObjectType.Obst_toothy_coral)
            {
                objectType = ObjectType.Obst_toothy_coral;
            }
            else if (obj.ObjectType == ObjectType.Obst_balmoral)
            {
                objectType = ObjectType.Obst_balmoral;
            }

            // A type matched by no branch passes through unchanged, so a destroyed Obst_Mummy
            // advances a remove_mummy slot directly.
            foreach (var key in objectsIndexes.Keys)
            {
                if (objectsIndexes[key] == objectType)
                {
                    taskHaveAmount[key]++;
                    if (event_taskChanged != null)
                    {
                        event_taskChanged();
                    }
                }
            }
            // Deferred the same way as in the other handlers.
            Schedule.Action(() => { CheckIfTasksCompleted(); }, 0.1f);
        }

        /// <summary>
        /// Scans all six slots, including empty ones whose target and progress are both 0 and so
        /// pass. Returns false at the first slot below its target; only when every slot is at or
        /// above target does it raise event_tasksCompleted and return true. Example: targets {3,
        /// 50, 0, 0, 0, 0} with progress {3, 62, 0, 0, 0, 0} pass, while progress {2, 62, 0, 0, 0,
        /// 0} fails at slot 0.
        /// </summary>
        private bool CheckIfTasksCompleted()
        {
            for (int i = 0; i < taskAmount.Length; i++)
            {
                if (taskHaveAmount[i] < taskAmount[i])
                {
                    return false;
                }
            }

            if (event_tasksCompleted != null)
            {
                event_tasksCompleted();
            }
            return true;
        }


        /// <summary>
        /// Raises completion directly without comparing any slot with its target.
        /// </summary>
        public void Edt_ForceWin()
        {
            if (event_tasksCompleted != null)
            {
                event_tasksCompleted();
            }
        }

        /// <summary>
        /// Waits six seconds after a completed quest object is created, then credits each slot
        /// watching its type and schedules the usual completion check. The type is read before the
        /// wait, so the credit uses the type the object had at creation.
        /// </summary>
        private System.Collections.IEnumerator CheckTaskSpecial(BaseObject ob)
        {
            var targetType = ob.ObjectType;

            // The coroutine is started on this component, so the wait ends without crediting if
            // the component is destroyed or its GameObject is deactivated first.
            yield return new WaitForSeconds(6f);

            foreach (var key in objectsIndexes.Keys)
            {
                if (objectsIndexes[key] == targetType)
                {
                    taskHaveAmount[key]++;
                    if (event_taskChanged != null)
                    {
                        event_taskChanged();
                    }
                }
            }
            Schedule.Action(() => { CheckIfTasksCompleted(); }, 0.1f);
        }
    }
}
