namespace TimeManagerEngine
{
	/// <summary>
	/// Calls an action once after a delay in seconds. With gameTime true the delay runs on the
	/// game's time (AppTimer.gameDTime), so it stands still while the game time scale is 0, as the
	/// map objects and units that use it do; with false it runs on the GUI's time. The pending
	/// actions belong to the scene's ScheduleHelper: a scene load drops them.
	/// </summary>
	public static class Schedule
	{
		public static void Action(System.Action callback, float delay, bool gameTime = false)
		{
			ScheduleHelper.I.AddTask(callback, delay, gameTime);
		}

		/// <summary>
		/// Drops every pending call of callback (the same method on the same object, or the same
		/// delegate).
		/// </summary>
		public static void RemoveAction(System.Action callback)
		{
			// With no helper in the scene nothing is pending.
			if (ScheduleHelper.Inited)
			{
				ScheduleHelper.I.RemoveTask(callback);
			}
		}
	}
}
