/*
 * Loads the current level from a JSON text file in streaming assets and hands each part to the
 * manager that owns it. Start reads the file through WWW on Android and iOS, or straight from disk
 * elsewhere. It then clears the previous level's state and calls LoadLevel. LoadLevel deserializes
 * an LDLevel, seeds the player's starting resources, feeds each section to its manager in a fixed
 * order, and finally calls GameLogicManager.I.OnLevelStart. The kept levelData later answers
 * IsBuildingPresent and getChestResource.
 */
using System;
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    public class LevelDataManager : wqLocalSingletonBehaviour<LevelDataManager>
    {
        /// <summary>
        /// The last loaded level; LoadLevel replaces it with the newly deserialized instance.
        /// </summary>
        LDLevel levelData = new LDLevel();

        System.Collections.IEnumerator Start()
        {
            // Game time is held at scale 0 while the level is read.
            AppTimer.I.gameTimeScale = 0;
            string filePath = "";
            string textFromFileToParse = "";
            //получаем путь к файлу с уроаем, это в зависимости от платформы отличается
            filePath = System.IO.Path.Combine(Application.streamingAssetsPath, "Levels/level_" + Player.I.CurrentLevel.ToString("D2") + ".txt");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (filePath.Contains("://") == false)
                {
                    filePath = "file://" + filePath;
                }
                WWW www = new WWW(filePath);
                // Yielding the WWW suspends this coroutine until the read finishes, so parsing
                // waits for the full text.
                yield return www;
                textFromFileToParse = www.text;
            }
            else
            {
                // Other platforms read the file synchronously, with no yield.
                textFromFileToParse = File.ReadAllText(filePath);
            }

            ClearLevel();
            levelData.Clear();

            LoadLevel(textFromFileToParse);
        }

        public void PrevLevel()
        {
            // Only the level number changes here; the file for a level is chosen from this number
            // when Start builds the path.
            Player.I.CurrentLevel -= 1;
            RestartLevel();
        }

        public void NextLevel()
        {
            Player.I.CurrentLevel += 1;
            RestartLevel();
        }

        public void RestartLevel()
        {
            // Restarting here only clears ScheduleHelper.I's task list; this method reloads no
            // level data.
            ScheduleHelper.I.ClearTaskList();
        }

        /// <summary> 
        /// Эта функция парсит файл json и загружает данные по уровню
        /// </summary>
        public void LoadLevel(string json)
        {
            ClearLevel();
            levelData.Clear();

            // The deserialized object replaces levelData, so the start and end conditions passed
            // below come from this JSON.
            levelData = JsonConvert.DeserializeObject<LDLevel>(json);

            // Starting resources are seeded first, then each manager gets its section.
            // OnLevelStart runs only after all of them are loaded.
            InitStartParameters();
            TaskManager.I.LoadData(levelData.start_condition, levelData.end_condition, levelData.level_tasks);
            HexGrid.I.LoadData(levelData.grid_cells);
            EnvironmentManager.I.LoadData(levelData.env_objects);
            PathGraph.I.LoadData(levelData.path_points, levelData.path_joints);
            ObjectsManager.I.LoadData(levelData.objects);
            EnemyManager.I.LoadData(levelData.enemies);
            BoostsManager.I.LoadData(levelData.start_condition.availableBoosts);

            GameLogicManager.I.OnLevelStart();
        }

        private void ClearLevel()
        {
            // The player's resources are emptied here, so the amounts passed to AddResources by
            // InitStartParameters are not combined with a previous level's.
            Player.I.ResourcesHave.Clear();
            TaskManager.I.ClearAll();
            HexGrid.I.RemoveGrid();
            EnvironmentManager.I.ClearAll();
            PathGraph.I.ClearAll();
            ObjectsManager.I.ClearAll();
            EnemyManager.I.ClearAll();
        }

        private void InitStartParameters()
        {
            // Only basic resources and items are copied. Building and chest counts stay in
            // levelData for IsBuildingPresent and getChestResource.
            var ra = new ResourcesAmount();

            ra.food = levelData.start_condition.food;
            ra.wood = levelData.start_condition.wood;
            ra.stone = levelData.start_condition.stone;
            ra.gem = levelData.start_condition.gem;
            
            ra.shotgun = levelData.start_condition.shotgun;
            ra.binoculars = levelData.start_condition.binoculars;
            ra.bagpipes = levelData.start_condition.bagpipes;
            ra.cork_helmet = levelData.start_condition.cork_helmet;
            ra.golden_plate = levelData.start_condition.golden_plate;
            ra.glass_ball = levelData.start_condition.glass_ball;
            ra.key = levelData.start_condition.key;
            ra.kilt = levelData.start_condition.kilt;
            ra.knights_hemlet = levelData.start_condition.knights_hemlet;
            ra.maliiski_shit = levelData.start_condition.maliiski_shit;
            ra.stone_with = levelData.start_condition.stone_with;
            ra.sword = levelData.start_condition.sword;
            ra.toothy_coral = levelData.start_condition.toothy_coral;
            ra.balmoral = levelData.start_condition.balmoral;
            Player.I.AddResources(ra, null);
        }

        /// <summary>
        /// Each building has three object types sharing one count, and level k is present when the
        /// count is at least k. For example, quarry01 = 1 gives Quarry01 only. Any type not listed
        /// returns false.
        /// </summary>
        public bool IsBuildingPresent(ObjectType objType)
        {
            switch (objType)
            {
                case ObjectType.Obj_House01:
                    return levelData.start_condition.house01 >= 1;
                case ObjectType.Obj_House02:
                    return levelData.start_condition.house01 >= 2;
                case ObjectType.Obj_House03:
                    return levelData.start_condition.house01 >= 3;

                case ObjectType.Obj_Mill01:
                    return levelData.start_condition.mill01 >= 1;
                case ObjectType.Obj_Mill02:
                    return levelData.start_condition.mill01 >= 2;
                case ObjectType.Obj_Mill03:
                    return levelData.start_condition.mill01 >= 3;
                case ObjectType.Obj_Sawmill01:
                    return levelData.start_condition.sawmill01 >= 1;
                case ObjectType.Obj_Sawmill02:
                    return levelData.start_condition.sawmill01 >= 2;
                case ObjectType.Obj_Sawmill03:
                    return levelData.start_condition.sawmill01 >= 3;

                case ObjectType.Obj_Quarry01:
                    return levelData.start_condition.quarry01 >= 1;
                case ObjectType.Obj_Quarry02:
                    return levelData.start_condition.quarry01 >= 2;
                case ObjectType.Obj_Quarry03:
                    return levelData.start_condition.quarry01 >= 3;
                case ObjectType.Obj_Mine01:
                    return levelData.start_condition.mine01 >= 1;
                case ObjectType.Obj_Mine02:
                    return levelData.start_condition.mine01 >= 2;
                case ObjectType.Obj_Mine03:
                    return levelData.start_condition.mine01 >= 3;
                case ObjectType.Obj_FiremanHouse01:
                    return levelData.start_condition.barracks01 >= 1;
                case ObjectType.Obj_FiremanHouse02:
                    return levelData.start_condition.barracks01 >= 2;
                case ObjectType.Obj_FiremanHouse03:
                    return levelData.start_condition.barracks01 >= 3;
                case ObjectType.Obj_WizardHouse01:
                    return levelData.start_condition.magichouse01 >= 1;
                case ObjectType.Obj_WizardHouse02:
                    return levelData.start_condition.magichouse01 >= 2;
                case ObjectType.Obj_WizardHouse03:
                    return levelData.start_condition.magichouse01 >= 3;
                case ObjectType.Obj_HumoristHouse01:
                    return levelData.start_condition.humoristhouse01 >= 1;
                case ObjectType.Obj_HumoristHouse02:
                    return levelData.start_condition.humoristhouse01 >= 2;
                case ObjectType.Obj_HumoristHouse03:
                    return levelData.start_condition.humoristhouse01 >= 3;
                case ObjectType.Obj_Railwhouse01:
                    return levelData.start_condition.railwhouse01 >= 1;
                case ObjectType.Obj_Railwhouse02:
                    return levelData.start_condition.railwhouse01 >= 2;
                case ObjectType.Obj_Railwhouse03:
                    return levelData.start_condition.railwhouse01 >= 3;

                // chestcollect has a single type and counts as present at 1 or more.
                case ObjectType.Obj_chestcollect:
                    return levelData.start_condition.chestcollect >= 1;

                case ObjectType.Obj_WorkshopHouse01:
                    return levelData.start_condition.workshophouse01 >= 1;
                case ObjectType.Obj_WorkshopHouse02:
                    return levelData.start_condition.workshophouse01 >= 2;
                case ObjectType.Obj_WorkshopHouse03:
                    return levelData.start_condition.workshophouse01 >= 3;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Indices 1 to 8 map to chest01 to chest08; any other index, such as 0 or 9, falls back to
        /// chest01.
        /// </summary>
        public int getChestResource(int i){

            switch (i)
            {
                case 1:
                    return levelData.start_condition.chest01;
                case 2:
                    return levelData.start_condition.chest02;
                case 3:
                    return levelData.start_condition.chest03;
                case 4:
                    return levelData.start_condition.chest04;
                case 5:
                    return levelData.start_condition.chest05;
                case 6:
                    return levelData.start_condition.chest06;
                case 7:
                    return levelData.start_condition.chest07;
                case 8:
                    return levelData.start_condition.chest08;
                default:
                    return levelData.start_condition.chest01;
            }
        }
        public bool CheckCollectionItemUnlock(int id)
        {

            // True when the stored value for id is 1 or more; id must be a valid index into
            // collectionitemUnlock.
            if (Player.Instance.collectionitemUnlock[id] < 1)
            {
                return false;
            }

            return true;
        }

    }
}
