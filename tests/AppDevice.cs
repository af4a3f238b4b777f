using System.IO;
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
	}
}
