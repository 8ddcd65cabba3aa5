/*
 * Plain data classes that a level's JSON text is deserialized into, with LDLevel as the root. It
 * holds starting resources and building counts, end thresholds, tasks, grid cells, path points and
 * joints, placed objects, environment objects and enemies. Property names act as the JSON keys, so
 * renaming one means Json.NET no longer fills it. Constructors give every list an empty instance
 * and every count zero, so a section the JSON omits is still non-null.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    #region SubstructsForLDLevel

    // start condition

    public class LDStartCondition
    {
        /// <summary>
        /// Starting amounts of basic resources, copied by LevelDataManager into a ResourcesAmount
        /// at level start.
        /// </summary>
        public int food { get; set; }
        public int wood { get; set; }
        public int stone { get; set; }
        public int gem { get; set; }

        /// <summary>
        /// Starting item counts, copied one-to-one into the ResourcesAmount fields of the same
        /// name.
        /// </summary>
        public int shotgun { get; set; }
        public int binoculars { get; set; }
        public int bagpipes { get; set; }
        public int cork_helmet { get; set; }
        public int golden_plate { get; set; }
        public int glass_ball { get; set; }
        public int key { get; set; }
        public int kilt { get; set; }
        public int knights_hemlet { get; set; }
        public int maliiski_shit { get; set; }
        public int stone_with { get; set; }
        public int sword { get; set; }
        public int toothy_coral { get; set; }
        public int balmoral { get; set; }

        /// <summary>
        /// Building counts read by LevelDataManager.IsBuildingPresent. A count n marks levels 1
        /// through n as present; for example, mill01 = 2 gives Mill01 and Mill02 but not Mill03.
        /// </summary>
        public int house01 { get; set; }
        public int mill01 { get; set; }
        public int sawmill01 { get; set; }
        public int quarry01 { get; set; }
        public int mine01 { get; set; }
        public int barracks01 { get; set; }
        public int magichouse01 { get; set; }
        public int humoristhouse01 { get; set; }
        public int workshophouse01 { get; set; }
        public int railwhouse01 { get; set; }

        /// <summary>
        /// chest01 to chest08 are returned by LevelDataManager.getChestResource for indices 1 to 8.
        /// chestcollect is only tested for being at least 1.
        /// </summary>
        public int chestcollect { get; set; }
        public int chest01 { get; set; }
        public int chest02 { get; set; }
        public int chest03 { get; set; }
        public int chest04 { get; set; }
        public int chest05 { get; set; }
        public int chest06 { get; set; }
        public int chest07 { get; set; }
        public int chest08 { get; set; }

        /// <summary>
        /// Handed unchanged to BoostsManager.I.LoadData.
        /// </summary>
        public List<int> availableBoosts { get; set; }

        public LDStartCondition()
        {
            Clear();
        }

        /// <summary>
        /// Sets every count to zero and replaces the boost list with a new empty one, rather than
        /// emptying the old list.
        /// </summary>
        public void Clear()
        {
            food = 0;
            wood = 0;
            stone = 0;
            gem = 0;

            house01 = 0;
            mill01 = 0;
            sawmill01 = 0;
            quarry01 = 0;
            mine01 = 0;
            barracks01 = 0;
            magichouse01 = 0;
            humoristhouse01 = 0;
            workshophouse01 = 0;
            railwhouse01 = 0;

            shotgun = 0;
            binoculars = 0;
            bagpipes = 0;
            cork_helmet = 0;
            golden_plate = 0;
            glass_ball = 0;
            key = 0;
            kilt = 0;
            knights_hemlet = 0;
            maliiski_shit = 0;
            stone_with = 0;
            sword = 0;
            toothy_coral = 0;
            balmoral = 0;

            chestcollect = 0;
            chest01 = 0;
            chest02 = 0;
            chest03 = 0;
            chest04 = 0;
            chest05 = 0;
            chest06 = 0;
            chest07 = 0;
            chest08 = 0;

            availableBoosts = new List<int>();
        }
    }

    // end condition

    public class LDEndCondition
    {
        /// <summary>
        /// Passed as one object to TaskManager.I.LoadData together with the start condition and the
        /// tasks.
        /// </summary>
        public int end_condition_total { get; set; }
        public int end_condition_amount03 { get; set; }
        public int end_condition_amount02 { get; set; }
        public int end_condition_amount01 { get; set; }
        public LDEndCondition()
        {
            Clear();
        }

        public void Clear()
        {
            end_condition_total = 0;
            end_condition_amount03 = 0;
            end_condition_amount02 = 0;
            end_condition_amount01 = 0;
        }
    }

    // task

    public class LDTask
    {
        /// <summary>
        /// Entries of level_tasks, which go to TaskManager.I.LoadData as raw integers.
        /// </summary>
        public int task_type { get; set; }
        public int task_amount { get; set; }
    }

    // grid

    public class LDGridCell
    {
        /// <summary>
        /// Entries of grid_cells, handed unchanged to HexGrid.I.LoadData.
        /// </summary>
        public int cell_type { get; set; }
        public int cell_index { get; set; }
        public int index_i { get; set; }
        public int index_j { get; set; }
    }

    // points and joints
    public class LDPathPoint
    {
        /// <summary>
        /// Path points and joints are passed together to PathGraph.I.LoadData.
        /// </summary>
        public int id { get; set; }
        public float pos_x { get; set; }
        public float pos_y { get; set; }
    }

    public class LDPathJoint
    {
        public int id { get; set; }
        public int point_id01 { get; set; }
        public int point_id02 { get; set; }
    }

    // objects

    public class JsonVector3
    {
        public JsonVector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
    }

    public class LDObject
    {
        //для раздачи левелдизайнам
        public int id { get; set; }
        /// <summary>
        /// Objects go to ObjectsManager.I.LoadData. The additionalInfo fields are plain integers
        /// whose meaning is left to that consumer.
        /// </summary>
        public int type { get; set; }

        public float pos_x { get; set; }
        public float pos_y { get; set; }

        public int object_pointId { get; set; }

        public int additionalInfo_1 { get; set; }

        public int additionalInfo_2 { get; set; }

        public int additionalInfo_3 { get; set; }

        /// <summary>
        /// Stays null when the JSON has no spawnPoint, because no constructor here creates one.
        /// </summary>
        public JsonVector3 spawnPoint { get; set; }
    }

    public class LDEnvObject
    {
        public int id { get; set; }
        public int type { get; set; }
        public float pos_x { get; set; }
        public float pos_y { get; set; }
    }

    // enemy info
    public class LDEnemyPathPoint
    {
        public int globalPathPoint_id { get; set; }

        public int delay { get; set; }

        public bool isOneShot { get; set; }
    }

    public class LDEnemyPath
    {
        public LDEnemyPath()
        {
            points = new List<LDEnemyPathPoint>();
        }
        
        public List<LDEnemyPathPoint> points { get; set; }
    }

    public class LDEnemyObjectToRemove
    {
        public int obj_id { get; set; }
    }

    public class LDEnemyStartConditions
    {
        public LDEnemyStartConditions()
        {
            objectsToRemove = new List<LDEnemyObjectToRemove>();
        }
        public List<LDEnemyObjectToRemove> objectsToRemove { get; set; }
    }
    #endregion
    #region MainClasses
    public class LDEnemyInfo
    {
        public int id { get; set; }
        /// <summary>
        /// A public field, not a property; Json.NET fills public fields too, so it is read from the
        /// JSON like the rest.
        /// </summary>
        public int objectType;
        public LDEnemyPath path { get; set; }

        public LDEnemyStartConditions conditions { get; set; }

        public int delay { get; set; }

        /// <summary>
        /// Creates an empty path and empty start conditions, so an enemy entry without them still
        /// has non-null members for EnemyManager.
        /// </summary>
        public LDEnemyInfo()
        {
            path = new LDEnemyPath();
            conditions = new LDEnemyStartConditions();
        }
    }

    public class LDLevel
    {
        public LDStartCondition start_condition { get; set; }
        public LDEndCondition end_condition { get; set; }

        public List<LDTask> level_tasks { get; set; }

        public List<LDGridCell> grid_cells { get; set; }

        public List<LDPathPoint> path_points { get; set; }
        public List<LDPathJoint> path_joints { get; set; }

        public List<LDObject> objects { get; set; }

        public List<LDEnvObject> env_objects { get; set; }

        public List<LDEnemyInfo> enemies { get; set; }

        /// <summary>
        /// Every section starts as an empty instance. A level deserialized from JSON that lacks a
        /// section keeps these empties.
        /// </summary>
        public LDLevel()
        {
            start_condition = new LDStartCondition();
            end_condition = new LDEndCondition();
            level_tasks = new List<LDTask>();
            grid_cells = new List<LDGridCell>();
            path_points = new List<LDPathPoint>();
            path_joints = new List<LDPathJoint>();
            objects = new List<LDObject>();
            env_objects = new List<LDEnvObject>();
            enemies = new List<LDEnemyInfo>();
        }

        /// <summary>
        /// Empties the lists in place and resets the nested condition objects; the instances
        /// themselves are kept.
        /// </summary>
        public void Clear()
        {
            start_condition.Clear();
            end_condition.Clear();
            level_tasks.Clear();
            grid_cells.Clear();
            path_points.Clear();
            path_joints.Clear();
            objects.Clear();
            env_objects.Clear();
            enemies.Clear();
        }
    }
    #endregion
}
