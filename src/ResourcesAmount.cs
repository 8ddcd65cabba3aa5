/*
 * Keeps a count for each ResourceType in one integer array and offers whole-set arithmetic on
 * those counts: copying, adding, checking sufficiency and subtracting. Named properties and both
 * indexers read and write the same array, so a change made through one is seen through the others.
 * DecreaseResources relies on IsEnoughResources for its check. The five worker kinds (worker,
 * fireman, wizard, humorist, robotwork) are treated as a separate group that some checks can skip
 * and some resets target.
 */
namespace TimeManagerEngine
{
    using TimeManagerEngine;
    using System.Collections.Generic;

    public class ResourcesAmount
    {
        /// <summary>
        /// Loop counter shared by every loop in the class, kept as an instance field rather than a
        /// local, so it keeps the last loop's end value between calls.
        /// </summary>
        int i;
        

        /// <summary>
        /// One slot per ResourceType value below Res_MaxIndex, indexed by the enum's integer value;
        /// an index outside that range throws IndexOutOfRangeException.
        /// </summary>
        private int[] resources = new int[(int)ResourceType.Res_MaxIndex];

        public int this[int type] { get => resources[type]; set => resources[type] = value; }
        public int this[ResourceType type] { get => resources[(int)type]; set => resources[(int)type] = value; }

        /// <summary>
        /// True when any of ten goods is non-zero, including negative counts; worker kinds and the
        /// remaining named items are not checked.
        /// </summary>
        public bool haveResources { get => food != 0 || gem != 0 || stone != 0 || wood != 0 || coil != 0 || metalcoil != 0 || barrel != 0 || cart != 0 || electro != 0 || scrapmetal != 0; }
        /// <summary>
        /// Checks six of the ten goods that haveResources checks, leaving out food, gem, stone and
        /// wood.
        /// </summary>
        public bool haveQuestResources { get => coil != 0 || metalcoil != 0 || barrel != 0 || cart != 0 || electro != 0 || scrapmetal != 0; }
        public bool haveWorkers { get => worker != 0 || wizard != 0 || fireman != 0 || humorist != 0 || robotwork != 0; }


        public ResourcesAmount()
        {
            Clear();
        }
        /// <summary>
        /// The chained this() clears the array first, then every slot is overwritten from the
        /// clone, giving an independent copy of its counts.
        /// </summary>
        public ResourcesAmount(ResourcesAmount clone) : this()
        {
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
                resources[i] = clone[i];

        }


        public void Clear()
        {
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
                resources[i] = 0;
        }
        /// <summary>
        /// Fails on the first slot where the stored count is below the required one. With
        /// ignoreWorkers set, shortfalls in the five worker slots are skipped. For example, holding
        /// 1 worker against a need of 2 still passes if every other slot is covered.
        /// </summary>
        public bool IsEnoughResources(ResourcesAmount resourcesToDecrease, bool ignoreWorkers = false)
        {
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
            {
                if (resources[i] < resourcesToDecrease[i])
                {
                    if (!(ignoreWorkers && (
                        i == (int)ResourceType.Res_Worker ||
                        i == (int)ResourceType.Res_Fireman ||
                        i == (int)ResourceType.Res_Humorist ||
                        i == (int)ResourceType.Res_Wizard ||
                        i == (int)ResourceType.Res_Robotwork)))
                        return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Compares only worker, fireman, wizard and humorist; robotwork and all goods are not
        /// looked at.
        /// </summary>
        public bool IsEnoughWorkers(ResourcesAmount target)
        {
            return !(

                this.worker < target.worker ||
                this.fireman < target.fireman ||
                this.wizard < target.wizard ||
                this.humorist < target.humorist
                );
        }


        /// <summary>
        /// Adds slot by slot with no bounds check, so a negative count in the argument lowers this
        /// set.
        /// </summary>
        public void AddResources(ResourcesAmount resourcesToAdd)
        {
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
            {
                resources[i] += resourcesToAdd[i];
            }


        }
        /// <summary>
        /// Takes a raw array index rather than the enum, so the caller must pass a value below
        /// Res_MaxIndex.
        /// </summary>
        public void AddSpecialResources(int idResource, int Count)
        {
            resources[idResource] += Count;
        }

        /// <summary>
        /// The non-short-circuit | always runs the sufficiency check, and worker shortfalls are
        /// never ignored here. With forced true, the subtraction happens anyway and can go
        /// negative: food 3 minus 5 leaves -2, and the method still returns true. When it returns
        /// false, nothing is changed.
        /// </summary>
        public bool DecreaseResources(ResourcesAmount resourcesToDecrease, bool forced = false)
        {
            if (IsEnoughResources(resourcesToDecrease) | forced)
            {
                for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
                {
                    resources[i] -= resourcesToDecrease[i];
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zeroes the five worker slots and returns this same instance, so calls can be chained.
        /// </summary>
        public ResourcesAmount ResetWorkers()
        {
            worker = 0;
            wizard = 0;
            fireman = 0;
            humorist = 0;
            robotwork = 0;
            return this;
        }
        /// <summary>
        /// The counterpart of ResetWorkers: zeroes every slot except the five worker kinds, and
        /// also returns this for chaining.
        /// </summary>
        public ResourcesAmount ResetAllButWorkers()
        {
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
            {
                if (!(
                i == (int)ResourceType.Res_Worker ||
                i == (int)ResourceType.Res_Fireman ||
                i == (int)ResourceType.Res_Humorist ||
                i == (int)ResourceType.Res_Wizard ||
                i == (int)ResourceType.Res_Robotwork))
                    resources[i] = 0;
            }
            return this;
        }

        /// <summary>
        /// Builds a new list on each read, holding the worker kinds with a non-zero count in a
        /// fixed order: worker, fireman, wizard, humorist, robotwork.
        /// </summary>
        public List<ResourceType> WorkersTypes
        {
            get
            {
                List<ResourceType> result = new List<ResourceType>();

                if (worker != 0) result.Add(ResourceType.Res_Worker);
                if (fireman != 0) result.Add(ResourceType.Res_Fireman);
                if (wizard != 0) result.Add(ResourceType.Res_Wizard);
                if (humorist != 0) result.Add(ResourceType.Res_Humorist);
                if (robotwork != 0) result.Add(ResourceType.Res_Robotwork);

                return result;
            }
        }

        /// <summary>
        /// Named accessors for goods go through the enum indexer, while the worker and item
        /// accessors below index the array directly; both reach the same slot.
        /// </summary>
        public int food { get => this[ResourceType.Res_Food]; set => this[ResourceType.Res_Food] = value; }
        public int wood { get => this[ResourceType.Res_Wood]; set => this[ResourceType.Res_Wood] = value; }
        public int stone { get => this[ResourceType.Res_Stone]; set => this[ResourceType.Res_Stone] = value; }
        public int gem { get => this[ResourceType.Res_Gem]; set => this[ResourceType.Res_Gem] = value; }

        public int coil { get => this[ResourceType.Res_Coil]; set => this[ResourceType.Res_Coil] = value; }
        public int barrel { get => this[ResourceType.Res_Barrel]; set => this[ResourceType.Res_Barrel] = value; }
        public int cart { get => this[ResourceType.Res_Cart]; set => this[ResourceType.Res_Cart] = value; }
        public int scrapmetal { get => this[ResourceType.Res_Scrapmetal]; set => this[ResourceType.Res_Scrapmetal] = value; }
        public int electro { get => this[ResourceType.Res_Electro]; set => this[ResourceType.Res_Electro] = value; }
        public int metalcoil { get => this[ResourceType.Res_Metalcoil]; set => this[ResourceType.Res_Metalcoil] = value; }

        /// <summary>
        /// The humorist accessor sits at the end of the class but belongs to this worker group.
        /// </summary>
        public int worker { get => resources[(int)ResourceType.Res_Worker]; set => resources[(int)ResourceType.Res_Worker] = value; }
        public int fireman { get => resources[(int)ResourceType.Res_Fireman]; set => resources[(int)ResourceType.Res_Fireman] = value; }
        public int wizard { get => resources[(int)ResourceType.Res_Wizard]; set => resources[(int)ResourceType.Res_Wizard] = value; }
        public int robotwork { get => resources[(int)ResourceType.Res_Robotwork]; set => resources[(int)ResourceType.Res_Robotwork] = value; }

        /// <summary>
        /// The item counts below are ordinary slots: none of the have* checks or the worker resets
        /// treat them specially, and only ResetAllButWorkers and Clear zero them.
        /// </summary>
        public int bagpipes { get => resources[(int)ResourceType.Res_bagpipes]; set => resources[(int)ResourceType.Res_bagpipes] = value; }
        public int balmoral { get => resources[(int)ResourceType.Res_balmoral]; set => resources[(int)ResourceType.Res_balmoral] = value; }
        public int binoculars { get => resources[(int)ResourceType.Res_binoculars]; set => resources[(int)ResourceType.Res_binoculars] = value; }
        public int cork_helmet { get => resources[(int)ResourceType.Res_cork_helmet]; set => resources[(int)ResourceType.Res_cork_helmet] = value; }
        public int glass_ball { get => resources[(int)ResourceType.Res_glass_ball]; set => resources[(int)ResourceType.Res_glass_ball] = value; }
        public int golden_plate { get => resources[(int)ResourceType.Res_golden_plate]; set => resources[(int)ResourceType.Res_golden_plate] = value; }
        public int key { get => resources[(int)ResourceType.Res_key]; set => resources[(int)ResourceType.Res_key] = value; }
        public int kilt { get => resources[(int)ResourceType.Res_kilt]; set => resources[(int)ResourceType.Res_kilt] = value; }
        public int knights_hemlet { get => resources[(int)ResourceType.Res_knights_hemlet]; set => resources[(int)ResourceType.Res_knights_hemlet] = value; }
        public int maliiski_shit { get => resources[(int)ResourceType.Res_maliiski_shit]; set => resources[(int)ResourceType.Res_maliiski_shit] = value; }
        public int shotgun { get => resources[(int)ResourceType.Res_shotgun]; set => resources[(int)ResourceType.Res_shotgun] = value; }
        public int stone_with { get => resources[(int)ResourceType.Res_stone_with]; set => resources[(int)ResourceType.Res_stone_with] = value; }
        public int sword { get => resources[(int)ResourceType.Res_sword]; set => resources[(int)ResourceType.Res_sword] = value; }
        public int toothy_coral { get => resources[(int)ResourceType.Res_toothy_coral]; set => resources[(int)ResourceType.Res_toothy_coral] = value; }
        public int humorist { get => resources[(int)ResourceType.Res_Humorist]; set => resources[(int)ResourceType.Res_Humorist] = value; }

    }
}
