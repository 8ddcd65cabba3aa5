using Xunit;

namespace TimeManagerEngine.Tests
{
	public class SpecialObjectsTests : GameTest
	{
		/// <summary>Opens the level and starts its game time.</summary>
		private void Start(int level)
		{
			OpenLevel(level);
			Run("click OkButton", "click OkButton");
		}

		[Fact]
		public void AFarmIsRestoredGrowsAndIsHarvestedAndTheLanternAndDeadTreeAreRestored()
		{
			Start(11);
			string look = Run("click Farm(Clone)", "click Lantern(Clone)", "wait 8", "click DeadTree(Clone)", "wait 8", "look");
			Assert.Contains("Farm(Clone) (farm_strawberry)", look);
			Assert.Contains("Lantern(Clone) (lantern)", look);
			Assert.Contains("DeadTree(Clone) (garden_tress_1)", look);
			look = Run("click Farm(Clone)", "wait 8", "look");
			Assert.Contains("windows: FinishPanel", look);
			Assert.Equal(4, Player.I.ResourcesHave.food);
		}
	}
}
