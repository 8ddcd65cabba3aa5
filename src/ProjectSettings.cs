using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Settings of this build of the game, set on the object in the scene.
	/// </summary>
	public class ProjectSettings : wqGlobalSingletonBehaviour<ProjectSettings>
	{
		// Whether trophies are on (their buttons and panels, their counting in the game)
		public bool isTrophiesEnabled;

		// Whether the main menu shows the localized game name
		public bool showLocalizedGameName;

		// Whether the level map's cheats are available
		public bool isCheatEnabled;

		// Copyright text
		public string copyright;

		/// <summary>
		/// How much less time the Hard complexity gives for each time limit of a level.
		/// </summary>
		public int complexityHardDelta;

		// The game's mouse cursor, set when the settings turn the system cursor off
		public Texture2D cursorTexture;
	}
}
