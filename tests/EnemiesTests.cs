using GamePlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TimeManagerEngine.Tests
{
	/// <summary>
	/// The enemies, the boosts and the tutorials of levels 07, 08, 09, 12, 14 and 19.
	/// </summary>
	public class EnemiesTests : GameTest
	{
		private static Vector3 PositionOf<T>() where T : Component
		{
			return Object.FindObjectOfType<T>().transform.position;
		}

		[Fact]
		public void AGremlinComesOnTimeWalksStunsWorkersAndADruidDemolishesItForTheProfilesCount()
		{
			StartLevelWithoutTutorial(8);
			Run("wait 6");
			Assert.Null(Object.FindObjectOfType<Gremlin>());
			Run("wait 2");
			Assert.Equal(new Vector3(0, 200, 200), PositionOf<Gremlin>());

			// It waits 20 s at its first point, then stands on the crossing the workers pass.
			Run("wait 20");
			Assert.Equal(new Vector3(0, 0, 200), PositionOf<Gremlin>());
			Run("click ObjectsManager/Obstacle(Clone)");
			Assert.True(Object.FindObjectOfType<Worker>().isStunned);

			Run("click Gremlin(Clone)", "wait 1");
			Assert.Null(Object.FindObjectOfType<Gremlin>());
			Assert.Equal(1, Player.I.GremlinFullCount);
			Restart();
			Assert.Equal(1, Player.I.GremlinFullCount);
		}

		[Fact]
		public void AChestWalksItsRouteStunningNobodyAndTakesNoOrders()
		{
			StartLevelWithoutTutorial(14);
			Run("wait 7");
			Assert.Null(Object.FindObjectOfType<Chest>());
			Run("wait 3");
			Assert.Equal(new Vector3(0, -200, 200), PositionOf<Chest>());
			// It waits on the crossing the workers pass, then goes on to its last point.
			Run("wait 2.5");
			Assert.Equal(new Vector3(0, 0, 200), PositionOf<Chest>());
			Run("click ObjectsManager/Obstacle(Clone)");
			Assert.False(Object.FindObjectOfType<Worker>().isStunned);
			Run("wait 2");
			Assert.Equal(new Vector3(0, 200, 200), PositionOf<Chest>());
			Run("click Chest(Clone)");
			Assert.Empty(ActionsQueueManager.I.actionsQueue);
			Assert.Equal(ActionType.Act_None, Object.FindObjectOfType<Chest>().currentAction_passive);
		}

		/// <summary>
		/// Opens the level, clicks the boost while it cools down (nothing happens), waits till it
		/// is ready and clicks it again: it works.
		/// </summary>
		private void UseBoost(int level, string boost, int cooldown)
		{
			StartLevelWithoutTutorial(level);
			string item = "BoostsPanel/Boost" + boost + " (";
			Run("click Boost" + boost);
			Assert.Contains(item + "boost_" + boost.ToLower() + ", boost_fill, boost_cooldown_line)", Run("look"));
			Run("wait " + cooldown);
			Assert.Contains(item + "boost_" + boost.ToLower() + ", boost_fill)", Run("look"));
			Run("click Boost" + boost);
			Assert.Contains(item + "boost_active)", Run("look"));
		}

		/// <summary>After its work time the boost cools down, then it is ready again.</summary>
		private void BoostComesBack(string boost, int cooldown)
		{
			string item = "BoostsPanel/Boost" + boost + " (boost_" + boost.ToLower() + ", boost_fill";
			Run("wait 15");
			Assert.Contains(item + ", boost_cooldown_line)", Run("look"));
			Run("wait " + cooldown);
			Assert.Contains(item + ")", Run("look"));
		}

		[Fact]
		public void TheMovementBoostMakesWorkersWalkTwiceAsFast()
		{
			UseBoost(12, "MovementSpeed", 60);
			// 600 units from the house to the food: 0.6 s at the boosted speed.
			Run("click ObjectsManager/Obstacle(Clone)");
			Assert.True(PositionOf<Worker>().x > 150);
			BoostComesBack("MovementSpeed", 60);
		}

		[Fact]
		public void TheWorkBoostMakesWorkGoTwiceAsFast()
		{
			UseBoost(14, "WorkSpeed", 60);
			// 1.2 s of walking and 2 s of taking the food, halved: done 2.2 s after the click.
			Run("click ObjectsManager/Obstacle(Clone)", "wait 1.4");
			Assert.Null(ObjectsManager.I.GetObjectById(3));
			BoostComesBack("WorkSpeed", 60);
		}

		[Fact]
		public void TheFreezeBoostStopsTheLevelClock()
		{
			UseBoost(19, "FreezeTime", 90);
			tk2dUIProgressBar clock = Find<tk2dUIProgressBar>("TimeProgress");
			float frozen = clock.Value;
			Run("wait 10");
			Assert.Equal(frozen, clock.Value);
			BoostComesBack("FreezeTime", 90);
			Assert.True(clock.Value < frozen);
		}

		// ---- the tutorials, on with a new profile ----

		/// <summary>Opens the level and starts it; its tutorial launches.</summary>
		private string StartTutorial(int level)
		{
			StartLevel(level);
			return Run("look");
		}

		/// <summary>Takes two food piles, one after the other: the level's task is done.</summary>
		private string FinishWithFood()
		{
			return Run("click ObjectsManager/Obstacle(Clone)", "wait 8", "click ObjectsManager/Obstacle(Clone)", "wait 9", "look");
		}

		[Fact]
		public void Tutorial07AsksForTheSpeedBoostThenForTheStone()
		{
			Assert.Contains("UseBoost/Hint: The speed boost", StartTutorial(7));
			string look = Run("click BoostMovementSpeed", "look");
			Assert.Contains("RemoveStone/Hint: Now send a", look);
			Assert.DoesNotContain(PlayerConsole.Items(), go => go.name == "Obstacle(Clone)");
			Assert.Contains("windows: FinishPanel", Run("click StoneButton", "wait 8", "look"));
		}

		[Fact]
		public void Tutorial08WarnsOfTheGremlinThenPointsAtIt()
		{
			Assert.Contains("GremlinComing/Hint: Beware! A gremlin", StartTutorial(8));
			Run("click OkButton", "wait 7");
			Vector3 arrow = GameObject.Find("Arrow").transform.position;
			Assert.Equal(PositionOf<Gremlin>() + Vector3.up * 220f, arrow);
			Assert.Contains("Gremlin/LabelPC: Click the gremlin to send a druid to drive it away.", Run("look"));
			Run("click Gremlin(Clone)", "click OkButton");
			Assert.Equal(1, Player.I.GremlinFullCount);
			Assert.Contains("windows: FinishPanel", FinishWithFood());
		}

		[Fact]
		public void Tutorial09QueuesThreeOrdersTakesOneBackAndShowsTheGremlin()
		{
			Assert.Contains("QueueActions/Hint: Click three food", StartTutorial(9));
			Run("click FoodButton1", "click FoodButton2", "click FoodButton3");
			// One worker: the first order starts, two wait.
			Assert.Equal(2, ActionsQueueManager.I.actionsQueue.Count);
			Assert.Contains("DequeueAction/Hint: Click a waiting", Run("look"));
			Run("click FoodButton3");
			Assert.Single(ActionsQueueManager.I.actionsQueue);
			// The gremlin comes when the first food pile is gone.
			string look = Run("wait 4", "look");
			Assert.Contains("Gremlin/Hint: A gremlin! Send", look);
			Assert.NotNull(Object.FindObjectOfType<Gremlin>());
			Assert.Contains("windows: FinishPanel", Run("click Gremlin(Clone)", "wait 12", "look"));
		}

		[Fact]
		public void Tutorial12WaitsForAReadyBoostThenLeadsToTheGremlin()
		{
			StartTutorial(12);
			Assert.Contains("UseBoost/Hint: A boost is", Run("wait 60", "look"));
			Assert.Contains("BoostUsed/Hint: Well done! The", Run("click BoostWorkSpeed", "look"));
			Run("click OkButton", "wait 10");
			Assert.Contains("Tip/Hint: Click the gremlin", Run("look"));
			Assert.Contains("DruidSent/Hint: The druid is", Run("click TipButton", "look"));
			Run("click OkButton", "wait 2");
			Assert.Equal(1, Player.I.GremlinFullCount);
			Assert.Contains("windows: FinishPanel", FinishWithFood());
		}

		[Theory]
		[InlineData(14, "WorkSpeed", "The work boost", 60)]
		[InlineData(19, "FreezeTime", "The freeze boost", 90)]
		public void Tutorials14And19AskForTheirBoostThenPraiseTheGremlinsEnd(int level, string boost, string hint, int cooldown)
		{
			StartTutorial(level);
			Assert.Contains("UseBoost/Hint: " + hint, Run("wait " + cooldown, "look"));
			Assert.DoesNotContain("UseBoost/Hint", Run("click Boost" + boost, "look"));
			Run("wait 10", "click Gremlin(Clone)");
			Assert.Contains("GremlinGone/Hint: Well done! The", Run("look"));
			Run("click OkButton");
			Assert.Contains("windows: FinishPanel", FinishWithFood());
		}
	}
}
