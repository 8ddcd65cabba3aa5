/*
 * Checks the main menu's first run on a fresh data folder. The menu asks for a first profile, and
 * a valid name is selected, greeted and written to player.dat. An empty or already taken name
 * brings up a message and then the name panel again. A profile survives a quit and a Restart. Each
 * test starts at the menu that GameTest's constructor opens.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
	public class MainMenuTests : GameTest
	{
		/// <summary>
		/// The save file in this test's own data folder, read to check what was written.
		/// </summary>
		private string PlayerFile { get { return Path.Combine(DataDir, "player.dat"); } }

		[Fact]
		public void StartShowsTheMenuAndAsksForTheFirstProfile()
		{
			string look = Run("look");
			Assert.Contains("scene: MainMenu", look);
			Assert.Contains("windows: NewPlayerPanel", look);
			Assert.Contains("music_main_menu", look);
			Assert.Contains("CopyrightText: Copyright", look);
			Assert.False(GameObject.Find("MainMenu").transform.Find("ShadowScene").gameObject.activeSelf);
		}

		[Fact]
		public void TheFirstProfileIsSavedSelectedAndGreeted()
		{
			string look = Run("type NameInput Bob", "click OkButton", "look");
			// An empty windows line means no window is open; carriage returns are dropped so the
			// check holds with either line ending.
			Assert.Contains("windows: \n", look.Replace("\r", ""));
			Assert.Contains("WelcomeLabel: Welcome, Bob", look);
			Assert.Equal("Bob", Player.I.SelectedId);
			Assert.Contains("\"selectedId\":\"Bob\"", File.ReadAllText(PlayerFile));
		}

		[Fact]
		public void AnEmptyOrTakenNameShowsTheErrorAndComesBack()
		{
			// A name of spaces only is refused, and Ok on the message returns to the name panel
			// with no profile made.
			Assert.Contains("windows: MessagePanel", Run("type NameInput    ", "click OkButton", "look"));
			Assert.Contains("windows: NewPlayerPanel", Run("click OkButton", "look"));
			Assert.Empty(Player.I.Ids);

			Run("type NameInput Bob", "click OkButton", "click ProfilesButton", "click CreateButton");
			// A trailing space does not make the name new: it is refused too and only one profile
			// remains.
			Assert.Contains("windows: MessagePanel", Run("type NameInput Bob ", "click OkButton", "look"));
			Assert.Contains("windows: NewPlayerPanel", Run("click OkButton", "look"));
			Assert.Single(Player.I.Ids);
		}

		[Fact]
		public void TheProfilePersistsAfterQuitAndRestart()
		{
			Run("type NameInput Ann", "click OkButton");
			// No on the quit confirmation closes it without asking the engine to quit.
			Assert.Contains("windows: \n", Run("click QuitButton", "click NoButton", "look").Replace("\r", ""));
			Assert.False(EngineLoop.QuitRequested);
			Run("click QuitButton", "click YesButton");
			Assert.True(EngineLoop.QuitRequested);

			Restart();
			string look = Run("look");
			Assert.Contains("WelcomeLabel: Welcome, Ann", look);
			Assert.DoesNotContain("NewPlayerPanel", look);
		}
	}
}
