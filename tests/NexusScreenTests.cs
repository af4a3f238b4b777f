/*
 * Drives the leaderboard and comparison screens, both reached from drawer entry 5 after Nexus
 * starts a fresh install and opens the drawer.
 */
using Xunit;

namespace Tests
{
	public class NexusScreenTests
	{
		static DeviceStandIn.Device Nexus()
		{
			var device = AppDevice.Started();
			device.Run("drawer");
			return device;
		}

		[Fact]
		public void LeaderboardTabsPagesAndSearch()
		{
			var device = Nexus();
			// Rows are checked by index and score: [0] and [11] on the default tab, then one row
			// on each platform tab and back on all.
			Assert.Contains("[0] Kade | 1620", device.Run("item left_drawer 5"));
			Assert.Contains("[11] Corner_Flag | 1050", device.Run("screen"));
			Assert.Contains("[7] Paredes | 1090", device.Run("tap ps_tab"));
			Assert.Contains("[3] Lagspike | 1120", device.Run("tap origin_tab"));
			Assert.Contains("[1] Brandt_PS | 1600", device.Run("tap all_tab"));

			// Going from an empty name brings no dialog, and neither does a search while offline.
			// Only an unknown name while online brings the failure dialog.
			Assert.DoesNotContain("-- dialog", device.Run("go username_input"));
			device.Run("type username_input nobody");
			Assert.Contains("-- dialog \"Failed to load Player\" --", device.Run("tap search_button"));
			device.Run("dialog OK");
			device.Run("offline");
			Assert.DoesNotContain("-- dialog", device.Run("go username_input"));
			device.Run("online");
			device.Run("type username_input kade");
			var player = device.Run("go username_input");
			Assert.Contains("== Kade ==", player);
			Assert.Contains("TextView \"XB Platform Rank\"", player);
			// 70.00% and a goal ratio of 2.000 show Kade's figures formatted to two and three
			// decimals.
			Assert.Contains("FontedTextView \"70.00%\"", player);
			Assert.Contains("FontedTextView \"Goal Ratio: 2.000\"", player);
		}

		[Fact]
		public void CompareMarksEachWinner()
		{
			var device = Nexus();
			device.Run("item left_drawer 5");
			device.Run("item nexus_list 1");
			Assert.Contains("#etUsername1 \"Stormfront\"", device.Run("menu Compare"));
			device.Run("type etUsername2 Lagspike");
			var rows = device.Run("go etUsername2");
			// Each row lists the title, then player 1's value, then player 2's, with the
			// background on a winning value. Here Stormfront's 1,590 rating and 66.67 win
			// percentage are marked.
			Assert.Contains("TextView \"1,590\" (background #5033cc33)\n      TextView \"1,120\"\n", rows);
			Assert.Contains("TextView \"Win %\"\n      TextView \"66.67\" (background #5033cc33)\n      TextView \"37.78\"\n", rows);
			Assert.Contains("TextView \"Losses\"\n      TextView \"45\"\n      TextView \"78\" (background #5033cc33)", rows);

			device.Run("type etUsername2 nobody");
			// An unknown second name brings a failure dialog instead of rows.
			Assert.Contains("-- dialog \"Failed to Build Comparison\" --", device.Run("tap btCompare"));
		}
	}
}
