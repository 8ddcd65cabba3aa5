/*
 * Follows the player between scenes: the loader and its progress bar, the first comic, the level
 * map with its spots, pages and windows, the collection, and the menu music across scene changes.
 * The constructor makes a profile, so each test starts at the menu with one selected. Player.I
 * fields are set before Play so the next scenes start from them. Scene changes need waits or
 * stepped frames before the loaded scene is checked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class ScenesTests : GameTest
	{
		public ScenesTests()
		{
			Run("type NameInput Bob", "click OkButton");
		}

		/// <summary>
		/// Sprite name of a map level button; played, current and locked levels are told apart by
		/// it.
		/// </summary>
		private static string Spot(string level)
		{
			return Find<MapLevelButton>(level).buttonSprite.CurrentSprite.name;
		}

		/// <summary>Runs frames for that many seconds and returns the lowest volume the music had.</summary>
		private static float LowestMusicVolume(float seconds)
		{
			// Frames are stepped one at a time so the lowest volume during a fade is caught, and
			// the clip must still be the menu music at the end.
			AudioSource music = AudioManager.I.GetComponent<AudioSource>();
			float lowest = music.volume;
			for (float t = 0; t < seconds; t += EngineLoop.FrameTime)
			{
				EngineLoop.Frame();
				lowest = Math.Min(lowest, music.volume);
			}
			Assert.Equal("music_main_menu", music.clip.name);
			return lowest;
		}

		[Fact]
		public void TheLoaderFillsItsBarToNinetyPercentThenOpensTheSceneAndBakesTheBackdropForTheGame()
		{
			Player.I.MaxAvailableLevel = 20;
			Run("click PlayButton");
			tk2dUIProgressBar bar = Find<tk2dUIProgressBar>("ProgressBar");
			// Right after Play the bar has started but is below 90%; at most 200 frames are
			// stepped until the loader scene is left.
			Assert.InRange(bar.Value, 0.01f, 0.89f);
			for (int i = 0; i < 200 && Application.loadedLevelName == "Loader"; i++)
				EngineLoop.Frame();
			Assert.True(bar.Value >= 0.9f);
			Assert.Equal("MetaMap", Application.loadedLevelName);

			// The game scene: after the 1.8 s a plain fill takes, the bar is still short of 90%.
			Run("click Level15", "click PlayButton", "wait 1.3");
			// After 1.3 the loader is still open and the bar is between 10% and 50%.
			Assert.Equal("Loader", Application.loadedLevelName);
			Assert.InRange(Find<tk2dUIProgressBar>("ProgressBar").Value, 0.1f, 0.5f);
			BackTextureManager baker = Find<BackTextureManager>("BackTextureManager");
			// The baking camera sees only the BackTexture layer and draws level 15's ground
			// sprite, and the next scene is recorded as the game scene.
			Assert.Equal(1 << LayerMask.NameToLayer("BackTexture"), baker.backCamera.cullingMask);
			Assert.Equal("ground_7", baker.background.backSprite.CurrentSprite.name);
			Assert.Equal("Game_temp", Player.I.NextScene);
		}

		[Fact]
		public void TheFirstComicShowsOnceAndNextScrollsItPanelByPanelToTheMap()
		{
			Run("click PlayButton", "wait 3");
			Assert.Equal("Comics01", Application.loadedLevelName);
			// The comic is marked as shown in the save as soon as it opens.
			Assert.Contains("\"comicsShowed\":[1,", File.ReadAllText(Path.Combine(DataDir, "player.dat")));

			Transform strip = GameObject.Find("Panels").transform;
			// Two quick clicks move the strip only one step, to -1600; two more clicks with waits
			// reach -4800, three steps of 1600, so the second quick click did nothing.
			Run("click NextButton", "click NextButton");
			Assert.Equal(-1600f, strip.localPosition.x);
			Run("wait 0.5", "click NextButton", "wait 0.5", "click NextButton", "wait 0.5");
			Assert.Equal(-4800f, strip.localPosition.x);
			Run("click NextButton", "wait 3");
			Assert.Equal("MetaMap", Application.loadedLevelName);

			// After a restart, Play goes straight to the map because the save marks the comic as
			// shown.
			Restart();
			Run("click PlayButton", "wait 3");
			Assert.Equal("MetaMap", Application.loadedLevelName);
		}

		[Fact]
		public void TheMapShowsEachLevelsStateAndOnlyAnUnlockedLevelCanBeSelected()
		{
			Player.I.MaxAvailableLevel = 3;
			Player.I.levelStars[0] = 3;
			Player.I.levelStars[1] = 2;
			Run("click PlayButton", "wait 3");
			// With 3 stars on level 1, 2 on level 2, level 3 the highest and level 4 locked, the
			// four buttons show four different sprites, and the flag marks level 3.
			Assert.Equal(new[] { "spot_5", "spot_4", "spot_2", "spot_1" }, new[] { Spot("Level01"), Spot("Level02"), Spot("Level03"), Spot("Level04") });
			Assert.True(Find<MapLevelButton>("Level03").flag.activeSelf);

			// Clicking the locked level changes nothing, and the current level stays 3.
			Run("click Level04");
			Assert.Equal(3, Player.I.CurrentLevel);
			Assert.Equal("spot_1", Spot("Level04"));

			// Selecting level 2 moves the flag to it and shows two of its three stars.
			Run("click Level02");
			MapLevelButton level2 = Find<MapLevelButton>("Level02");
			Assert.Equal(2, Player.I.CurrentLevel);
			Assert.Equal("spot_2", Spot("Level02"));
			Assert.True(level2.flag.activeSelf && level2.starsGroup.activeSelf);
			Assert.Equal(new[] { true, true, false }, Array.ConvertAll(level2.stars, s => s.activeSelf));
			Assert.False(Find<MapLevelButton>("Level03").flag.activeSelf);
		}

		[Fact]
		public void PastLevelFiftyTheMapOpensOnItsSecondPageAndItsButtonsWork()
		{
			// At 52 the map opens on the second page, whose buttons are under Map2, and the arrows
			// switch between pages.
			Player.I.MaxAvailableLevel = 52;
			Run("click PlayButton", "wait 3");
			string look = Run("look");
			Assert.Contains("MetaMap/Map2/Level52", look);
			Assert.DoesNotContain("MetaMap/Map1/", look);
			Assert.Contains("MetaMap/Map1/Level01", Run("click PrevMapButton", "look"));
			Assert.Contains("MetaMap/Map2/Level51", Run("click NextMapButton", "look"));

			Assert.Contains("windows: SettingsPanel", Run("click SettingsButton", "look"));
			Assert.Contains("windows: AchievementsPanel", Run("click OkButton", "click TrophiesButton", "look"));
			Run("click OkButton", "click MainMenuButton", "wait 3");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void LevelFiftyOnesFirstPlayShowsTheMapOnceThenItsPlayOpensTheLevelAfterARestartToo()
		{
			Player.I.MaxAvailableLevel = 51;
			Run("click PlayButton", "wait 3", "click Level51", "click PlayButton", "wait 8");
			Assert.Equal("MetaMap", Application.loadedLevelName);
			Restart();
			Run("click PlayButton", "wait 3", "click Level51", "click PlayButton", "wait 8");
			Assert.Equal("Game_temp", Application.loadedLevelName);
		}

		[Fact]
		public void DeclineOnTheMapClosesTheSettingsAndRestoresTheMusic()
		{
			Player.I.MaxAvailableLevel = 2;
			// Decline closes the settings and brings the volume back to 0.7, not 0.2 × 0.7.
			Run("click PlayButton", "wait 3", "click SettingsButton", "set MusicSlider 0.2");
			Assert.Contains("windows: \n", Run("click DeclineButton", "look").Replace("\r", ""));
			Assert.Equal(0.7f, AudioManager.I.GetComponent<AudioSource>().volume);
		}

		[Fact]
		public void TheCollectionShowsTheUnlockedItemsWithTheirInfoAndLeadsBack()
		{
			// Only the two unlocked items are listed, counted by their button path prefix.
			Player.I.collectionitemUnlock[(int)CollectionType.shotgun] = 1;
			Player.I.collectionitemUnlock[(int)CollectionType.stone_with] = 1;
			string look = Run("click CollectionsButton", "wait 3", "look");
			Assert.Contains("Plate_shotgun: Shotgun", look);
			Assert.Contains("Plate_stone_with: Stone with a Face", look);
			Assert.Equal(2, look.Split("button Collection/CollectionManager/Objects/Item_").Length - 1);

			look = Run("hover Item_stone_with", "look");
			Assert.Contains("InfoPanel/TitleText: Stone with a Face", look);
			Assert.Contains("InfoPanel/DescriptionText: A stone with Yorick's face.", look);
			// Clicking an item shows its description as hovering does.
			Assert.Contains("InfoPanel/DescriptionText: A hunter's shotgun.", Run("click Item_shotgun", "look"));

			Run("click MapButton", "wait 3");
			Assert.Equal("MetaMap", Application.loadedLevelName);
			Run("click CollectionsButton", "wait 3", "click MainMenuButton", "wait 3");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		[Fact]
		public void TheMenuMusicGoesOnThroughTheScenesAndRestartsOnlyBackFromTheCollection()
		{
			Run("click PlayButton");
			// From the menu to the comic the music never drops below 0.7, so it is not restarted.
			Assert.Equal(0.7f, LowestMusicVolume(3));
			Assert.Equal("Comics01", Application.loadedLevelName);

			Restart();
			Player.I.MaxAvailableLevel = 2;
			Run("click PlayButton");
			Assert.Equal(0.7f, LowestMusicVolume(3));
			Run("click CollectionsButton");
			Assert.Equal(0.7f, LowestMusicVolume(3));
			Assert.Equal("Collection", Application.loadedLevelName);
			Run("click MainMenuButton");
			// Back from the collection the volume dips to 0.1 or less at some frame as the music
			// restarts, and it ends at 0.7 again.
			Assert.InRange(LowestMusicVolume(4), 0f, 0.1f);
			Assert.Equal(0.7f, AudioManager.I.GetComponent<AudioSource>().volume);
		}
	}
}
