using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class GameSceneTests : GameTest
	{
		[Fact]
		public void ALevelLoadsWithItsTasksAndStartsOnTheStartMessagesOk()
		{
			OpenLevel(1);
			string look = Run("look");
			Assert.Contains("windows: StartPanel", look);
			Assert.Contains("StartPanel/Task1/Text", look);
			Run("click OkButton", "click OkButton");
			Assert.Equal(1f, AppTimer.I.gameTimeScale);
		}
	}
}
