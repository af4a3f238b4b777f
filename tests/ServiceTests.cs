/*
 * Calls the Common services directly against TestServer: login, voting, the Nexus lookups, and the
 * configuration checker with a database update. The constructor runs before each test, loading the
 * data once per process and calling TestServer.Ready. Two tests swap Console.Out to read the
 * server's request log and restore it in finally. The update test also edits the served
 * configuration.json and restores it afterwards.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common;
using ProtoBuf;
using Xunit;

namespace Tests
{
	public class ServiceTests
	{
		public ServiceTests()
		{
			AppData.Load();
			TestServer.Ready();
		}

		[Fact]
		public async Task LogInFailuresAreTold()
		{
			Assert.Equal(UserService.LoginResponses.IncorrectUsernameOrPassword, await UserService.LogIn("kade", "wrong"));
			// With the server failing, even the right password gives Error and leaves the user
			// signed out.
			TestServer.Site.Failing = true;
			Assert.Equal(UserService.LoginResponses.Error, await UserService.LogIn("kade", "goal123"));
			Assert.False(UserService.IsLoggedIn);
		}

		[Fact]
		public async Task ASignedOutVoteIsAskedToLogIn()
		{
			// With no sign-in, the answer is an Info message asking to log in, not an error.
			var signedOut = await VoteService.Save(11, 5, VoteService.Directions.Up);
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Info, signedOut.Type);
			Assert.Equal("Please log in if you wish to vote.", signedOut.Message);
		}

		[Fact]
		public async Task NexusFindsNothingForUnknownOrEmptyNames()
		{
			Assert.Empty(await NexusService.GetPlayer("nobody"));
			// The server stand-in writes a line a request to standard output.
			var console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try {
				// An empty first name must give null without any request, which the captured log
				// checks by the absence of a /compare/ path.
				Assert.Null(await NexusService.GetComparison("", "Kade"));
			} finally {
				Console.SetOut(console);
			}
			Assert.DoesNotContain("/compare/", log.ToString());
		}

		[Fact]
		public void ANewRevisionDownloadsItsFilesAndTheUpdateIsApplied()
		{
			// Removes both the served and the cached update file, so the checker first finds
			// nothing and the final size check measures a fresh download.
			var served = Path.Combine(TestServer.Files, "database", "update1.bin");
			Directory.CreateDirectory(Path.GetDirectoryName(served));
			File.Delete(served);
			Directory.CreateDirectory(FileManager.FileCachePath);
			File.Delete(Path.Combine(FileManager.FileCachePath, "update1.bin"));
			var config = File.ReadAllText(Path.Combine(TestServer.Files, "configuration.json"));
			// Revision 2 with one DatabaseUpdate file named update1.bin makes the served
			// configuration newer than the loaded one.
			File.WriteAllText(Path.Combine(TestServer.Files, "configuration.json"), config.Replace("\"Revision\": 1", "\"Revision\": 2")
				.Replace("\"AdditionalFiles\": []", "\"AdditionalFiles\": [{\"Name\": \"update1.bin\", \"Type\": \"DatabaseUpdate\", \"Version\": \"fut15\", \"Checksum\": \"1\"}]"));
			var console = Console.Out;
			// The writer is synchronized because the checker writes from its own thread while this
			// thread reads the log.
			var log = TextWriter.Synchronized(new StringWriter());
			try {
				// The first pass asks for the file before it is there; a later pass, 30 s on, retries.
				Console.SetOut(log);
				// Stopping and then starting restarts the checker, so its first pass runs now. Its
				// message callback is ignored.
				ConfigurationManager.StopCheckForNewConfiguration();
				ConfigurationManager.StartCheckForNewConfiguration(message => { });
				// Polls for up to 30 s (300 × 100 ms) until the log shows a request for
				// update1.bin.
				for (int i = 0; i < 300 && !log.ToString().Contains("update1.bin"); i++)
					Thread.Sleep(100);
				Console.SetOut(console);
				// The file is written only now, as a protobuf Database holding player 38, so the
				// earlier request found nothing and only a retry can fetch it.
				using (var file = File.Create(served))
					Serializer.Serialize(file, new ConfigurationManager.Database {
						Players = new System.Collections.Generic.List<Player> { new Player { Id = 38, PlayerId = 38, RevisionId = 1, FirstName = "New", LastName = "Signing", FullName = "New Signing", ShortName = "Signing", Rating = 76, Position = "CB", NationId = 1, ClubId = 1, LeagueId = 1 } }
					});
				// The checkers of earlier starts in this process may take the revision first, so
				// the test waits for the revision and the file, not for its own toast.
				var update = new FileInfo(Path.Combine(FileManager.FileCachePath, "update1.bin"));
				// size is read after the using block has closed the file, so it is the final
				// length.
				long size = new FileInfo(served).Length;
				// Waits up to 90 s (900 × 100 ms) for revision 2 and a cached copy of the same
				// length. Refresh is needed because FileInfo keeps the values it read first.
				for (int i = 0; i < 900 && !(ConfigurationManager.CurrentConfiguration.Revision == 2 && update.Exists && update.Length == size); i++) {
					Thread.Sleep(100);
					update.Refresh();
				}
				ConfigurationManager.StopCheckForNewConfiguration();
				Assert.Equal(2, ConfigurationManager.CurrentConfiguration.Revision);
				Assert.Equal(size, update.Length);

				var loaded = new ManualResetEventSlim();
				EventHandler<EventArgs> done = (s, e) => loaded.Set();
				DataManager.DatabaseLoaded += done;
				// Initialize reloads the databases. The handler is added before the call so the
				// event cannot be missed, and it is removed afterwards so later loads do not reach
				// it.
				DataManager.Initialize();
				Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
				DataManager.DatabaseLoaded -= done;
				// Player 38 exists only in the update, so finding it shows the update was applied.
				Assert.Equal("Signing", DataManager.GetPlayerByID(38).ShortName);
				Assert.Contains("update1.bin", DataManager.LoadedDatabaseUpdates);
			} finally {
				Console.SetOut(console);
				File.WriteAllText(Path.Combine(TestServer.Files, "configuration.json"), config);
				// The cached configuration.json is deleted before LoadConfiguration runs, so the
				// edited revision is not what it reads.
				File.Delete(Path.Combine(FileManager.FileCachePath, "configuration.json"));
				ConfigurationManager.LoadConfiguration();
			}
		}
	}
}
