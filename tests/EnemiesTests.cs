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
		/// <summary>Opens the level with tutorials off and starts its game time.</summary>
		private void StartLevel(int level)
		{
			OpenLevel(level);
			Player.I.TutorialEnabled = false;
			SceneManager.LoadScene("Game_temp");
			EngineLoop.Run(PlayerConsole.SettleSeconds);
			Run("click OkButton", "click OkButton");
		}

		private static Vector3 PositionOf<T>() where T : Component
		{
			return Object.FindObjectOfType<T>().transform.position;
		}

		[Fact]
		public void AGremlinComesOnTimeWalksStunsWorkersAndADruidDemolishesItForTheProfilesCount()
		{
			StartLevel(8);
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
			StartLevel(14);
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
			StartLevel(level);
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
	}
}
