/*
 * Data shapes for a JSON list of per-action costs. ODActionResourcesData wraps the
 * actions_resources array. Each ODActionResources entry gives an action's name and type, plus
 * integer amounts of resources, workers, time and items. Property names serve as the JSON keys.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ODActionResources
    {
        public string name { get; set; }
        public int type { get; set; }
        public int food { get; set; }
        public int wood { get; set; }
        public int stone { get; set; }
        public int gem { get; set; }

        public int worker { get; set; }
        public int fireman { get; set; }
        public int wizard { get; set; }
        public int humorist { get; set; }
        public int robotwork { get; set; }

        public int time { get; set; }

        public int coil { get; set; }
        public int barrel { get; set; }
        public int cart { get; set; }
        public int scrapmetal { get; set; }
        public int electro { get; set; }
        public int metalcoil { get; set; }

        /// <summary>
        /// Item fields use the same names as LDStartCondition and the ResourcesAmount fields that
        /// LevelDataManager fills.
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
    }

    public class ODActionResourcesData
    {
        public List<ODActionResources> actions_resources { get; set; }
    }
}
