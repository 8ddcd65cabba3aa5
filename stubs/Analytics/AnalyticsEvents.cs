// Stand-in for the analytics sender: records each event and sends nothing.
using System.Collections.Generic;

namespace TimeManagerEngine
{
	/// <summary>
	/// Game events for the analytics service; an event name is a prefix below followed by the
	/// level (and, for stars, " - " and the stars won).
	/// </summary>
	public static class AnalyticsEvents
	{
		public static readonly string m_PlayingOnLevel = "playing_on_level_";
		public static readonly string m_RestartLevel = "restart_level_";
		public static readonly string m_LevelStars = "level_stars_";

		/// <summary>
		/// Every event sent, oldest first.
		/// </summary>
		public static readonly List<string> SentEvents = new List<string>();

		public static void SendEvent(string eventName)
		{
			SentEvents.Add(eventName);
		}
	}
}

// The analytics library's own namespace; the scripts import it but use nothing from it.
namespace Albelia.AnalyticsCore
{
}
