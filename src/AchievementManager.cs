/*
 * Awards achievements by listening to events from the player, game logic, task, boost and enemy
 * singletons. Each award is stored as a 1 in Player.I.achievements and then saved. Handlers update
 * counters on Player.I, compare them with thresholds and call EarnAchievement, which marks the
 * slot, queues the type for display and checks the all-trophies award. Update passes that queue to
 * the panel one entry at a time, waiting while the panel animates. Several handlers are public and
 * are called from outside rather than subscribed here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class AchievementManager : wqLocalSingletonBehaviour<AchievementManager>
    {
        /// <summary>
        /// Panel that shows earned achievements; while it is null, queued entries simply wait in
        /// showList.
        /// </summary>
        public GameAchievementPanel panel;

        /// <summary>
        /// Subscriptions happen only when trophies are enabled in ProjectSettings, and DoDestroy
        /// repeats the same check so the handlers removed match the handlers added.
        /// </summary>
        public override void DoAwake()
        {
            if (ProjectSettings.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged += this.Handleevent_resourcesAmountChanged;
                //Открывает достижение Строитель
                GameLogicManager.I.event_afterObjectCreated += this.Handleevent_afterObjectCreated;
                GameLogicManager.I.event_beforeObjectDestroyed += this.Handleevent_beforeObjectDestroyed;

                TaskManager.I.event_taskChanged += this.Handleevent_taskChanged;
                TaskManager.I.event_tasksCompleted += this.Handleevent_tasksCompleted;
                BoostsManager.I.event_boostUsed += this.Handleevent_boostUsed;

                EnemyManager.I.gremlinAchievement += this.Handleevent_gremlinWasDestroyed;
            }
        }

        public override void DoDestroy()
        {
            if (ProjectSettings.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged -= this.Handleevent_resourcesAmountChanged;
                // Player is unsubscribed without a check, but the other managers are touched only
                // when they report Inited, since they may already be torn down when this object is
                // destroyed.
                if (GameLogicManager.Inited)
                {
                    GameLogicManager.I.event_afterObjectCreated -= this.Handleevent_afterObjectCreated;
                    GameLogicManager.I.event_beforeObjectDestroyed -= this.Handleevent_beforeObjectDestroyed;
                }
                if (TaskManager.Inited)
                {
                    TaskManager.I.event_taskChanged -= this.Handleevent_taskChanged;
                    TaskManager.I.event_tasksCompleted -= this.Handleevent_tasksCompleted;
                }
                if (BoostsManager.Inited)
                {
                    BoostsManager.I.event_boostUsed -= this.Handleevent_boostUsed;
                }
                if (EnemyManager.Inited)
                {
                    EnemyManager.I.gremlinAchievement -= this.Handleevent_gremlinWasDestroyed;
                }
            }
            // Base teardown runs last, after every handler has been detached.
            base.DoDestroy();
        }
        /// <summary>
        /// Types earned but not yet shown, in the order they were earned; Update removes them from
        /// the front.
        /// </summary>
        private List<AchievementType> showList = new List<AchievementType>();
        /// <summary>
        /// Every type newly earned while this component lives, including AllTrophies; it is public
        /// but hidden from the inspector.
        /// </summary>
        [HideInInspector]
        public List<AchievementType> earnedList = new List<AchievementType>();
        private void Update()
        {
            // At most one entry is shown per frame, and only while the panel is not animating, so
            // two awards earned in the same frame appear one after the other.
            if (showList != null && panel != null && showList.Count > 0 && !panel.IsAnimate)
            {
                panel.Show(showList[0]);
                showList.RemoveAt(0);
            }
        }

        /// <summary>
        /// A slot below 1 means not yet earned; setting it to 1 means later calls for the same type
        /// neither queue nor list it again. The all-trophies check and Save still run on every
        /// call, so a second Builder call queues nothing but saves again.
        /// </summary>
        private void EarnAchievement(AchievementType type)
        {
            if (Player.I.achievements[((int)type)] < 1)
            {
                Player.I.achievements[((int)type)] = 1;
                showList.Add(type);
                earnedList.Add(type);
            }

            CheckAllTrophiesEarned();

            Player.I.Save();
        }

        /// <summary>
        /// Counts slots at 1 or more across the whole array; AllTrophies is still below 1 here, so
        /// it never counts toward its own total. Once 21 are reached it is marked and queued like
        /// any other award, and the Save that follows in EarnAchievement stores it.
        /// </summary>
        private void CheckAllTrophiesEarned()
        {
            if(Player.I.achievements[(int)AchievementType.AllTrophies] < 1)
            {
                int counter = 0;
                for (int i = 0; i < Player.I.achievements.Length; i++)
                {
                    if (Player.I.achievements[i] >= 1)
                    {
                        counter++;
                    }
                }
                if (counter >= 21)
                {
                    Player.I.achievements[(int)AchievementType.AllTrophies] = 1;
                    showList.Add(AchievementType.AllTrophies);
                    earnedList.Add(AchievementType.AllTrophies);
                }
            }
        }

        private void Handleevent_gremlinWasDestroyed()
        {
            int GremlinFullCount = Player.I.GremlinFullCount;
        }

        /// <summary>
        /// The counter is saved before the check, and the equality test fires only on the 50th
        /// call; a repeat would be ignored by EarnAchievement anyway.
        /// </summary>
        public void Handleevent_trollWasDestroyed()
        {
            Player.I.TrollFullCount++;

            Player.I.Save();

            if (Player.I.TrollFullCount == 50)
            {
                EarnAchievement(AchievementType.OtkrPuti);
            }
        }

        /// <summary>
        /// RobotFullCount is only read here, not changed, so the award depends on it being exactly
        /// 50 when this is called.
        /// </summary>
        public void Handleevent_robotWasDestroyed()
        {
            if (Player.I.RobotFullCount == 50)
            {
                EarnAchievement(AchievementType.IskIntellect);
            }
        }

        public void Handleevent_resourcesAdd(ResourcesAmount obj)
        {
            // Resources count only while a level is running. For example, a total of 995 plus an
            // add of 3 food and 2 wood reaches 1000 and earns TakeResource1000; after that every
            // call re-enters EarnAchievement, which saves but queues nothing.
            if (TimerPanel.I.isLevelStarted)
            {
                Player.I.AmountResourcesCollected += obj.food + obj.gem + obj.stone + obj.wood;

                if (Player.I.AmountResourcesCollected >= 1000)
                {
                    EarnAchievement(AchievementType.TakeResource1000);
                }

                // Checks current holdings, not the amount just added: all four resources must be
                // at 99 or more at the same time.
                if (Player.I.ResourcesHave.food >= 99 && Player.I.ResourcesHave.gem >= 99 && Player.I.ResourcesHave.stone >= 99 && Player.I.ResourcesHave.wood >= 99)
                {
                    EarnAchievement(AchievementType.AllLevelResource99);
                }
            }
        }

        private void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {
            
        }

        /// <summary>
        /// Runs for every created object; one object can match more than one of the three checks
        /// below.
        /// </summary>
        private void Handleevent_afterObjectCreated(BaseObject obj)
        {
            //Строим первое производственное здание.
            if (GameConsts.IsProductionBuilding(obj.ObjectType))
            {
                // Fires for each production building, but only the first one changes any state.
                EarnAchievement(AchievementType.Builder);
            }
            //Построено 10 домов
            if (GameConsts.IsHouse(obj.ObjectType))
            {
                // Equality check, so the house must be created while WorkerFullCount is exactly
                // 10.
                if (Player.I.WorkerFullCount == 10)
                {
                    EarnAchievement(AchievementType.Worker);
                }
            }

            //Информация о сундуках в уровнях
            if (GameConsts.IsChestProduct(obj.ObjectType))
            {
                // Objects passing IsChestProduct are cast to ChestProduct, and only those already
                // in the open state count toward the 20.
                if ((obj as ChestProduct).state == ChestProduct.State.open)
                {
                    Player.I.ChestProductOpen++;
                    if (Player.I.ChestProductOpen == 20)
                    {
                        EarnAchievement(AchievementType.OpenedChest20);
                    }
                }
            }
        }

        private void Handleevent_beforeObjectDestroyed(BaseObject obj)
        {
            //Разрушен мост и успел снова восстановиться
            if (GameConsts.IsObst_Bridge(obj.ObjectType))
            {
                // Each destroyed bridge obstacle adds one, and the 20th earns the award.
                Player.I.BridgeRestore++;

                if (Player.I.BridgeRestore == 20)
                {
                    EarnAchievement(AchievementType.RestoreBridge20);
                }
            }
            
            //Надо много раз успевать до того как станет мумией
            if (GameConsts.IsObst_RobotBlack(obj.ObjectType))
            {
                // Strictly greater than 50, unlike the equality test in
                // Handleevent_robotWasDestroyed.
                if (Player.I.RobotFullCount > 50)
                {
                    EarnAchievement(AchievementType.Mummy);
                }
            }
        }

        private void Handleevent_taskChanged()
        {
            for (int i = 0; i < TaskManager.I.taskType.Length; i++)
            {
                int taskAmount = TaskManager.I.taskAmount[i];
                int taskHaveAmount = TaskManager.I.taskHaveAmount[i];
            }
        }

        /// <summary>
        /// Получение трехзвездочной награды за выполнение уровня. (промежутки в 14 уровней)
        /// </summary>
        /// <param name="startLevelNum">Уровень с которого начинается проверка достижения</param>
        /// <param name="endLevelNum">Уровень до которого идет проверка достижения</param>
        private bool CheckThreeStars(int startLevelNum, int endLevelNum)
        {
            // The end index is exclusive: CheckThreeStars(0, 13) inspects levelStars[0] through
            // levelStars[12] and returns false on the first entry below 3; an empty range returns
            // true.
            for (int i = startLevelNum; i < endLevelNum; i++)
            {
                if (Player.I.levelStars[i] < 3)
                {
                    return false;
                }
            }
            return true;
        }

        private void Handleevent_tasksCompleted()
        {
            //Собрано 99 еды, камня, дерева и кристаллов (получение трехзвездочной награды)
            if (Player.I.ResourcesHave.food >= 99 && Player.I.ResourcesHave.gem >= 99 && Player.I.ResourcesHave.stone >= 99 && Player.I.ResourcesHave.wood >= 99)
            {
                // Same holdings test as in Handleevent_resourcesAdd, run here when tasks complete
                // and without the level-started check.
                EarnAchievement(AchievementType.AllLevelResource99);
            }
        }

        /// <summary>
        /// Достижения за каждые 14 уровней.
        /// </summary>
        public void Handleevent_SaveLevelStars()
        {
            //Получены 3 звезды за первые 14 уровней
            if (Player.I.CurrentLevel >= 0 && Player.I.CurrentLevel <= 13)
            {
                // Only the group containing CurrentLevel is checked. For example, CurrentLevel 20
                // falls in the second branch, which inspects levelStars[13] through
                // levelStars[25]; levels outside 0 to 60 match no branch.
                if (CheckThreeStars(0, 13))
                {
                    EarnAchievement(AchievementType.Expert01);
                }
            }
            //Получены 3 звезды за 14 по 26 уровни
            if (Player.I.CurrentLevel > 13 && Player.I.CurrentLevel <= 26)
            {
                if (CheckThreeStars(13, 26))
                {
                    EarnAchievement(AchievementType.Expert02);
                }
            }
            //Получены 3 звезды за 27 по 38 уровни
            if (Player.I.CurrentLevel > 26 && Player.I.CurrentLevel <= 38)
            {
                if (CheckThreeStars(26, 38))
                {
                    EarnAchievement(AchievementType.Expert03);
                }
            }
            //Получены 3 звезды за 39 по 50 уровни
            if (Player.I.CurrentLevel > 38 && Player.I.CurrentLevel <= 50)
            {
                if (CheckThreeStars(38, 50))
                {
                    EarnAchievement(AchievementType.Expert04);
                }
            }
            //Получены 3 звезды за последние уровни
            if (Player.I.CurrentLevel > 50 && Player.I.CurrentLevel <= 60)
            {
                if (CheckThreeStars(50, 60))
                {
                    EarnAchievement(AchievementType.ExpertSE);
                }
            }
        }

        private void Handleevent_boostUsed(BoostsManager.BoostType boostType)
        {
        }

        public void OpenAchievementTest(int numb)
        {
        }
    }
}
