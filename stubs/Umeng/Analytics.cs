// Stand-in for Umeng analytics, which is not rebuilt: each call is logged while logging is enabled.
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		private static bool logEnabled;

		internal static void Report(string call)
		{
			if (logEnabled)
				Debug.Log("Umeng: " + call);
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Report("start " + appKey + " on channel " + channelId);
		}

		public static void SetLogEnabled(bool value)
		{
			logEnabled = value;
			Report("log enabled");
		}
	}

	public static class GA
	{
		public static void StartLevel(string level)
		{
			Analytics.Report("start level " + level);
		}
	}
}
