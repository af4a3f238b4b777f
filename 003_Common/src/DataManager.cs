/*
 * Loads player, club, league and nation data from protobuf assets and cached update files into
 * static collections shared across the app. LoadData reads the top database on the calling thread.
 * It then moves to a thread-pool thread to load the bottom database and apply each matching
 * update, raising an event and setting a flag as each stage ends. Players are kept by Id in a
 * concurrent dictionary. A list of them sorted by rating is rebuilt and swapped in after each
 * batch, so readers always get a whole list. GetClient builds HTTP clients that carry the user's
 * session cookie.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using ProtoBuf;
using ProtoBuf.Meta;
using Xamarin;
using System.Text.RegularExpressions;
using System.Text;
using System.Net;
using System.Net.Http;

namespace Common
{
	public sealed class DataManager
	{
		/// <summary>
		/// The field initializer runs the constructor, which gives Clubs, Leagues and Nations empty
		/// lists until LoadData replaces them.
		/// </summary>
		static readonly DataManager _Instance = new DataManager();

		/// <summary>
		/// Lookup source for GetPlayerByID. LoadData and LoadBottomDatabase use TryAdd, so the
		/// first player loaded under an Id keeps the slot. Only AppendUpdate overwrites an entry.
		/// </summary>
		static ConcurrentDictionary<Int32, Player> PlayerRepository = new ConcurrentDictionary<Int32, Player>();
		/// <summary>
		/// Replaced whole by RefreshPlayers rather than changed in place, so a caller holding an
		/// older reference keeps a complete snapshot.
		/// </summary>
		static List<Player> _Players = new List<Player>();
		public static List<Player> Players
		{ 
			get { return _Players; }
		}

		static List<Club> _Clubs;
		public static List<Club> Clubs 
		{ 
			get { return _Clubs; } 
			set { _Clubs = value; } 
		}

		static List<League> _Leagues;
		public static List<League> Leagues 
		{ 
			get { return _Leagues; }
			set { _Leagues = value; } 
		}

		static List<Nation> _Nations;
		public static List<Nation> Nations 
		{ 
			get { return _Nations; }
			set { _Nations = value; } 
		}

		/// <summary>
		/// Names of update files applied so far, in the order they were applied.
		/// </summary>
		public static List<String> LoadedDatabaseUpdates = new List<String>();

		static Boolean _IsLoaded;
		public static Boolean IsLoaded 
		{ 
			get { return _IsLoaded; }
			private set { _IsLoaded = value; }
		}

		static Boolean _IsBottomLoaded;
		public static Boolean IsBottomLoaded 
		{ 
			get { return _IsBottomLoaded; }
			private set { _IsBottomLoaded = value; }
		}
		public static event EventHandler<EventArgs> DatabaseBottomLoaded;
		public static event EventHandler<EventArgs> DatabaseLoaded;
		public static event EventHandler<EventArgs> DatabaseUpdateLoaded;

		DataManager() {
			Clubs = new List<Club>();
			Leagues = new List<League>();
			Nations = new List<Nation>();
		}

		public static void RaiseDatabaseUpdateLoaded(EventArgs e)
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot lead to calling null. The sender is null because the event is
			// static.
			var handler = DataManager.DatabaseUpdateLoaded;
			if (handler != null)
				handler(null, e);
		}

		public static void RaiseDatabaseBottomLoaded(EventArgs e)
		{
			var handler = DataManager.DatabaseBottomLoaded;
			// Cards are loaded before handlers run, on the caller's thread, which is the worker
			// thread when called from LoadData.
			Packs.LoadPlayerCards ();

			if (handler != null)
				handler(null, e);
		}

		public static void RaiseDatabaseLoaded(EventArgs e)
		{
			var handler = DataManager.DatabaseLoaded;
			if (handler != null)
				handler(null, e);
		}

		public static void Initialize()
		{
			LoadData ();
		}

		/// <summary>
		/// A client that keeps cookies in the container handed out, follows no redirects (a
		/// successful login is a 302) and carries the signed-in user's session cookie.
		/// </summary>
		public static HttpClient GetClient(out CookieContainer cookies)
		{
			// A new container is made for each call and handed out, so the caller can read cookies
			// the server sets on responses.
			cookies = new CookieContainer();
			if (UserService.SessionId != null)
				cookies.Add(new Uri(App.APP_URL), new Cookie("sessionid", UserService.SessionId));
			var handler = new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false };
			// Constants.HttpTimeout is taken as seconds.
			return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(Constants.HttpTimeout) };
		}

		public static DataManager Instance {
			get { return _Instance; }
		}

		public static Player GetPlayerByID(Int32 playerID)	
		{
			// The indexer throws KeyNotFoundException for an Id not loaded yet, e.g. a
			// bottom-database player requested before IsBottomLoaded is true.
			return PlayerRepository [playerID];
		}

		/// <summary>
		/// Clubs, leagues and nations are appended without checking for duplicates, into new lists
		/// that are swapped in. Players are replaced by Id, and cards are made only for new ones.
		/// </summary>
		public static void AppendUpdate(String updateFileName)
		{
			try 
			{
				using (var fileStream = FileManager.GetFileStream (updateFileName))
				{
					// GetFileStream gives null when opening fails and an empty stream when the
					// file is not cached. Either way the method returns without recording the name
					// or raising DatabaseUpdateLoaded.
					if (fileStream == null || fileStream.Length == 0)
						return;

					var databaseDiff = Serializer.Deserialize<ConfigurationManager.Database> (fileStream);

					if (databaseDiff.Clubs != null)
						Clubs = Clubs.Concat (databaseDiff.Clubs).ToList ();

					if (databaseDiff.Leagues != null)
						Leagues = Leagues.Concat (databaseDiff.Leagues).ToList ();

					if (databaseDiff.Nations != null)
						Nations = Nations.Concat (databaseDiff.Nations).ToList ();

					if (databaseDiff.Players != null)
					{
						List<Player> playersAdded = new List<Player>();
						foreach (Player p in databaseDiff.Players)
						{
							if (PlayerRepository.ContainsKey(p.Id))
							{
								// Replaced in one step so that the entry holds the newly
								// deserialized object and a lookup never finds the key missing.
								PlayerRepository[p.Id] = AssignNormalizedNames(p);
							}
							else
							{
								PlayerRepository.TryAdd(p.Id, AssignNormalizedNames(p));
								playersAdded.Add (p);
							}
						}

						// The sorted list is rebuilt before any card is made for a new player.
						RefreshPlayers ();

						foreach (Player p in playersAdded)
						{
							Packs.CreatePlayerCard(p);
						}
					}

					LoadedDatabaseUpdates.Add (updateFileName);
					RaiseDatabaseUpdateLoaded (EventArgs.Empty);
				}
			}
			catch (FileNotFoundException ex)
			{
				// The report is made as a warning and the exception is swallowed. Other
				// exceptions, such as a protobuf error, reach the caller.
				XamarinHelper.IgnoreExceptions(() =>
					Insights.Report(ex, new Dictionary<String, String> { {"updateFileName", updateFileName }, {"Issue", "Unable to apply update. File not found" } }, Insights.Severity.Warning)
				);
			}
		}

		static void LoadBottomDatabase() 
		{
			// The bottom database always comes from the packaged assets, never from the cache.
			using (var fileStream = Application.Context.Assets.Open (ConfigurationManager.CurrentGameVersion.DatabaseBottom))
			{
				var database = Serializer.Deserialize<ConfigurationManager.Database> (fileStream);

				foreach (Player p in database.Players)
				{
					// TryAdd leaves any player the top database already placed under the same Id.
					PlayerRepository.TryAdd(p.Id, AssignNormalizedNames(p));
				}

				RefreshPlayers ();
			}
		}

		static void LoadData()
		{
			// Raises the protobuf-net metadata lock timeout to 30 seconds.
			RuntimeTypeModel.Default.MetadataTimeoutMilliseconds = 30000;
			IsBottomLoaded = false;
			IsLoaded = false;

			using (Stream fileStream = Application.Context.Assets.Open(ConfigurationManager.CurrentGameVersion.DatabaseTop))
			{
				var database = Serializer.Deserialize<ConfigurationManager.Database>(fileStream);
				// The top database's lists replace the empty ones from the constructor outright.
				Clubs = database.Clubs;
				Leagues = database.Leagues;
				Nations = database.Nations;

				foreach (Player p in database.Players)
				{
					PlayerRepository.TryAdd(p.Id, AssignNormalizedNames(p));
				}
				RefreshPlayers();
			}

			// Everything below runs on a thread-pool thread, so all three events are raised off
			// the calling thread. Handlers that touch UI must marshal back. IsBottomLoaded is set
			// after DatabaseBottomLoaded fires, so its handlers still read false.
			ThreadPool.QueueUserWorkItem((o) =>
			{
				LoadBottomDatabase();
				RaiseDatabaseBottomLoaded(EventArgs.Empty);
				IsBottomLoaded = true;

				foreach (var file in ConfigurationManager.CurrentConfiguration.AdditionalFiles)
				{
					// Only use database updates that are for this version of the game
					if (file.Type == ConfigurationManager.AdditionalFileTypes.DatabaseUpdate && file.Version == ConfigurationManager.CurrentGameVersion.Id)
					{	
						try
						{
							// Updates apply in AdditionalFiles order, so a later file's player
							// replaces an earlier one with the same Id.
							AppendUpdate (file.Name);
						}
						catch (FileNotFoundException)
						{
							continue;
						}
					}
				}
				IsLoaded = true;
				RaiseDatabaseLoaded(EventArgs.Empty);
			});
		}

		/// <summary>
		/// OrderByDescending is stable, but ConcurrentDictionary's enumeration order is not
		/// defined, so players with equal ratings may swap places between refreshes.
		/// </summary>
		static void RefreshPlayers()
		{
			// Sort the players by rating, highest first
			var sortedPlayers = PlayerRepository.Values.OrderByDescending (p => p.Rating).ToList ();
			// Replace the Players list with the new sorted list
			Interlocked.Exchange (ref _Players, sortedPlayers);
		}

		static Player AssignNormalizedNames(Player p)
		{
			// FormD splits an accented letter into its base letter plus a combining mark, and the
			// regex drops everything above U+007F. So "José" becomes "Jose", but "Søren" becomes
			// "Sren" because ø has no decomposition. A null name throws.
			p.NormalizedFirstName = Regex.Replace (p.FirstName.Normalize (NormalizationForm.FormD), @"[^\u0000-\u007F]", String.Empty);
			p.NormalizedLastName = Regex.Replace (p.LastName.Normalize (NormalizationForm.FormD), @"[^\u0000-\u007F]", String.Empty);
			p.NormalizedFullName = Regex.Replace (p.FullName.Normalize (NormalizationForm.FormD), @"[^\u0000-\u007F]", String.Empty);
			p.NormalizedShortName = Regex.Replace (p.ShortName.Normalize (NormalizationForm.FormD), @"[^\u0000-\u007F]", String.Empty);
			// The same instance is changed in place and returned.
			return p;
		}
	}
}
