/*
 * Tests that play levels through text commands ("click", "hover", "wait" with seconds of game
 * time, "look") and check the text "look" returns. That text lists object paths with their sprites
 * in parentheses, panel values as "Panel/Field: value", tutorial hints and the open windows. Each
 * test starts a level, with or without its tutorial, runs a sequence of commands and checks which
 * objects, numbers or hints the text contains or lacks. One test restarts partway to check what a
 * level leaves behind.
 */
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class CreaturesTests : GameTest
	{

		[Fact]
		public void TheWizardSendsAwayItsCreaturesAndItsHouseIsUpgraded()
		{
			StartLevel(31);
			string look = Run("click ObjectsManager/Ghost(Clone)", "click ObjectsManager/Idol(Clone)", "wait 10",
				"click ObjectsManager/WizardHouse01(Clone)", "wait 12", "look");
			// Both creatures are gone from the list and the house has moved on to its second
			// stage.
			Assert.DoesNotContain("Ghost(Clone)", look);
			Assert.DoesNotContain("Idol(Clone)", look);
			Assert.Contains("WizardHouse02(Clone)", look);
		}

		[Fact]
		public void TheFiremanSendsAwayItsCreatures()
		{
			StartLevel(32);
			string look = Run("click ObjectsManager/Wolf(Clone)", "wait 12", "look");
			Assert.DoesNotContain("Wolf(Clone)", look);
			Assert.Contains("Bear(Clone)", look);
		}

		[Fact]
		public void TheJesterWakesTheSleepyheadAndTheWorkerDrivesAwayTheTrollWhileTheWorkshopIsBuilt()
		{
			StartLevel(33);
			string look = Run("click ObjectsManager/Troll(Clone)", "click ObjectsManager/Sleepyhead(Clone)",
				"click ObjectsManager/BuildingArea(Clone)", "wait 30", "look");
			Assert.DoesNotContain("Troll(Clone)", look);
			// The leading slash means only a path segment of that exact name counts, so other text
			// that merely contains the name does not fail the check.
			Assert.DoesNotContain("/Sleepyhead(Clone)", look);
			Assert.Contains("WorkshopHouse01(Clone)", look);
		}

		[Fact]
		public void TheRailwayCarriersHouseIsUpgradedForItsCost()
		{
			StartLevel(33);
			string look = Run("click ObjectsManager/RailwayHouse01(Clone)", "wait 8", "look");
			Assert.Contains("ObjectsManager/RailwayHouse02(Clone)", look);
			// After the upgrade the panel shows the resources left once the cost is taken off.
			Assert.Contains("ResourcesHavePanel/Wood: 18", look);
			Assert.Contains("ResourcesHavePanel/Stone: 12", look);
		}

		[Fact]
		public void ACollectionItemTakenIsSavedAndShowsInTheCollection()
		{
			StartLevel(34);
			string look = Run("wait 3", "hover ObjectsManager/Collection_kilt(Clone)", "look");
			Assert.Contains("InfoPanel1/Title: Kilt weaver", look);
			// The check stops before the closing parenthesis because more sprite names may follow
			// in the list.
			Assert.Contains("ObjectsManager/Collection_balmoral(Clone) (collection_balmoral", look);
			Assert.Contains("ObjectsManager/CollectionChest(Clone) (sunduk_close_left)", look);

			look = Run("click ObjectsManager/Collection_shotgun(Clone)/Obstacle(Clone)", "wait 8", "click ObjectsManager/Obstacle(Clone)", "wait 8", "look");
			Assert.Contains("windows: FinishPanel", look);
			Assert.Contains("FinishPanel/Collection/Item1/Sprite: shotgun", look);
			// Anything the restart does not clear must have been saved, so the plates checked next
			// show what was kept.
			Restart();
			look = Run("click CollectionsButton", "wait 3", "look");
			Assert.Contains("Plate_shotgun: Shotgun", look);
			// The sword was never taken, so it has no plate.
			Assert.DoesNotContain("Plate_sword", look);
		}

		/// <summary>Level 34: the items still lying on the map when the level is left are not found.</summary>
		[Fact]
		public void TheCollectionItemsLeftOnTheMapAreNotFound()
		{
			StartLevel(34);
			string look = Run("wait 3", "click ObjectsManager/Collection_shotgun(Clone)/Obstacle(Clone)", "wait 8",
				"click PauseButton", "click MapButton", "click YesButton", "wait 6", "click CollectionsButton", "wait 3", "look");
			Assert.Contains("Plate_shotgun: Shotgun", look);
			Assert.DoesNotContain("Plate_kilt", look);
			Assert.DoesNotContain("Plate_balmoral", look);
		}

		[Fact]
		public void Tutorial06LeadsFromTheSawmillToTheWorkshopTheFoodAndTheSleepyheadToTheEnd()
		{
			StartLevel(6);
			string look = Run("look");
			Assert.Contains("Tutorial06(Clone)/Stage1/Hint: The jester makes the sawmill work faster.", look);
			look = Run("click Button", "look");
			// Removing carriage returns lets the "\n" in the expected text match output that uses
			// CRLF line endings.
			Assert.Contains("units:\n  Humorist(Clone) at 160,-40 Work", look.Replace("\r", ""));
			Assert.Contains("Stage2/Hint: Build a workshop", look);
			Assert.Contains("Stage3/Hint: Gather food.", Run("click Button", "wait 8", "look"));
			Click(7, "wait 0");
			look = Run("click " + ItemNumber(8), "wait 8", "look");
			Assert.Contains("Stage4/Hint: A jester wakes the sleepyhead.", look);
			Assert.Contains("windows: FinishPanel", Run("click Button", "click ObjectsManager/Sleepyhead(Clone)", "wait 30", "look"));
		}

		[Fact]
		public void TheHallsTradePaysItsFoodOnceAndGivesItsGemOrShowsTheMissingFood()
		{
			StartLevelWithoutTutorial(10);
			string look = Run("click ObjectsManager/Hall(Clone)", "wait 9", "look");
			Assert.Contains("ResourcesHavePanel/Food: 0", look);
			Assert.Contains("ResourcesHavePanel/Gem: 1", look);
			// A second trade with no food left opens the missing-resources panel instead, and the
			// panel shows the amount still needed.
			Assert.Contains("NoResourcesPanel1/Value1: 3", Run("click ObjectsManager/Hall(Clone)", "look"));
		}

		[Fact]
		public void Tutorial10LeadsToTheHallWhoseTradeEndsTheLevel()
		{
			StartLevel(10);
			string look = Run("look");
			Assert.Contains("Tutorial10(Clone)/Stage1/Hint: The hall trades your food for a gem.", look);
			look = Run("click Button", "wait 5", "look");
			// Clicking the button closes the first stage.
			Assert.DoesNotContain("Tutorial10(Clone)/Stage1", look);
			Assert.Contains("ResourcesHavePanel/Gem: 1", look);
			Assert.Contains("windows: FinishPanel", Run("click ObjectsManager/Obstacle(Clone)", "wait 5", "click ObjectsManager/Hall(Clone)", "wait 8", "look"));
		}
	}
}
