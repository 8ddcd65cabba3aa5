// Stand-in for the Unity player: loads the first scene, runs the frame loop and reads the console's commands.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GamePlayer
{
	public static class PlayerMain
	{
		public static void Main(string[] args)
		{
			var console = new PlayerConsole(Console.Out);
			SceneManager.LoadScene("MainMenu");
			EngineLoop.Run(PlayerConsole.SettleSeconds * 2);
			string line;
			while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (!console.Execute(line))
					break;
			}
		}
	}
}
