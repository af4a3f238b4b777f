using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Common;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Loads the bundled configuration and databases once, as SplashActivity does, with the app's
	/// personal folder in a fresh temporary one.
	/// </summary>
	public static class AppData
	{
		public static readonly string Home = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
		public static bool BottomLoadedRaised;
		static readonly ManualResetEventSlim Loaded = new ManualResetEventSlim();
		static int started;

		[ModuleInitializer]
		internal static void UseTemporaryHome()
		{
			Directory.CreateDirectory(Path.Combine(Home, "Documents"));
			Environment.SetEnvironmentVariable("HOME", Home);
		}

		public static void Load()
		{
			if (Interlocked.Exchange(ref started, 1) == 0) {
				DataManager.DatabaseBottomLoaded += (s, e) => BottomLoadedRaised = true;
				DataManager.DatabaseLoaded += (s, e) => Loaded.Set();
				ConfigurationManager.LoadConfiguration();
				DataManager.Initialize();
			}
			Assert.True(Loaded.Wait(TimeSpan.FromSeconds(30)), "the bottom database never finished loading");
		}
	}
}
