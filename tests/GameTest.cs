using System;
using System.IO;
using GamePlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using TimeManagerEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeManagerEngine.Tests
{
	/// <summary>
	/// Each test starts the player afresh with its persistent data in a new temporary folder and
	/// drives it through the console, as a player does.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "tme-test-" + Guid.NewGuid().ToString("N"));
		protected readonly StringWriter Output = new StringWriter();
		protected readonly PlayerConsole Console;

		protected GameTest()
		{
			Directory.CreateDirectory(DataDir);
			Environment.SetEnvironmentVariable("TME_PERSISTENT_DATA", DataDir);
			Console = new PlayerConsole(Output);
			Restart();
		}

		/// <summary>Ends the running game and starts the player again at the main menu.</summary>
		protected void Restart()
		{
			EngineLoop.Reset();
			Player.I.Load();
			SceneManager.LoadScene("MainMenu");
			EngineLoop.Run(PlayerConsole.SettleSeconds * 2);
		}

		/// <summary>
		/// Makes the first profile and opens that level's game scene, as the map's Play does,
		/// showing its start panel.
		/// </summary>
		protected void OpenLevel(int level)
		{
			Run("type NameInput Bob", "click OkButton");
			Player.I.MaxAvailableLevel = level;
			Player.I.CurrentLevel = level;
			SceneManager.LoadScene("Game_temp");
			EngineLoop.Run(PlayerConsole.SettleSeconds);
		}

		/// <summary>Opens the level and starts its game time (start panel and start message confirmed).</summary>
		protected void StartLevel(int level)
		{
			OpenLevel(level);
			Run("click OkButton", "click OkButton");
		}

		/// <summary>Opens the level with tutorials off and starts its game time.</summary>
		protected void StartLevelWithoutTutorial(int level)
		{
			OpenLevel(level);
			Player.I.TutorialEnabled = false;
			SceneManager.LoadScene("Game_temp");
			EngineLoop.Run(PlayerConsole.SettleSeconds);
			Run("click OkButton", "click OkButton");
		}

		/// <summary>Runs console commands and returns what they printed.</summary>
		protected string Run(params string[] commands)
		{
			Output.GetStringBuilder().Clear();
			foreach (string command in commands)
				Console.Execute(command);
			return Output.ToString();
		}

		/// <summary>The number look gives the level's object of that id.</summary>
		protected static int ItemNumber(int id)
		{
			return PlayerConsole.Items().IndexOf(ObjectsManager.I.GetObjectById(id).gameObject) + 1;
		}

		/// <summary>Clicks the level's object of that id, as look numbers it.</summary>
		protected string Click(int id, string then = "look")
		{
			return Run("click " + ItemNumber(id), then);
		}

		protected static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}

		public void Dispose()
		{
			EngineLoop.Reset();
			Directory.Delete(DataDir, true);
		}
	}
}
