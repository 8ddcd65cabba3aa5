/*
 * Acts as a single shared front over the profile store in PlayerProfile. It exposes global
 * settings (volume, fullscreen, cursor, rate panel) and the progress of the profile whose key is
 * held in data.selectedId. Most per-profile members index data.ids with that key directly, so a
 * profile must be added or selected before they are used. Resource totals live only in this
 * object's resourcesHave, not in GameData. Setters change data in memory only, and the file is
 * written by Save, SaveLevelData or AddPlayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Player
	{
		public const int MAX_IDS = 6;
		public const int MIN_LEVEL = 1;
		/// <summary>
		/// Sizes the levelStars and levelUnlock arrays in AddPlayer and is the upper clamp for
		/// CurrentLevel and MaxAvailableLevel.
		/// </summary>
		public const int MAX_LEVEL = 60;
		public const int MAX_STARS = 3;
		/// <summary>
		/// Length of the comicsShowed array built in AddPlayer.
		/// </summary>
		public const int MAX_COMICS = 7;

		public static Player Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Short alias that returns the same object as Instance.
		/// </summary>
		public static Player I
		{
			get { return instance; }
		}

		/// <summary>
		/// The static initializer runs the private constructor, so the first use of Player calls
		/// Load, which reads the profile through PlayerProfile and applies the saved fullscreen
		/// flag.
		/// </summary>
		private static Player instance = new Player();

		// Events
		public event Action<ResourcesAmount> event_resourcesAmountChanged;
		public event Action<bool> event_tutorialSkippedChanged;
		public event Action<string> event_selectedIdChanged;
		public event Action event_sound_volume_changed;
		public event Action event_music_volume_changed;
		public event Action event_tutorial_enabled_changed;

		// Resources
		private ResourcesAmount resourcesHave = new ResourcesAmount();

		// Other
		private string nextScene = "Game_temp";

		/// <summary>
		/// Stars earned on the level in play; SaveLevelData compares it with the stored best, and
		/// nothing here resets it.
		/// </summary>
		public int currStarsAmount = 0;

		Player()
		{
			Load();
		}

		public string NextScene
		{
			get { return nextScene; }
			set { nextScene = value; }
		}
		/// <summary>
		/// Keeps the best result per level. Levels are 1-based and the array is 0-based, so level 5
		/// maps to levelStars[4]. New players start at -1, so any result of 0 or more replaces it.
		/// Always writes the file, even when nothing changed, after the star trophies are checked.
		/// </summary>
		public void SaveLevelData()
        {
			// Indexes through data.selectedId rather than SelectedId, so no fallback selection
			// happens and a key that is not in ids throws KeyNotFoundException.
			if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStars[PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel - 1] < currStarsAmount)
            {
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStars[PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel - 1] = currStarsAmount;
			}
			// Runs after the best result is stored, so the achievement check sees the updated
			// stars.
			AchievementManager.I.Handleevent_SaveLevelStars();

			Save();
		}

		public ResourcesAmount ResourcesHave
		{
			get { return resourcesHave; }
		}

		/// <summary>
		/// Muted means a volume of exactly 0, and unmuting sets 100 rather than the earlier level:
		/// volume 40, mute gives 0, unmute gives 100.
		/// </summary>
		public bool IsMuteMusic
		{
			get { return PlayerProfile.I.data.musicVolume == 0; }
			set { MusicVolume = value ? 0 : 100; }
		}

		public bool IsMuteSound
		{
			get { return PlayerProfile.I.data.soundVolume == 0; }
			set { SoundVolume = value ? 0 : 100; }
		}

		public int MusicVolume
		{
			get
			{
				return PlayerProfile.I.data.musicVolume;
			}
			set
			{
				// Out-of-range input is clamped, so 150 is stored as 100 and -5 as 0; the event
				// fires on every set, even when the value is unchanged.
				PlayerProfile.I.data.musicVolume = Mathf.Clamp(value, 0, 100);
				if (event_music_volume_changed != null) event_music_volume_changed();
			}
		}

		public int SoundVolume
		{
			get
			{
				return PlayerProfile.I.data.soundVolume;
			}
			set
			{
				PlayerProfile.I.data.soundVolume = Mathf.Clamp(value, 0, 100);
				if (event_sound_volume_changed != null) event_sound_volume_changed();
			}
		}

		public int CurrentLevel
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel; }
			set
			{ 
				// The stored level is clamped to 1..60, but MaxAvailableLevel receives the raw
				// value. Setting 75 stores 60 here and raises the max to 75, which its own clamp
				// brings back to 60.
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel < MIN_LEVEL) PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel = MIN_LEVEL;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel > MAX_LEVEL) PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].currentLevel = MAX_LEVEL;
				MaxAvailableLevel = value;
			}
		}

		public int MaxAvailableLevel
		{
			get
			{
				return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel;
			}
			set
			{
				// The max only ever rises: with a max of 5, setting 3 leaves 5. The clamps below
				// then keep it within 1..60.
				if (value > PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel = value;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel < MIN_LEVEL) PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel = MIN_LEVEL;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel > MAX_LEVEL) PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].maxAvailableLevel = MAX_LEVEL;
			}
		}

		public bool Fullscreen
        {
			get { return PlayerProfile.I.data.fullscreen; }
			set 
			{
				// On Android and iOS the setter does nothing and the flag is not stored either.
				if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					PlayerProfile.I.data.fullscreen = value;
					if (PlayerProfile.I.data.fullscreen)
					{
						// True takes the last entry of Screen.resolutions at full screen; false
						// switches to a fixed 1024x768 window.
						Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height, true);
					}
					else
						Screen.SetResolution(1024, 768, false);
				}
			}
		}

		public bool SystemCursor
		{
			get { return PlayerProfile.I.data.systemCursor; }
			set 
			{
				// Same platform guard as Fullscreen: mobile builds keep the stored cursor flag
				// unchanged.
				if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					PlayerProfile.I.data.systemCursor = value;
				}

			}
		}

		public RatePanelModeType RatePanelState
		{
			get 
			{ 
				// Stored as a plain int in GameData and cast back to the enum on read.
				return (RatePanelModeType)PlayerProfile.I.data.RatePanelState;
			}
			set
			{
				PlayerProfile.I.data.RatePanelState = (int)value;
			}
		}

		public int LevelsCountToShowRatePanel
		{
			get { return PlayerProfile.I.data.LevelsCountToShowRatePanel; }
			// Negative counts are stored as 0.
			set { PlayerProfile.I.data.LevelsCountToShowRatePanel = Mathf.Max(0, value); }
		}

		/// <summary>
		/// Held only in memory, so it starts as true on every run.
		/// </summary>
		public bool IsNeedCheckRatePanelState = true;

		#region
		/// <summary>
		/// These array properties return the stored arrays themselves, so writing an element
		/// changes the profile data that the next Save writes.
		/// </summary>
		public int[] achievements
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].achievements; }
		}

		public int[] levelStars
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelStars; }
		}

		public int[] levelUnlock
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].levelUnlock; }
		}
		public int[] collectionitemUnlock
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].collectionitemUnlock; }
		}

		public bool isGameBought
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].isGameBought; }
			set { PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].isGameBought = value; }
		}
		public int[] comicsShowed
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].comicsShowed; }
		}

		public ICollection<string> Ids
		{
			// A live view of the dictionary keys, so adding or deleting profiles changes what
			// callers see.
			get { return PlayerProfile.I.data.ids.Keys; }
		}

		public bool TutorialEnabled
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].tutorialEnabled; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].tutorialEnabled = value;
				if (event_tutorial_enabled_changed != null) event_tutorial_enabled_changed();
			}
		}

		public string SelectedId
		{
			get 
			{
				// Repairs a missing or stale selection when at least one profile exists by taking
				// the last key as Keys enumerates it. It writes that key back to data without
				// raising event_selectedIdChanged. With no profiles it returns the stored value
				// unchanged.
				if (PlayerProfile.I.data.selectedId == null || !PlayerProfile.I.data.ids.ContainsKey(PlayerProfile.I.data.selectedId))
				{
					if (PlayerProfile.I.data.ids.Count != 0)
					{
						PlayerProfile.I.data.selectedId = PlayerProfile.I.data.ids.Keys.LastOrDefault();
					}
				}
				return PlayerProfile.I.data.selectedId; 
			}
			set
			{
				// Any string is accepted, even one that is not a key in ids, and the event
				// receives it as given.
				PlayerProfile.I.data.selectedId = value;
				if (event_selectedIdChanged != null) event_selectedIdChanged(value);
			}
		}

		public int HumoristFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].humoristFullCount; }
			set
			{
				// Stored, then clamped to 0..100: -3 becomes 0 and 140 becomes 100. The counters
				// below follow the same pattern.
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].humoristFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].humoristFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].humoristFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].humoristFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].humoristFullCount = 100;
				}
			}
		}

		public int RobotworkFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotworkFullCount; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotworkFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotworkFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotworkFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotworkFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotworkFullCount = 100;
				}
			}
		}

		public int WorkerFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].workerFullCount; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].workerFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].workerFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].workerFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].workerFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].workerFullCount = 100;
				}
			}
		}

		public int GremlinFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].gremlinFullCount; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].gremlinFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].gremlinFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].gremlinFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].gremlinFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].gremlinFullCount = 100;
				}
			}
		}

		public int TrollFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].trollFullCount; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].trollFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].trollFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].trollFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].trollFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].trollFullCount = 100;
				}
			}
		}

		public int RobotFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotFullCount; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].robotFullCount = 100;
				}
			}
		}

		public int WizardFullCount
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].wizardFullCount; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].wizardFullCount = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].wizardFullCount < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].wizardFullCount = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].wizardFullCount > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].wizardFullCount = 100;
				}
			}
		}

		public int ChestProductOpen
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].chestProductOpen; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].chestProductOpen = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].chestProductOpen < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].chestProductOpen = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].chestProductOpen > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].chestProductOpen = 100;
				}
			}
		}
		
		public int BridgeRestore
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].bridgeRestore; }
			set
			{
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].bridgeRestore = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].bridgeRestore < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].bridgeRestore = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].bridgeRestore > 100)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].bridgeRestore = 100;
				}
			}
		}
		public int AmountResourcesCollected
		{
			get { return PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].amountResourcesСollected; }
			set
			{
				// Same clamping, but with an upper bound of 1000.
				PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].amountResourcesСollected = value;
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].amountResourcesСollected < 0)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].amountResourcesСollected = 0;
				}
				if (PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].amountResourcesСollected > 1000)
				{
					PlayerProfile.I.data.ids[PlayerProfile.I.data.selectedId].amountResourcesСollected = 1000;
				}
			}
		}
		#endregion


		public void AddResources(ResourcesAmount resources, BaseMapObject obj = null)
		{
			// A null object maps to Vector3.zero, which the overload below treats as "no effect".
			AddResources(resources, obj == null ? Vector3.zero : obj.transform.position);
		}

		public void AddResources(ResourcesAmount resources, Vector3 effPos)
		{
			// Order: update totals, notify achievements, raise the change event, then optionally
			// play the fly-up effect.
			resourcesHave.AddResources(resources);
			AchievementManager.I.Handleevent_resourcesAdd(resources);
			if (event_resourcesAmountChanged != null) event_resourcesAmountChanged(resourcesHave);
			// An object standing exactly at the world origin also gets no effect, since its
			// position equals Vector3.zero.
			if (effPos != Vector3.zero)
				EffectManager.I.CreateEffect(EffectType.kEffect_ResourceGroup, false).gameObject.GetComponent<EffectResourcesGroup>().Play(resources, effPos, EffectType.kEffect_FlyUpResurces);
		}

		public bool DecreaseResources(ResourcesAmount resourcesToDecrease, BaseMapObject obj = null)
		{
			return DecreaseResources(resourcesToDecrease, obj == null ? Vector3.zero : obj.transform.position);
		}

		public bool DecreaseResources(ResourcesAmount resourcesToDecrease, Vector3 effPos)
		{
			// When the call reports that not all resources were on hand, every entry below
			// Res_MaxIndex is floored at 0, so no total stays negative.
			bool hasAllResources = resourcesHave.DecreaseResources(resourcesToDecrease, true);
			if (!hasAllResources)
			{
				for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
				{
					resourcesHave[i] = Mathf.Max(0, resourcesHave[i]);
				}
			}

			// The event and the optional effect happen whether or not the decrease was fully
			// covered; callers decide from the returned flag.
			if (event_resourcesAmountChanged != null) event_resourcesAmountChanged(resourcesHave);

			if (effPos != Vector3.zero) 
				EffectManager.I.CreateEffect(EffectType.kEffect_ResourceGroup, false).gameObject.GetComponent<EffectResourcesGroup>().Play(resourcesToDecrease, effPos, EffectType.kEffect_FallDownResource);
			return hasAllResources;
		}

		public void Load()
		{
			// Replaces data wholesale with the file contents or defaults, then reapplies the
			// fullscreen flag through the setter so the screen mode matches.
			PlayerProfile.I.Load();
			Fullscreen = PlayerProfile.I.data.fullscreen;
		}

		public void Save()
		{
			PlayerProfile.I.Save();
		}

		/// <summary>
		/// Builds a fresh profile, stores it under name, selects it (raising
		/// event_selectedIdChanged) and writes the file. A duplicate name makes Dictionary.Add
		/// throw before the selection or save, so nothing changes.
		/// </summary>
		public void AddPlayer(string name)
		{
			int i = 0;

			var p_data = new PlayerData();

			p_data.levelStars = new int[MAX_LEVEL];
			// -1 marks a level with no result yet, so any score of 0 or more beats it in
			// SaveLevelData.
			for (i = 0; i < MAX_LEVEL; ++i)
				p_data.levelStars[i] = -1;

			p_data.levelUnlock = new int[MAX_LEVEL];
			for (i = 0; i < MAX_LEVEL; ++i)
				p_data.levelUnlock[i] = 1;

			p_data.collectionitemUnlock = new int[(int)CollectionType.MAX];
			for (i = 0; i < (int)CollectionType.MAX; ++i)
				p_data.collectionitemUnlock[i] = 0;

			p_data.achievements = new int[(int)AchievementType.MAX];
			for (i = 0; i < (int)AchievementType.MAX; i++)
				p_data.achievements[i] = 0;

			p_data.comicsShowed = new int[MAX_COMICS];
			for (i = 0; i < MAX_COMICS; ++i)
				p_data.comicsShowed[i] = 0;

			p_data.isGameBought = true;
			p_data.tutorialEnabled = true;
			p_data.currentLevel = 1;
			p_data.maxAvailableLevel = 1;

			p_data.workerFullCount = 0;
			p_data.humoristFullCount = 0;
			p_data.robotworkFullCount = 0;
			p_data.gremlinFullCount = 0;
			p_data.wizardFullCount = 0;
			p_data.trollFullCount = 0;
			p_data.robotFullCount = 0;

			p_data.complexity = 1;
			p_data.chestProductOpen = 0;
			p_data.bridgeRestore = 0;
			p_data.amountResourcesСollected = 0;
			//add player
			PlayerProfile.I.data.ids.Add(name, p_data);
			SelectedId = name;
			Save();
		}

		public void DeletePlayer()
		{
			//remove player
			PlayerProfile.I.data.ids.Remove(PlayerProfile.I.data.selectedId);
			// Falls back to the last remaining key, or null when no profiles are left; the change
			// is not saved here.
			SelectedId = PlayerProfile.I.data.ids.Keys.LastOrDefault();
		}

		public void SelectPlayer(string name)
		{
			//select player
			SelectedId = name;
		}
	}
}
