using System.Linq;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class SpecialObjectsTests : GameTest
	{
		[Fact]
		public void AFarmIsRestoredGrowsAndIsHarvestedAndTheLanternAndDeadTreeAreRestored()
		{
			StartLevel(11);
			string look = Run("click Farm(Clone)", "click Lantern(Clone)", "wait 8", "click DeadTree(Clone)", "wait 8", "look");
			Assert.Contains("Farm(Clone) (farm_strawberry)", look);
			Assert.Contains("Lantern(Clone) (lantern)", look);
			Assert.Contains("DeadTree(Clone) (garden_tress_1)", look);
			look = Run("click Farm(Clone)", "wait 8", "look");
			Assert.Contains("windows: FinishPanel", look);
			Assert.Equal(5, Player.I.ResourcesHave.food);
		}

		/// <summary>Level 11: the restored farm's level-up effect lasts while its particles play, then goes.</summary>
		[Fact]
		public void TheLevelUpEffectWaitsForItsParticles()
		{
			StartLevel(11);
			Run("click Farm(Clone)", "wait 7");
			Assert.NotNull(Object.FindObjectOfType<EffectBuildingLevelUp>());
			Run("wait 5");
			Assert.Null(Object.FindObjectOfType<EffectBuildingLevelUp>());
		}

		[Fact]
		public void TheFiremanWatersTheGardenTreeJackLanternAndChristmasBallAndTheWizardLightsTheLantern()
		{
			StartLevel(11);
			Run("click WaterColumn(Clone)", "click GardenTree(Clone)", "click JackLantern(Clone)", "click ChristmasBall(Clone)", "wait 12");
			Assert.Contains("ChristmasBall(Clone) (garden_sprout)", Run("look"));
			string look = Run("click GardenTree(Clone)", "click JackLantern(Clone)", "click ChristmasBall(Clone)", "wait 15", "click JackLantern(Clone)", "wait 10", "look");
			foreach (string grown in new[] { "GardenTree(Clone) (garden_tress_1)", "JackLantern(Clone) (icon_pumpkin)", "ChristmasBall(Clone) (toy)" })
				Assert.Contains(grown, look);
			Assert.Equal(JackLantern.State.enable, Find<JackLantern>("ObjectsManager/JackLantern(Clone)").state);
			Assert.True(GameObject.Find("ObjectsManager/JackLantern(Clone)/Shine").activeSelf);
		}

		[Fact]
		public void TheChristmasTreeIsPlantedByAWellGrownByTheWizardAndLit()
		{
			StartLevel(11);
			Run("click ChristmasTree(Clone)");
			Assert.True(ActionPanelsManager.I.noWellPanel.activeSelf);
			Run("click WaterColumn(Clone)", "wait 8", "click ChristmasTree(Clone)", "wait 8");
			Assert.Contains("ChristmasTree(Clone) (garden_sprout)", Run("look"));
			Assert.Contains("ChristmasTree(Clone) (fir_tree_01)", Run("click ChristmasTree(Clone)", "wait 10", "look"));
			Assert.Contains("ChristmasTree(Clone) (fir_tree_02)", Run("click ChristmasTree(Clone)", "wait 8", "look"));
			Assert.Equal(9, Player.I.ResourcesHave.gem);
		}

		[Fact]
		public void TheCablewaySubwayTunnelAndPortalCarryWorkersAcross()
		{
			StartLevel(13);
			// The cableway is restored; the subway and the tunnel (open at its far end) dug and built.
			Run("click Cableway(Clone)", "click 9", "wait 12", "click 9", "click 12", "wait 12", "click 12", "wait 12");
			string look = Run("look");
			Assert.Contains("Cableway(Clone) (station_1, cable_railway)", look);
			Assert.Contains("Subway(Clone) (subway_horizontal_right_stage_3)", look);
			Assert.Contains("TunnelCrash(Clone) (tunnel_crash_right_stage_3)", look);
			// The wood, stone and gem lie across them, the food across the portals.
			Run("click 14", "click 11", "click 8", "wait 30");
			Assert.Equal(new[] { 11, 8, 10 }, new[] { Player.I.ResourcesHave.wood, Player.I.ResourcesHave.stone, Player.I.ResourcesHave.gem });
			Assert.Contains("windows: FinishPanel", Run("click 5", "wait 20", "look"));
		}

		[Fact]
		public void BeesAndTheEagleFlyToTheirRestoredHomesAndTheSightsAreRestored()
		{
			StartLevel(15);
			string look = Run("click Beehives(Clone)", "click EagleNest(Clone)", "click 8", "click Castle(Clone)", "click Statue(Clone)", "click Stonehenge(Clone)",
				"wait 15", "click Altar(Clone)", "click FishNet(Clone)", "click MagicTree(Clone)", "wait 30", "look");
			Assert.DoesNotContain("Bees(Clone)", look);
			Assert.DoesNotContain("Eagle(Clone)", look);
			Assert.NotNull(UnityEngine.GameObject.Find("ObjectsManager/Beehives(Clone)/Flyer"));
			Assert.NotNull(UnityEngine.GameObject.Find("ObjectsManager/EagleNest(Clone)/Flyer"));
			foreach (string restored in new[] { "(statue)", "(stonehenge_part_1_norm)", "(fish_net)", "Beehives(Clone) (eagle_nest)", "EagleNest(Clone) (eagle_nest)" })
				Assert.Contains(restored, look);
			Assert.True(Find<Castle>("Castle(Clone)").isRestore && Find<MagicTree>("MagicTree(Clone)").isRestore);
			// The planted lily no longer takes clicks; the worker brings one of the altar's product.
			Assert.Contains("ObjectsManager/Obstacle(Clone): water_leaf_1", look);
			Assert.Contains("Altar(Clone)/Obstacle(Clone) (res_stone)", look);
			Run("click ObjectsManager/Altar(Clone)/Obstacle(Clone)", "wait 10");
			Assert.Equal(16, Player.I.ResourcesHave.stone);
			Assert.Contains("windows: FinishPanel", Run("click Wharf(Clone)", "wait 15", "look"));
		}

		[Fact]
		public void TheWizardKillsTheKrakenAndSwitchesOnThePortalsAndTheFiremanOpensTheFern()
		{
			StartLevel(15);
			Assert.NotNull(ObjectsManager.I.GetObjectById(8).transform.Find("kraken"));
			// The lily with the kraken, the fern and a portal.
			Run("click 9", "click 17", "click 20", "wait 25");
			Assert.Null(ObjectsManager.I.GetObjectById(8).transform.Find("kraken"));
			// The opened fern no longer takes clicks.
			Assert.True(((Obstacle)ObjectsManager.I.GetObjectById(16)).IsOpened);
			Assert.Equal(0, ItemNumber(16));
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Run("look"), @"Portal\(Clone\) \(portal_blue\)").Count);
			// A worker goes through the portals for the gem beyond them.
			Click(21, "wait 15");
			Assert.Equal(8, Player.I.ResourcesHave.gem);
		}

		[Fact]
		public void QuestConstructionsAreBuiltStageByStageAndTheChestIsOpened()
		{
			StartLevel(16);
			for (int round = 0; round < 5; round++)
			{
				for (int item = 5; item <= 25; item++)
					Run("click " + item);
				Run("wait 60");
			}
			Assert.All(UnityEngine.Object.FindObjectsOfType<QuestObject>(), q => Assert.True(q.IsCompleted, q.ObjectType.ToString()));
			Assert.Contains("Quest_tower(Clone) (tower_stage_3", Run("look"));
			// The finished powerhouse gives its electricity, and its worker one more.
			Assert.Equal(6, Player.I.ResourcesHave.electro);
			Assert.Contains("windows: FinishPanel", Run("click ChestProduct(Clone)", "wait 15", "look"));
		}

		/// <summary>
		/// Level 26: with the stone off the road, the worker takes the coil and carries it, its icon
		/// showing, to the tower; the coil shows there and its 5 meet the coil task.
		/// </summary>
		[Fact]
		public void AQuestResourceIsCarriedToTheTowerAndCountsForItsTask()
		{
			StartLevel(26);
			Run("click " + ItemNumber(3), "wait 10");
			Assert.Contains("Worker(Clone)/ResourceIcon: res_coil", Run("click " + ItemNumber(4), "wait 3", "look"));
			Assert.Contains("Quest_tower(Clone) (tower_stage_1, res_coil)", Run("wait 5", "look"));
			Assert.Equal(6, Player.I.ResourcesHave.coil);
			Assert.True(TaskManager.I.taskHaveAmount[0] >= TaskManager.I.taskAmount[0]);
		}

		/// <summary>
		/// Level 26: the barrel taken while the stone closes the road waits in the worker's list and
		/// goes to the tower once the worker has cleared the stone.
		/// </summary>
		[Fact]
		public void AQuestResourceWaitsForTheWayToItsConstruction()
		{
			StartLevel(26);
			Run("click " + ItemNumber(5), "wait 8");
			Worker worker = (Worker)Find<House>("House01(Clone)").workers[0];
			Assert.Equal(new[] { "res_barrel" }, worker.questResourceList);
			Assert.DoesNotContain("res_barrel)", Run("look"));
			Assert.Contains("Quest_tower(Clone) (tower_stage_1, res_barrel)", Run("click " + ItemNumber(3), "wait 10", "look"));
			Assert.Empty(worker.questResourceList);
			Assert.Equal(6, Player.I.ResourcesHave.barrel);
		}

		/// <summary>Level 26: the barrel and the cart both taken while the stone closes the road both go to the tower.</summary>
		[Fact]
		public void EveryQuestResourceWaitingForTheWayGoesToItsConstruction()
		{
			StartLevel(26);
			foreach (int id in new[] { 5, 6, 3 })
				Click(id, "wait 10");
			Assert.Equal(new[] { 6, 6 }, new[] { Player.I.ResourcesHave.barrel, Player.I.ResourcesHave.cart });
			Assert.Empty(((Worker)Find<House>("House01(Clone)").workers[0]).questResourceList);
		}

		/// <summary>Level 16: a worker stunned while it waits at the chest it opened still goes home with the chest's wood.</summary>
		[Fact]
		public void AWorkerStunnedAtTheOpenedChestStillGoesHomeWithItsReward()
		{
			StartLevel(16);
			var workers = ObjectsManager.I.housesList.SelectMany(h => h.workers).ToList();
			foreach (Unit worker in workers)
				worker.unitFinishedWork_event += () => { worker.StopBeforeStun(); worker.DoStun(); };
			Run("click ChestProduct(Clone)", "wait 15");
			Assert.Equal(305, Player.I.ResourcesHave.wood);
			Assert.True(workers.All(w => w.isAtHome));
		}

		/// <summary>Level 39's castle goal is named for the castle, not for the scene.</summary>
		[Fact]
		public void TheCastleGoalIsNamedRestoreCastle()
		{
			OpenLevel(39);
			Assert.Contains("StartPanel/Task3/Text: ^c620FRestore castle^c00DF (1)", Run("look"));
		}

		[Fact]
		public void TheInfoPanelShowsEachSpecialKindsText()
		{
			StartLevel(15);
			foreach (var (item, title) in new[] { ("Beehives(Clone)", "Beehive"), ("EagleNest(Clone)", "Eagle's nest"), ("Castle(Clone)", "Castle"),
				("Statue(Clone)", "Statue"), ("Stonehenge(Clone)", "Stonehenge"), ("Altar(Clone)", "Altar"), ("MagicTree(Clone)", "Magic tree"),
				("Eagle(Clone)", "Eagle"), ("Bees(Clone)", "Bees") })
				Assert.Contains("/Title: " + title + "\n", Run("hover " + item, "look", "out " + item));
		}
	}
}
