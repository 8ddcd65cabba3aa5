/*
 * Drives the tutorials through the console's click, wait and look commands, checking that each
 * step's message appears only after the step before it is done. Buttons are clicked by name, while
 * map objects are reached through ClickObject by type, so a step doesn't depend on an object's
 * fixed place in look's numbered list.
 */
using GamePlayer;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	/// <summary>
	/// The tutorials of levels 1 to 4, played step by step from the start message to the level's end.
	/// </summary>
	public class TutorialsTests : GameTest
	{
		/// <summary>Clicks the map object of that type, as its number in look's list.</summary>
		private string ClickObject(ObjectType type)
		{
			// FindIndex is zero-based and look numbers from 1, hence the +1; when no object has
			// that type, FindIndex gives -1 and the command becomes "click 0".
			return Run("click " + (PlayerConsole.Items().FindIndex(go => go.GetComponent<BaseObject>()?.ObjectType == type) + 1));
		}

		[Fact]
		public void Tutorial01LeadsThroughFoodLogsNoWayAndTheMill()
		{
			StartLevel(1);
			string look = Run("look");
			Assert.Contains("Click the food to send him for it.", look);
			// Because "sprites:" follows it directly, FoodButton must be the only clickable item
			// at the first stage.
			Assert.Contains("items:\n  1. button ObjectsManager/TutorialsManager/TutorialImplementation01(Clone)/Stage1/FoodButton\nsprites:", look);
			Assert.Contains("Logs block the road.", Run("click FoodButton", "wait 8", "look"));
			Assert.Contains("shown at the top", Run("click LogsButton", "wait 12", "look"));
			Assert.Contains("Stones close the road", Run("click OkButton", "look"));
			Run("click OkButton");
			// The click's own output is joined with look, so the mill message counts wherever it
			// shows.
			Assert.Contains("build a mill", ClickObject(ObjectType.Res_Stone) + Run("look"));
			Assert.Contains("Wait for it.", Run("click MillButton", "wait 15", "look"));
			Assert.Contains("Click the mill to take it.", Run("click OkButton", "wait 15", "look"));
			Assert.Contains("Well done!", Run("click ProductButton", "wait 10", "look"));
			Run("click OkButton");
			ClickObject(ObjectType.Obst_Stone01);
			Assert.Contains("windows: FinishPanel", Run("wait 15", "look"));
		}

		[Fact]
		public void Tutorial02LetsThePlayerGatherThenLeadsToTheQuarry()
		{
			StartLevel(2);
			Assert.Contains("Clear the stones.", Run("look"));
			Assert.Contains("button ObjectsManager/BuildingArea(Clone)", Run("click StonesButton", "wait 12", "look"));
			ClickObject(ObjectType.Res_Food);
			Run("wait 8");
			ClickObject(ObjectType.Res_Food);
			// The quarry message needs both food trips, each given its own wait.
			Assert.Contains("You have enough to build a quarry.", Run("wait 10", "look"));
			Assert.Contains("build the quarry", Run("click OkButton", "look"));
			Assert.Contains("windows: FinishPanel", Run("click PlaceButton", "wait 15", "look"));
		}

		[Fact]
		public void Tutorial03ShowsTheTimeBarAndQueuesOrders()
		{
			StartLevel(3);
			Assert.Contains("The time bar shows", Run("look"));
			// The object at child index 41 must start with its box collider disabled.
			Assert.False(ObjectsManager.I.transform.GetChild(41).GetComponent<BoxCollider>().enabled);
			Assert.Contains("Click the food.", Run("click OkButton", "look"));
			// The three orders are given with no wait between them, so the worker must accept them
			// as a queue.
			Assert.Contains("many orders at once", Run("click FoodButton", "click WoodButton", "click StoneButton", "look"));
			Assert.Contains("Now gather this wood.", Run("click OkButton", "look"));
			Assert.Contains("windows: FinishPanel", Run("click WoodButton", "wait 60", "look"));
		}

		[Fact]
		public void Tutorial04LeadsThroughTheHouseUpgradeToTwoWorkers()
		{
			StartLevel(4);
			Assert.Contains("Gather the wood and the stone.", Run("look"));
			Assert.Contains("Upgrade the house", Run("click WoodButton", "click StoneButton", "look"));
			// After the upgrade, Stage3's StonesButton must be the last item in the list.
			Assert.Contains("Stage3/StonesButton\nsprites:", Run("wait 10", "click HouseButton", "wait 12", "look"));
			Assert.Contains("Well done!", Run("click LogsButton", "click StonesButton", "look"));
			Assert.Contains("windows: FinishPanel", Run("click OkButton", "wait 15", "look"));
		}
	}
}
