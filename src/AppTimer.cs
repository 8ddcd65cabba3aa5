using System;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Frame times of the game and of the GUI. The game's time runs at gameTimeScale: at 0 (while
	/// the level loads and the start message shows) the map stands still; the GUI's time always
	/// runs.
	/// </summary>
	public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		/// <summary>
		/// Raised with the new scale whenever gameTimeScale changes.
		/// </summary>
		public event Action<float> event_GameTimeScaleChanged;

		private float currGameTimeScale = 1;

		/// <summary>
		/// Speed of the game's time: 1 normal, 0 stopped. Setting the value it already has raises
		/// no event.
		/// </summary>
		public float gameTimeScale
		{
			get { return currGameTimeScale; }
			set
			{
				if (currGameTimeScale.Equals(value))
				{
					return;
				}

				currGameTimeScale = value;
				if (event_GameTimeScaleChanged != null)
				{
					event_GameTimeScaleChanged(value);
				}
			}
		}

		/// <summary>
		/// Seconds of game time in this frame: the frame's time times gameTimeScale.
		/// </summary>
		public float gameDTime { get; private set; }

		/// <summary>
		/// Seconds of GUI time in this frame: the frame's time, whatever gameTimeScale is.
		/// </summary>
		public float guiDTime { get; private set; }

		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		private void Update()
		{
			guiDTime = Time.deltaTime;
			gameDTime = Time.deltaTime * gameTimeScale;
		}
	}
}
