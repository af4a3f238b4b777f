/*
 * Drives the app through text commands on a started device and checks sign-in, the saved account
 * and the profile screens from the text each command returns. The shared TestServer.Site is
 * switched to Failing around the steps that must see a server error.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class AccountTests
	{
		[Fact]
		public void SignInStaysSignedInAndSignsOut()
		{
			var device = AppDevice.Started();
			device.Run("drawer");
			device.Run("item left_drawer 1");
			Assert.Contains("browser: http://www.fanportal.example/reset-password/", device.Run("tap forgotPassword"));
			Assert.Contains("ImageButton #usernameClearButton", device.Run("type username kade"));
			device.Run("type password wrong");
			Assert.Contains("#status \"Your username or password was incorrect\"", device.Run("tap signIn"));
			// With Failing set the sign-in post gets a 500, so the same tap now shows the
			// server-error message instead of the wrong-password one.
			TestServer.Site.Failing = true;
			Assert.Contains("#status \"There was an error with Alvenix. Please try again in a few minutes.\"", device.Run("tap signIn"));
			TestServer.Site.Failing = false;
			device.Run("type password goal123");
			Assert.Contains("== Player List ==", device.Run("go password"));
			var menu = device.Run("drawer");
			Assert.Contains("[0] kade | Member", menu);
			Assert.Contains("[2] Sign Out", menu);

			// A new app process finds the account saved by the sign-in, so its drawer still shows
			// the user without signing in again.
			var again = AppDevice.RunInNewProcess(null, "wait 1200", "drawer");
			Assert.Contains("[0] kade | Member", again);

			// Signing out while offline leaves the user signed in and the account still in
			// accounts.json; only the online sign-out below removes it.
			device.Run("offline");
			device.Run("item left_drawer 2");
			Assert.Contains("[0] kade | Member", device.Run("drawer"));
			Assert.Contains("kade", File.ReadAllText(Path.Combine(AppData.Home, "Documents", "accounts.json")));
			device.Run("online");
			device.Run("item left_drawer 2");
			Assert.Contains("[1] Sign In", device.Run("drawer"));
			Assert.DoesNotContain("kade", File.ReadAllText(Path.Combine(AppData.Home, "Documents", "accounts.json")));
		}

		[Fact]
		public void ProfilesShowTheirRowsSquadsAndComments()
		{
			var device = AppDevice.Started();
			AppDevice.SignIn(device);
			device.Run("drawer");
			var mine = device.Run("item left_drawer 1");
			Assert.Contains("== My Account ==", mine);
			Assert.Contains("#profile_username \"kade\"", mine);
			Assert.Contains("TextView \"Lifetime Karma\"", mine);
			Assert.Contains("#squad_list_name \"Old Guard\"", mine);
			Assert.Contains("#squadName \"Old Guard\"", device.Run("tap squad_list_layout@2"));
			Assert.Contains("== My Account ==", device.Run("back"));
			Assert.Contains("#comment_list_item_comment \"Solid at the back.\"", device.Run("tap profile_comments_button"));

			device.Run("drawer");
			device.Run("item left_drawer 3");
			device.Run("item player_list 2");
			device.Run("tap commentsTab");
			Assert.Contains("== Profile ==", device.Run("tap usernameText"));
			Assert.Contains("== Player Info ==", device.Run("back"));
			device.Run("tap commentsTab");
			// From here the server keeps failing, so the profile shows the network message and the
			// next screens must still open without an error line.
			TestServer.Site.Failing = true;
			Assert.Contains("#profile_username \"Network unavailable, please try again\"", device.Run("tap usernameText"));
			Assert.DoesNotContain("error:", device.Run("tap profile_squads_button"));
			device.Run("drawer");
			var fromNested = device.Run("item left_drawer 9");
			Assert.Contains("== Tax Calculator ==", fromNested);
			Assert.DoesNotContain("error:", fromNested);
		}
	}
}
