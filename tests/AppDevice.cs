using System;
using System.Diagnostics;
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
			TestServer.Ready();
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
			device.Run("wait 2600");
			Assert.Contains("== Player List ==", device.Run("tap btnTermsAgree"));
			device.Run("tap helpLayout");
			return device;
		}

		/// <summary>Starts the app again in a process of its own, as the start command does, and runs the commands.</summary>
		public static string RunInNewProcess(params string[] commands)
		{
			var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Device.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
			};
			start.Environment["HOME"] = AppData.Home;
			start.Environment["http_proxy"] = start.Environment["https_proxy"] = "http://127.0.0.1:" + TestServer.Port;
			start.Environment["SSL_CERT_FILE"] = TestServer.Authority;
			using (var process = Process.Start(start)) {
				process.ErrorDataReceived += (s, e) => { };
				process.BeginErrorReadLine();
				foreach (var command in commands)
					process.StandardInput.WriteLine(command);
				process.StandardInput.Close();
				var output = process.StandardOutput.ReadToEnd();
				Assert.True(process.WaitForExit(60000));
				return output;
			}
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

