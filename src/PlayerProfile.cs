/*
 * Stores all settings and profiles as one JSON file, player.dat under
 * Application.persistentDataPath, using Newtonsoft.Json. The single instance loads on creation.
 * Load falls back to a fresh GameData when the file is missing, unparsable or deserializes to
 * null. Save serializes the whole GameData and overwrites the file.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TimeManagerEngine
{
    public class PlayerProfile
    {
        private static PlayerProfile instance = new PlayerProfile();
        public GameData data;

        public static PlayerProfile Instance
        {
            get { return instance; }
        }

        public static PlayerProfile I
        {
            get { return instance; }
        }

        private PlayerProfile()
        {
            Load();
        }
        public void Load()
        {
            data = null;
            // Only JsonException is caught, so file read errors still propagate to the caller.
            if (File.Exists(Application.persistentDataPath + "/player.dat"))
            {
                try
                {
                    data = JsonConvert.DeserializeObject<GameData>(File.ReadAllText(Application.persistentDataPath + "/player.dat"));
                }
                catch (JsonException)
                {
                    data = null;
                }
            }
            if (data == null)
            {
                // Fresh defaults: music at 100, sound at 50, fullscreen on and an empty profile
                // dictionary.
                data = new GameData();
                data.musicVolume = 100;
                data.soundVolume = 50;
                data.fullscreen = true;
                data.selectedId = "";
                data.isBannerEnabled = true;
                data.ids = new Dictionary<string, PlayerData>();
            }
        }

        public void Save()
        {
            // Rewrites the whole file in one call each time, with every profile included.
            File.WriteAllText(Application.persistentDataPath + "/player.dat", JsonConvert.SerializeObject(data));
        }
    }

    [Serializable]
    public class PlayerData
    {
        /// <summary>
        /// Defaults to true on construction; AddPlayer also sets it to true explicitly.
        /// </summary>
        public bool isGameBought = true;
        public bool tutorialEnabled;
        public int currentLevel;
        public int maxAvailableLevel;

		public int[] levelStars;
		public int[] achievements;
		public int[] comicsShowed;
		public int[] levelUnlock;
		public int[] collectionitemUnlock;

		public int humoristFullCount;
		public int robotworkFullCount;
		public int workerFullCount;
		public int gremlinFullCount;
		public int wizardFullCount;
		public int trollFullCount;
		public int robotFullCount;

		public int complexity;

		public int chestProductOpen;
		public int bridgeRestore;

		public int amountResourcesСollected;
	}

    [Serializable]
    public class GameData
    {
        public int musicVolume;
        public int soundVolume;
        public bool fullscreen;
        public bool systemCursor;
        public string selectedId;
        public bool isBannerEnabled;
		public int RatePanelState;

        public Dictionary<string, PlayerData> ids = new Dictionary<string, PlayerData>();
        /// <summary>
        /// A new GameData starts with a threshold of 7, and Player's setter keeps the value at 0 or
        /// above.
        /// </summary>
        public int LevelsCountToShowRatePanel = 7;
    }
}
