using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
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

		/// <summary>
		/// Starts the app again in a process of its own, as the start command does, and runs the
		/// commands; with until, then runs "wait 500" until a screen shows it (a minute at most).
		/// </summary>
		public static string RunInNewProcess(string until, params string[] commands)
		{
			var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Device.dll")) {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
			};
			start.Environment["HOME"] = AppData.Home;
			start.Environment["http_proxy"] = start.Environment["https_proxy"] = "http://127.0.0.1:" + TestServer.Port;
			start.Environment["SSL_CERT_FILE"] = TestServer.Authority;
			var output = new StringBuilder();
			Func<string> read = () => { lock (output) return output.ToString(); };
			using (var process = Process.Start(start)) {
				process.ErrorDataReceived += (s, e) => { };
				process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
				process.BeginErrorReadLine();
				process.BeginOutputReadLine();
				foreach (var command in commands)
					process.StandardInput.WriteLine(command);
				var deadline = DateTime.Now.AddMinutes(1);
				for (var waits = 0; until != null && !read().Contains(until) && DateTime.Now < deadline; Thread.Sleep(100))
					// One wait at a time: the next once the device has taken the last.
					if (read().Split("> wait 500\n").Length - 1 == waits) {
						process.StandardInput.WriteLine("wait 500");
						waits++;
					}
				process.StandardInput.Close();
				Assert.True(process.WaitForExit(60000));
				process.WaitForExit();
				return read();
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

