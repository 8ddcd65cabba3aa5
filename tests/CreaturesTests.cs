using Xunit;

namespace TimeManagerEngine.Tests
{
	public class CreaturesTests : GameTest
	{
		[Fact]
		public void TheWizardSendsAwayItsCreaturesAndItsHouseIsUpgraded()
		{
			OpenLevel(31);
			string look = Run("click OkButton", "click OkButton", "click ObjectsManager/Ghost(Clone)", "click ObjectsManager/Idol(Clone)", "wait 10",
				"click ObjectsManager/WizardHouse01(Clone)", "wait 12", "look");
			Assert.DoesNotContain("Ghost(Clone)", look);
			Assert.DoesNotContain("Idol(Clone)", look);
			Assert.Contains("WizardHouse02(Clone)", look);
		}

		[Fact]
		public void TheFiremanSendsAwayItsCreatures()
		{
			OpenLevel(32);
			string look = Run("click OkButton", "click OkButton", "click ObjectsManager/Wolf(Clone)", "wait 12", "look");
			Assert.DoesNotContain("Wolf(Clone)", look);
			Assert.Contains("Bear(Clone)", look);
		}

		[Fact]
		public void TheJesterWakesTheSleepyheadAndTheWorkerDrivesAwayTheTrollWhileTheWorkshopIsBuilt()
		{
			OpenLevel(33);
			string look = Run("click OkButton", "click OkButton", "click ObjectsManager/Troll(Clone)", "click ObjectsManager/Sleepyhead(Clone)",
				"click ObjectsManager/BuildingArea(Clone)", "wait 30", "look");
			Assert.DoesNotContain("Troll(Clone)", look);
			Assert.DoesNotContain("/Sleepyhead(Clone)", look);
			Assert.Contains("WorkshopHouse01(Clone)", look);
		}
	}
}
