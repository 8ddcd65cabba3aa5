/*
 * Drives level scenes through GameTest's console helpers. It checks the goal and start panels, the
 * star timer, hex cell redraws, worker orders and their queue, refused orders, the finish panel
 * and trophies, and the pause panel. Assertions read the text that look prints and the engine
 * singletons. Most tests use level 5, whose object ids are fixed by the constants. StartLevel
 * confirms both opening windows so game time runs, while OpenLevel leaves the start panel up.
 * Click turns an id into the number look gives that object, so the level's data decides which
 * object each click reaches.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	/// <summary>
	/// Level 5: a house of two workers, a mill, two small stones, a small tree before a place for a
	/// sawmill, and food to take, on a road with two trees beside it; the goals are the stones,
	/// the sawmill and six food.
	/// </summary>
	public class GameSceneTests : GameTest
	{
		/// <summary>
		/// Ids as ObjectsManager.GetObjectById knows level 5's objects; ItemNumber maps each to the
		/// number that look prints and click takes.
		/// </summary>
		private const int House = 1, Mill = 2, Stone = 3, Stone2 = 4, Tree = 5, SawmillPlace = 6, Food = 7;

		/// <summary>
		/// Current amount of one resource on the player; tests compare it around orders, e.g. food
		/// reads 4 at the start and 3 once the stone order is paid.
		/// </summary>
		private static int Have(ResourceType type)
		{
			return Player.I.ResourcesHave[type];
		}

		[Fact]
		public void ALevelOpensOnItsGoalsThenItsTimeRunsAndTakesTheStarsAtTheEndConditionTimes()
		{
			// OpenLevel stops at the start panel with game time not yet running, so the goals can
			// be read before anything moves.
			OpenLevel(5);
			string look = Run("look");
			Assert.Contains("windows: StartPanel", look);
			Assert.Contains("StartPanel/Title: Level 5: goals", look);
			Assert.Contains("StartPanel/Task1/Text: ^c620FRemove stone^c00DF (2)", look);

			// The first Ok leads to the start message, and the time scale stays 0 until that is
			// confirmed as well.
			look = Run("click OkButton", "look");
			Assert.Contains("windows: StartMessage", look);
			Assert.Contains("GamePanel/TasksPanel/Task2/Text: ^c620FBuild sawmill 1^c00DF (1)", look);
			Assert.Contains("ResourcesHavePanel/Food: 4", look);
			Assert.Equal(0f, AppTimer.I.gameTimeScale);

			// After the second Ok, look lists the level's objects, road cells and environment
			// objects.
			look = Run("click OkButton", "look");
			Assert.Contains("ObjectsManager/Mill_01(Clone) (mill01)", look);
			Assert.Contains("ObjectsManager/Obstacle(Clone) (obst_wood01)", look);
			Assert.Contains("HexGrid/HexCell(Clone): road000000", look);
			Assert.Contains("EnvironmentManager/EnvObject(Clone): tree_1", look);
			// The star count drops at the level's end-condition times: after waiting 110 it is
			// still 3, and 12 more take one star and hide the timer panel's first star icon.
			Run("wait 110");
			Assert.Equal(3, Player.I.currStarsAmount);
			Run("wait 12");
			Assert.Equal(2, Player.I.currStarsAmount);
			Assert.False(TimerPanel.I.stars[0].activeSelf);
		}

		[Fact]
		public void OnHardTheLastStarGoesWhenTheShortenedTotalTimeRunsOut()
		{
			StartLevel(5);
			// Hard is put on the selected profile and the level is then restarted through the
			// pause panel, so the reloaded level starts under that difficulty.
			PlayerProfile.I.data.ids["Bob"].complexity = (int)SelectorComplexity.Complexity.Hard;
			// The wait of 8 lets the reload finish, and the two Oks start game time again before
			// the 284 waited.
			Run("click PauseButton", "click RestartButton", "click YesButton", "wait 8", "click OkButton", "click OkButton", "wait 284");
			Assert.Equal(1, Player.I.currStarsAmount);
			// Eight more take the last star, leaving 0.
			Run("wait 8");
			Assert.Equal(0, Player.I.currStarsAmount);
		}

		[Fact]
		public void AGridCellOfAnotherGroundRedrawsItselfAndItsNeighboursAndClearingHidesTheGrid()
		{
			OpenLevel(5);
			// Turning cell (16, 15) to water gives it a water sprite, and the road cells beside it
			// are listed with new names as well.
			HexGrid.I.GetCellByIndex(16, 15).SetCellType(HexCellType.kCell_Water);
			string look = Run("look");
			Assert.Contains("HexGrid/HexCell(Clone): water010010", look);
			Assert.Contains("HexGrid/HexCell(Clone): road010000", look);
			Assert.Contains("HexGrid/HexCell(Clone): road000010", look);
			// After ClearAll, look lists no cells at all.
			HexGrid.I.ClearAll();
			Assert.DoesNotContain("HexGrid/HexCell(Clone)", Run("look"));
		}

		/// <summary>Level 43: a toothy coral to clear (9) beside the building that makes toothy corals.</summary>
		[Fact]
		public void TheToothyCoralToClearAndTheOneMadeAreBothNamedOnHover()
		{
			StartLevel(43);
			// Object 9's look number is used for both hover and out; the wait lets the info panel
			// appear.
			string coral = ItemNumber(9).ToString();
			Assert.Contains("/Title: Toothy coral", Run("hover " + coral, "wait 1", "look"));
			// Moving out first hides the panel, so the title in the next look comes from hovering
			// the made coral.
			Run("out " + coral);
			Assert.Contains("/Title: Toothy coral", Run("hover ObjectsManager/Collection_toothy_coral(Clone)/Obstacle(Clone)", "wait 1", "look"));
		}

		/// <summary>Level 26's first goal is named for the coil, not for the knight's helmet.</summary>
		[Fact]
		public void TheCoilGoalIsNamedGatherCoil()
		{
			OpenLevel(26);
			Assert.Contains("StartPanel/Task1/Text: ^c620FGather coil^c00DF (5)", Run("look"));
		}

		[Fact]
		public void AWorkerLeavesItsHouseWorksTheObjectForItsCostAndRewardAndTheTaskCounts()
		{
			StartLevel(5);
			// The stone's look number, since hover and out address objects by that number.
			string stone = ItemNumber(Stone).ToString();
			string look = Run("hover " + stone, "wait 1", "look");
			Assert.Contains("InfoPanel2/Title: Small stone", look);
			Assert.Contains("InfoPanel2/NeedIcon1: resurses_food_1", look);
			Assert.Contains("InfoPanel2/GiveIcon1: resurses_stone_1", look);
			// Out hides the info panel again.
			Assert.DoesNotContain("InfoPanel2/Title", Run("out " + stone, "look"));

			// The click sends a worker out at once with a hammer, opens the work panel and pays
			// the food cost, taking food from 4 to 3.
			look = Click(Stone);
			Assert.Contains("units:\n  Worker(Clone) at -300,-40 Hammer", look);
			Assert.True(GameObject.Find("WorkPanel(Clone)").activeSelf);
			Assert.Equal(3, Have(ResourceType.Res_Food));
			// After waiting 6 the stone is gone, stone reads 2, the task counter has gone from 2
			// to 1 and every worker of the house is home again.
			Run("wait 6");
			Assert.Null(ObjectsManager.I.GetObjectById(Stone));
			Assert.Equal(2, Have(ResourceType.Res_Stone));
			Assert.Contains("TasksPanel/Task1/Text: ^c620FRemove stone^c00DF (1)", Run("look"));
			Assert.True(((House)ObjectsManager.I.GetObjectById(House)).workers.All(w => w.isAtHome));
		}

		[Fact]
		public void AnOrderWaitsForAFreeWorkerAndASecondClickTakesItBack()
		{
			StartLevel(5);
			// wait 0 lets each order start without game time passing; the two stones take the
			// house's two workers.
			Click(Stone, "wait 0");
			Click(Stone2, "wait 0");
			// With both workers busy, the tree order stays in the queue as its single entry.
			Click(Tree, "wait 0");
			Assert.Equal(Tree, ActionsQueueManager.I.actionsQueue.Single().target.ObjectID);
			// Clicking the queued target again withdraws its order, emptying the queue.
			Click(Tree, "wait 0");
			Assert.Empty(ActionsQueueManager.I.actionsQueue);
		}

		[Fact]
		public void AnOrderThatCannotBePaidOrReachedShowsWhy()
		{
			StartLevel(5);
			// The mill's upgrade cannot be paid, so the no-resources panel lists the amounts it
			// asks, 6 and 3.
			string look = Click(Mill);
			Assert.Contains("NoResourcesPanel2/Value1: 6", look);
			Assert.Contains("NoResourcesPanel2/Icon1: resurses_wood_1", look);
			Assert.Contains("NoResourcesPanel2/Value2: 3", look);
			// The sawmill place cannot be reached while the tree stands, so its click opens the
			// no-way panel.
			Assert.Contains("NoWayPanel: No way there!", Click(SawmillPlace));
			// Neither refused order was queued or paid: the queue is empty and food still reads 4.
			Assert.Empty(ActionsQueueManager.I.actionsQueue);
			Assert.Equal(4, Have(ResourceType.Res_Food));
		}

		[Fact]
		public void TheLastGoalDoneOpensTheFinishPanelWithTheStarsKeptSavesThemAndTheTrophyAndContinuesToTheNextLevel()
		{
			StartLevel(5);
			// The clicks fit two workers: both stones, then food and tree once a worker is free,
			// then the mill by its object path, and the sawmill place last, after the tree is
			// gone.
			Click(Stone, "wait 0");
			Click(Stone2, "wait 8");
			Click(Food, "wait 0");
			Click(Tree, "wait 8");
			Run("click ObjectsManager/Mill_01(Clone)/Obstacle(Clone)", "wait 5");
			string look = Click(SawmillPlace, "wait 7");
			// Click returned the output of the click and the wait, so look is run again to see the
			// finish panel.
			look = Run("look");
			Assert.Contains("windows: FinishPanel", look);
			Assert.Contains("GameAchievementPanel/Panel/Title: True Builder", look);
			Assert.Equal(new[] { true, true, true }, Find<FinishPanel>("FinishPanel").stars.Select(s => s.activeSelf));
			// Level 5 is the fifth entry of levelStars; in this fresh profile the first four hold
			// -1.
			Assert.Contains("\"levelStars\":[-1,-1,-1,-1,3,", File.ReadAllText(Path.Combine(DataDir, "player.dat")));

			// Continue loads level 6's start panel and raises the highest available level to 6.
			Run("click ContinueButton", "wait 8");
			Assert.Contains("StartPanel/Title: Level 6: goals", Run("look"));
			Assert.Equal(6, Player.I.MaxAvailableLevel);

			// Restart loads the player again from the save, so the trophy shown in the trophies
			// window was read back from the file.
			Restart();
			Assert.Contains("Trophy_Builder (nastoyashiy_stroitel)", Run("click TrophiesButton", "look"));
		}

		/// <summary>Level 15's only goal is its wharf; levels 14 to 26 are the second land.</summary>
		[Fact]
		public void TheSecondLandsExpertTrophyWantsThreeStarsOnLevelFourteenToo()
		{
			StartLevel(15);
			// Indexes 13 to 25 are levels 14 to 26: all get 3 stars except level 14, which gets 2,
			// so that one level keeps the trophy back.
			for (int i = 13; i < 26; i++)
				Player.I.levelStars[i] = i == 13 ? 2 : 3;
			Assert.Contains("windows: FinishPanel", Run("click Wharf(Clone)", "wait 15", "look"));
			Assert.Equal(0, Player.I.achievements[(int)AchievementType.Expert02]);

			// With level 14 at 3 stars, winning level 15 again grants the trophy.
			Player.I.levelStars[13] = 3;
			// After the reload the two Oks start time again before the wharf is clicked.
			Run("click RestartButton", "wait 8", "click OkButton", "click OkButton", "click Wharf(Clone)", "wait 15");
			Assert.Equal(1, Player.I.achievements[(int)AchievementType.Expert02]);
		}

		/// <summary>Level 24: the castle (behind a stone), the statue and the stonehenge.</summary>
		[Fact]
		public void WhenTheFirstTwoGoalsAreDoneTheThirdMovesToTheStartOfTheRow()
		{
			StartLevel(24);
			Run("click Statue(Clone)", "wait 15");
			Click(6, "wait 15");
			Run("click Castle(Clone)", "wait 20");
			// Once the statue and castle are done, Task3 sits at local position (-720, 90), the
			// start of the row.
			Assert.Equal(new Vector3(-720, 90), GameObject.Find("TasksPanel/Task3").transform.localPosition);
		}

		[Fact]
		public void ThePauseButtonFreezesTheGameAndItsPanelAsksBeforeRestartingOrLeaving()
		{
			StartLevel(5);
			// Pausing sets the game time scale to 0.
			string look = Run("click PauseButton", "look");
			Assert.Contains("windows: PausePanel", look);
			Assert.Equal(0f, AppTimer.I.gameTimeScale);
			// Settings opened from the pause panel return to it on Ok.
			Assert.Contains("windows: PausePanel", Run("click SettingsButton", "click OkButton", "look"));
			// Menu asks for confirmation first, and No returns to the pause panel.
			look = Run("click MenuButton", "look");
			Assert.Contains("ConfirmPanel/Body: Leave the level for the main menu?", look);
			Assert.Contains("windows: PausePanel", Run("click NoButton", "look"));
			// Continue sets the time scale back to 1.
			Run("click ContinueButton");
			Assert.Equal(1f, AppTimer.I.gameTimeScale);

			// The stone is removed first, so the restart is seen to bring it back along with the
			// goal count of 2.
			Click(Stone, "wait 6");
			Run("click PauseButton", "click RestartButton", "click YesButton", "wait 8");
			Assert.Contains("StartPanel/Task1/Text: ^c620FRemove stone^c00DF (2)", Run("look"));
			Assert.NotNull(ObjectsManager.I.GetObjectById(Stone));

			// Map also asks for confirmation; after Yes and the wait the map scene is loaded.
			Run("click OkButton", "click OkButton", "click PauseButton", "click MapButton", "click YesButton", "wait 6");
			Assert.Equal("MetaMap", Application.loadedLevelName);
		}

		[Fact]
		public void EachKindOfObjectOffersItsOwnAction()
		{
			StartLevel(5);
			// Each object is asked for its action with the second argument true; the expected
			// array follows the order of the ids.
			ActionType[] actions = new[] { House, Mill, Stone, SawmillPlace, Food }
				.Select(id => GameLogicManager.I.GetAvailableAction(ObjectsManager.I.GetObjectById(id), true)).ToArray();
			// The house is at the highest level the level has; the mill's second level is there.
			Assert.Equal(new[] { ActionType.Act_None, ActionType.Act_Obj_Upgrade, ActionType.Act_Obst_Remove, ActionType.Act_Obj_Build, ActionType.Act_Res_Take }, actions);
		}

		[Fact]
		public void ABridgeIsMendedASwampBridgedAPitFilledAndFoodAndGemsTakenAway()
		{
			StartLevel(18);
			foreach (int id in new[] { 9, 10, 11, 12, 13 })
				Click(id, "wait 10");
			string look = Run("look");
			// The trailing newline makes the match exact, so a longer sprite name that starts the
			// same would not pass.
			Assert.Contains("ObjectsManager/Obstacle(Clone): obst_bridge01_left\n", look);
			Assert.Contains("ObjectsManager/Obstacle(Clone): obst_swamp01_bridge", look);
			Assert.Contains("ObjectsManager/Obstacle(Clone): obst_pit01_engulf", look);
			Assert.Null(ObjectsManager.I.GetObjectById(12));
			Assert.Equal(new[] { 6, 1 }, new[] { Have(ResourceType.Res_Food), Have(ResourceType.Res_Gem) });
		}
	}
}
