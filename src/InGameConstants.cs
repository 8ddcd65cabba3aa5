/*
 * Store page addresses, one per platform, for rating the game and for listing the developer's
 * other games.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public static class InGameConstants
	{
		/// <summary>
		/// Static but not readonly, so other code can reassign these at run time.
		/// </summary>
		public static string RateURL_IOS = "https://store.example/app/id1000000001";

		public static string RateURL_MAC = "https://store.example/app/id1000000002";

		public static string RateURL_Android = "https://store.example/apps/details?id=com.example.samplegame";

		public static string OtherGamesURL_IOS = "https://store.example/ios/developer/sample-studio";

		public static string OtherGamesURL_MAC = "https://store.example/mac/developer/sample-studio";

		public static string OtherGamesURL_Android = "https://store.example/android/developer/sample-studio";
	}
}
