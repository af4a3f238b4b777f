using System;
using System.IO;
using System.Linq;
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
			Assert.NotNull(TestServer.Site);
			TestServer.Site.Failing = false;
		}

		static async Task SignIn(string username = "kade", string password = "goal123")
		{
			Assert.Equal(UserService.LoginResponses.Success, await UserService.LogIn(username, password));
		}

		[Fact]
		public async Task LogInLoadsTheProfileAndLogOutEndsTheSession()
		{
			await SignIn();
			Assert.True(UserService.IsLoggedIn);
			Assert.Equal("kade", UserService.CurrentUser.Username);
			Assert.Equal(2, UserService.CurrentUser.UtFut15SquadsCount);

			Assert.Equal(UserService.LogOutResponses.Success, await UserService.LogOut());
			Assert.False(UserService.IsLoggedIn);
			Assert.Null(UserService.CurrentUser);
		}

		[Fact]
		public async Task LogInFailuresAreTold()
		{
			Assert.Equal(UserService.LoginResponses.IncorrectUsernameOrPassword, await UserService.LogIn("kade", "wrong"));
			TestServer.Site.Failing = true;
			Assert.Equal(UserService.LoginResponses.Error, await UserService.LogIn("kade", "goal123"));
			Assert.False(UserService.IsLoggedIn);
		}

		[Fact]
		public async Task ProfilesAndUsernamesComeFromTheServer()
		{
			var profile = await UserService.GetProfile("rask");
			Assert.Equal("Moderator", profile.TypeDisplay);
			Assert.Equal(new DateTime(2013, 2, 3, 18, 30, 0), profile.Joined);
			Assert.Equal("Best striker in the game.", profile.Comments.Single().Content);
			Assert.Equal(219, profile.LifetimeKarma);
			Assert.Null(await UserService.GetProfile("nobody"));
			Assert.Equal("lume", await UserService.GetUsername(3));
			Assert.Null(await UserService.GetUsername(99));
		}

		[Fact]
		public async Task VotesNeedASignedInUserAndChangeTheSum()
		{
			var signedOut = await VoteService.Save(11, 5, VoteService.Directions.Up);
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Info, signedOut.Type);
			Assert.Equal("Please log in if you wish to vote.", signedOut.Message);

			Assert.Equal(-1, await VoteService.GetVoteSum(11, 2));
			await SignIn();
			var vote = await VoteService.Save(11, 2, VoteService.Directions.Down);
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Success, vote.Type);
			Assert.Equal(-2, await VoteService.GetVoteSum(11, 2));
			await VoteService.Save(11, 2, VoteService.Directions.Up);
			Assert.Equal(0, await VoteService.GetVoteSum(11, 2));
			await UserService.LogOut();
		}

		[Fact]
		public async Task CommentsAreListedAndSaved()
		{
			var comments = await CommentService.GetComments(1, 11);
			Assert.Equal(new[] { 0, 1 }, comments.Take(2).Select(c => c.Indent));
			Assert.Equal(comments[0].Id, comments[1].Parent);
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Info, (await CommentService.Save("Hi", 11, 3)).Type);

			await SignIn("lume", "bench7");
			var saved = await CommentService.Save("Quick on the wing.", 11, 5);
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Success, saved.Type);
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Error, (await CommentService.Save(" ", 11, 5)).Type);
			var mine = (await CommentService.GetComments(5, 11)).Single();
			Assert.Equal(3, mine.User);
			Assert.Equal("Quick on the wing.", mine.Content);
			TestServer.Site.Failing = true;
			Assert.Empty(await CommentService.GetComments(1, 11));
			Assert.Equal(AlvenixJsonResponse.ResponseTypes.Error, (await CommentService.Save("Again", 11, 5)).Type);
			TestServer.Site.Failing = false;
			await UserService.LogOut();
		}

		[Fact]
		public async Task ReportsAnswerWhetherTheyWereTaken()
		{
			Assert.True(await ReportService.Save(1, "rude", 13, 2));
			Assert.Contains("1 13 2 rude", TestServer.Site.Reports);
			Assert.False(await ReportService.Save(7, "", 13, 2));
		}

		[Fact]
		public async Task SquadsAreListedByUserAndSaved()
		{
			var squads = await SquadService.GetSquads("kade");
			Assert.Equal(new[] { "Borvia Blitz", "Old Guard" }, squads.Select(s => s.Name));
			Assert.Equal(1, squads[0].Field[Squad.FieldSlots.TWO].Player.Id);
			Assert.Empty(await SquadService.GetSquads("nobody"));

			var squad = new Squad(new Formation442());
			squad.Name = "Test Eleven";
			squad.SetPlayer(Squad.FieldSlots.ELEVEN, DataManager.GetPlayerByID(4));
			Assert.Equal(SquadService.SaveResponse.Error, await SquadService.Save(squad));
			await SignIn("lume", "bench7");
			Assert.Equal(SquadService.SaveResponse.Success, await SquadService.Save(squad));
			var saved = (await SquadService.GetSquads("lume")).First();
			Assert.Equal("Test Eleven", saved.Name);
			Assert.IsType<Formation442>(saved.Formation);
			Assert.Equal(4, saved.Field[Squad.FieldSlots.ELEVEN].Player.Id);
			Assert.Equal("GK", saved.Field[Squad.FieldSlots.ELEVEN].Position);
			await UserService.LogOut();
		}

		[Fact]
		public async Task PricesGiveTheLowestAndTheBand()
		{
			var price = await PriceService.PriceClient.GetPlayerPrice(1);
			Assert.Equal(152000, price.Data.Live.FifaApp.PSLowestPrice);
			Assert.Equal("106,400", price.GetPlayStationBandMinDisplay());
			Assert.Equal("222,000", price.GetXboxBandMaxDisplay());
			var unknown = await PriceService.PriceClient.GetPlayerPrice(36);
			Assert.Null(unknown.Data);
			Assert.Equal("???", unknown.GetXboxBandMinDisplay());

			var squad = new Squad(new Formation433());
			squad.SetPlayer(Squad.FieldSlots.TWO, DataManager.GetPlayerByID(1));
			squad.SetPlayer(Squad.FieldSlots.ONE, DataManager.GetPlayerByID(5));
			Assert.Equal(148000 + 33000, await squad.GetSquadXboxPrice());
		}

		[Fact]
		public async Task NexusLeaderboardsPageThroughNext()
		{
			var first = await NexusService.GetLeaderboard(NexusPlatform.XBL);
			Assert.Equal(10, first.Item1.Count);
			Assert.All(first.Item1, u => Assert.Equal(NexusPlatform.XBL, u.Platform));
			var second = await NexusService.GetLeaderboard(first.Item2);
			Assert.Equal(2, second.Item1.Count);
			Assert.Null(second.Item2);
			Assert.Equal(24, (await NexusService.GetLeaderboard(NexusPlatform.All)).Item1[0].NexusRank + 23);

			NexusManager.Initialize();
			// The pages are put in place on the UI thread, once a device test has started it.
			Android.OS.Looper.MainLooper.Send(() => { });
			var updated = new ManualResetEventSlim();
			var board = NexusManager.GetLeaderboard(NexusPlatform.PC);
			Assert.Equal(4, board.Count);
			var all = NexusManager.GetLeaderboard(NexusPlatform.All);
			NexusManager.GetNextLeaderboard(NexusPlatform.All, updated.Set);
			Assert.True(updated.Wait(TimeSpan.FromSeconds(10)));
			Assert.Equal(20, all.Count);
		}

		[Fact]
		public async Task NexusSearchAndCompare()
		{
			Assert.Equal(12, (await NexusService.GetPlayer("kade")).Single().PlatformRank + 11);
			Assert.Empty(await NexusService.GetPlayer("nobody"));
			var rows = (await NexusService.GetComparison("Kade", "Lagspike")).GetComparisons();
			Assert.True(rows.First(r => r.Title == "Wins").Player1Wins);
			Assert.Equal(140f, rows.First(r => r.Title == "Wins").Score1);
			Assert.Null(await NexusService.GetComparison("Kade", "nobody"));
			TestServer.Site.Failing = true;
			Assert.Null(await NexusService.GetComparison("", "Kade"));
			Assert.Empty((await NexusService.GetLeaderboard(NexusPlatform.PSN)).Item1);
		}

		[Fact]
		public async Task PushRegistrationPostsToBothServices()
		{
			PushService.Register("device-42");
			for (int i = 0; i < 100 && TestServer.Site.PushRegistrations.Count(r => r.Contains("device-42")) < 2; i++)
				await Task.Delay(50);
			Assert.Equal(new[] { "/service/register_device/?type=android&token=device-42", "/android/register_device/?type=android&token=device-42" },
				TestServer.Site.PushRegistrations.Where(r => r.Contains("device-42")));
		}

		[Fact]
		public void ANewRevisionDownloadsItsFilesAndTheUpdateIsApplied()
		{
			Directory.CreateDirectory(Path.Combine(TestServer.Files, "database"));
			using (var file = File.Create(Path.Combine(TestServer.Files, "database", "update1.bin")))
				Serializer.Serialize(file, new ConfigurationManager.Database {
					Players = new System.Collections.Generic.List<Player> { new Player { Id = 38, PlayerId = 38, RevisionId = 1, FirstName = "New", LastName = "Signing", FullName = "New Signing", ShortName = "Signing", Rating = 76, Position = "CB", NationId = 1, ClubId = 1, LeagueId = 1 } }
				});
			var config = File.ReadAllText(Path.Combine(TestServer.Files, "configuration.json"));
			File.WriteAllText(Path.Combine(TestServer.Files, "configuration.json"), config.Replace("\"Revision\": 1", "\"Revision\": 2")
				.Replace("\"AdditionalFiles\": []", "\"AdditionalFiles\": [{\"Name\": \"update1.bin\", \"Type\": \"DatabaseUpdate\", \"Version\": \"fut15\", \"Checksum\": \"1\"}]"));
			try {
				string toast = null;
				var shown = new ManualResetEventSlim();
				ConfigurationManager.StopCheckForNewConfiguration();
				ConfigurationManager.StartCheckForNewConfiguration(message => { toast = message; shown.Set(); });
				Assert.True(shown.Wait(TimeSpan.FromSeconds(20)));
				ConfigurationManager.StopCheckForNewConfiguration();
				Assert.StartsWith("An update has been released", toast);
				Assert.Equal(2, ConfigurationManager.CurrentConfiguration.Revision);
				Assert.True(File.Exists(Path.Combine(FileManager.FileCachePath, "update1.bin")));

				var loaded = new ManualResetEventSlim();
				EventHandler<EventArgs> done = (s, e) => loaded.Set();
				DataManager.DatabaseLoaded += done;
				DataManager.Initialize();
				Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
				DataManager.DatabaseLoaded -= done;
				Assert.Equal("Signing", DataManager.GetPlayerByID(38).ShortName);
				Assert.Contains("update1.bin", DataManager.LoadedDatabaseUpdates);
			} finally {
				File.WriteAllText(Path.Combine(TestServer.Files, "configuration.json"), config);
				File.Delete(Path.Combine(FileManager.FileCachePath, "configuration.json"));
				ConfigurationManager.LoadConfiguration();
			}
		}
	}
}
