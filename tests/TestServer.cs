using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using Common;
using ServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The server stand-in, started once in this process on a free port and set as the proxy of
	/// every HttpClient, its authority trusted through SSL_CERT_FILE.
	/// </summary>
	public static class TestServer
	{
		public static readonly string Files = Path.Combine(AppData.Home, "server-files");
		static readonly Lazy<Site> site = new Lazy<Site>(Start);

		public static Site Site { get { return site.Value; } }
		public static int Port { get; private set; }
		public static string Authority { get { return Path.Combine(AppData.Home, "authority.pem"); } }

		[DllImport("libc", EntryPoint = "setenv")]
		static extern int SetNativeEnvironment(string name, string value, int overwrite);

		/// <summary>Where every test that uses the server starts: the server up, the device online, nobody signed in.</summary>
		public static void Ready()
		{
			Assert.NotNull(Site);
			Site.Failing = false;
			Android.Net.ConnectivityManager.Connected = true;
			if (UserService.IsLoggedIn)
				UserService.LogOut().Wait();
			Assert.False(UserService.IsLoggedIn);
		}

		static Site Start()
		{
			Directory.CreateDirectory(Files);
			File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "configuration.json"), Path.Combine(Files, "configuration.json"), true);
			var started = new Site(Path.Combine(AppContext.BaseDirectory, "seed.json"), Files);
			var proxy = new Proxy(started, 0, Authority);
			proxy.Start();
			Port = proxy.Port;
			SetNativeEnvironment("SSL_CERT_FILE", Authority, 1);
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port);
			return started;
		}
	}
}
