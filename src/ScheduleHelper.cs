using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Runs the actions given to Schedule: each frame it counts down every pending delay on game or
	/// GUI time and calls the actions whose delay has run out, in the order they were scheduled.
	/// An action scheduled during a call starts counting the next frame.
	/// </summary>
	public class ScheduleHelper : wqLocalSingletonBehaviour<ScheduleHelper>
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		private class ScheduledTask
		{
			public Action callback;
			public float timeLeft;
			public bool gameTime;
		}

		private List<ScheduledTask> tasks = new List<ScheduledTask>();

		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		private void Update()
		{
			// A call may schedule or remove tasks, so the frame works on a copy of the list and
			// skips the tasks removed meanwhile.
			ScheduledTask[] frameTasks = tasks.ToArray();
			for (int i = 0; i < frameTasks.Length; i++)
			{
				ScheduledTask task = frameTasks[i];
				if (!tasks.Contains(task))
				{
					continue;
				}

				task.timeLeft -= task.gameTime ? AppTimer.I.gameDTime : AppTimer.I.guiDTime;
				if (task.timeLeft <= 0)
				{
					tasks.Remove(task);
					task.callback();
				}
			}
		}

		// ------------------------------
		// 	INTERFACE METHODS
		// ------------------------------
		public void AddTask(Action callback, float delay, bool gameTime)
		{
			ScheduledTask task = new ScheduledTask();
			task.callback = callback;
			task.timeLeft = delay;
			task.gameTime = gameTime;
			tasks.Add(task);
		}

		public void RemoveTask(Action callback)
		{
			tasks.RemoveAll(task => task.callback == callback);
		}

		/// <summary>
		/// Drops every pending action.
		/// </summary>
		public void ClearTaskList()
		{
			tasks.Clear();
		}
	}
}
