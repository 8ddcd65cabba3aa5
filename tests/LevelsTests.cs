using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class LevelsTests : GameTest
	{
		/// <summary>An object type's kind: its name less the level or variant number.</summary>
		private static string Kind(ObjectType type)
		{
			return Regex.Replace(type.ToString(), "_?\\d+$", "");
		}

		/// <summary>What TaskManager counts for each task slot: a resource held or an object type.</summary>
		private static T Counted<T>(string field)
		{
			return (T)typeof(TaskManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TaskManager.I);
		}

		/// <summary>
		/// Why the loaded level's task slot cannot be met, or null: a resource task needs an object
		/// that gives or makes the resource by one of its actions (or enough of it at the start); an
		/// object task needs as many objects of that kind, or places to build one, as it asks for.
		/// </summary>
		private static string Unmet(int slot)
		{
			int amount = TaskManager.I.taskAmount[slot];
			List<BaseObject> objects = ObjectsManager.I.objectsList.Where(o => o != null).ToList();
			if (Counted<Dictionary<int, ResourceType>>("resourcesIndexes").TryGetValue(slot, out ResourceType resource))
			{
				bool given = Player.I.ResourcesHave[resource] >= amount || objects.Any(o =>
					System.Enum.GetValues<ActionType>().Any(action => GameLogicManager.I.GetReward(action, o)[resource] > 0) ||
					(o is ProductionBuilding p && p.product_type == resource));
				return given ? null : "nothing gives " + resource;
			}
			if (Counted<Dictionary<int, ObjectType>>("objectsIndexes").TryGetValue(slot, out ObjectType type))
			{
				int count = objects.Count(o => Kind(o.ObjectType) == Kind(type) || (o is BuildingArea a && Kind(a.objToBuild) == Kind(type)));
				return count >= amount ? null : count + " of " + amount + " " + Kind(type);
			}
			return "task " + (TaskType)TaskManager.I.taskType[slot] + " is not counted";
		}

		[Fact]
		public void EveryLevelLoadsAndEachOfItsTasksCanBeMetByTheObjectsItHolds()
		{
			Run("type NameInput Bob", "click OkButton");
			var problems = new List<string>();
			for (int level = 1; level <= Player.MAX_LEVEL; level++)
			{
				Player.I.CurrentLevel = level;
				SceneManager.LoadScene("Game_temp");
				EngineLoop.Run(0.1f);
				if (TaskManager.I.taskType.All(t => t == 0))
					problems.Add(level + ": no tasks");
				for (int slot = 0; slot < TaskManager.I.taskType.Length; slot++)
				{
					string unmet = TaskManager.I.taskType[slot] == 0 ? null : Unmet(slot);
					if (unmet != null)
						problems.Add(level + ": " + unmet);
				}
			}
			Assert.True(problems.Count == 0, string.Join("\n", problems));
		}

		/// <summary>
		/// Level 60: the wizard sends away the cyclops, the fireman the yeti, the jester wakes the
		/// sleepyhead and the worker takes two food piles; the finish panel opens.
		/// </summary>
		[Fact]
		public void TheLastLevelIsWonByItsUnits()
		{
			StartLevel(60);
			foreach (int id in new[] { 7, 8, 9, 5, 6 })
				Click(id, "wait 0");
			Assert.DoesNotContain("windows: FinishPanel", Run("look"));
			Assert.Contains("windows: FinishPanel", Run("wait 25", "look"));
			Assert.Equal(3, Player.I.currStarsAmount);
		}
	}
}
