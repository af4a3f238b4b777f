using System;
using System.Collections.Generic;
using Android.OS;

namespace Common
{
	/// <summary>
	/// Keeps one leaderboard list per platform over NexusService. The lists are only changed on the
	/// UI thread, and each platform keeps the same list instance, so adapters holding it see the
	/// pages appended later.
	/// </summary>
	public static class NexusManager
	{
		static readonly NexusPlatform[] Platforms = { NexusPlatform.XBL, NexusPlatform.PSN, NexusPlatform.PC, NexusPlatform.All };
		static readonly Dictionary<NexusPlatform, List<NexusUser>> Leaderboards = new Dictionary<NexusPlatform, List<NexusUser>>();
		static readonly Dictionary<NexusPlatform, string> NextUrls = new Dictionary<NexusPlatform, string>();
		static readonly HashSet<NexusPlatform> Loading = new HashSet<NexusPlatform>();

		static NexusManager()
		{
			foreach (var platform in Platforms)
				Leaderboards[platform] = new List<NexusUser>();
		}

		/// <summary>
		/// Loads the first page of every platform's leaderboard in place of what was loaded;
		/// runs off the UI thread.
		/// </summary>
		public static void Initialize()
		{
			foreach (var platform in Platforms)
				Append(platform, NexusService.GetLeaderboard(platform).Result, null, true);
		}

		public static List<NexusUser> GetLeaderboard(NexusPlatform platform)
		{
			return Leaderboards[platform];
		}

		/// <summary>
		/// Loads the page after the last one loaded, unless there is none or one is loading, and
		/// calls onUpdated on the UI thread once it is appended.
		/// </summary>
		public static async void GetNextLeaderboard(NexusPlatform platform, Action onUpdated)
		{
			string next;
			lock (Loading) {
				if (!NextUrls.TryGetValue(platform, out next) || string.IsNullOrEmpty(next) || !Loading.Add(platform))
					return;
			}
			var page = await NexusService.GetLeaderboard(next);
			Append(platform, page, onUpdated, false);
		}

		static void Append(NexusPlatform platform, Tuple<List<NexusUser>, string, string> page, Action onUpdated, bool firstPage)
		{
			new Handler(Looper.MainLooper).Post(() => {
				if (page != null) {
					if (firstPage)
						Leaderboards[platform].Clear();
					Leaderboards[platform].AddRange(page.Item1);
					NextUrls[platform] = page.Item2;
				}
				lock (Loading)
					Loading.Remove(platform);
				if (onUpdated != null)
					onUpdated();
			});
		}

		public static string GetPlatformString(NexusPlatform platform)
		{
			switch (platform) {
			case NexusPlatform.XBL:
				return "XB";
			case NexusPlatform.PSN:
				return "PS";
			case NexusPlatform.PC:
				return "PC";
			default:
				return null;
			}
		}
	}
}
