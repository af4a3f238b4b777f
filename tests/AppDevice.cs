using System.IO;
using Common;
using DeviceStandIn;
using Xunit;

namespace Tests
{
	/// <summary>The device stand-in in this process, on the server stand-in, with a fresh install.</summary>
	public static class AppDevice
	{
		public static Device Install()
		{
			Assert.NotNull(TestServer.Site);
			TestServer.Site.Failing = false;
			if (UserService.IsLoggedIn)
				UserService.LogOut().Wait();
			var documents = Path.Combine(AppData.Home, "Documents");
			Directory.Delete(documents, true);
			Directory.CreateDirectory(documents);
			return new Device();
		}

		/// <summary>Starts the app, accepts the terms and closes the first-run help.</summary>
		public static Device Started()
		{
			var device = Install();
			device.Start();
			device.Run("wait 2100");
			Assert.Contains("== Player List ==", device.Run("tap btnTermsAgree"));
			device.Run("tap helpLayout");
			return device;
		}

		/// <summary>Signs in from the side menu.</summary>
		public static string SignIn(Device device, string username = "kade", string password = "goal123")
		{
			device.Run("drawer");
			device.Run("item left_drawer 1");
			device.Run("type username " + username);
			device.Run("type password " + password);
			return device.Run("go password");
		}
	}
}

