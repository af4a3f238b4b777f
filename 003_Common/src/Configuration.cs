/*
 * Holds the app's configuration, read as JSON from configuration.json through FileManager, and
 * keeps it current from a background polling loop. One static instance carries the loaded
 * Configuration and the Version it names as default. LoadConfiguration must run before the static
 * getters return anything, and before polling starts, because each pass compares against the
 * configuration already loaded. StartCheckForNewConfiguration launches a thread that downloads the
 * remote file, saves it, reloads it and, when its Revision differs, fetches additional files not
 * listed before. The nested classes are the JSON shapes of that file, plus a protobuf-tagged
 * Database of lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using Android.Content;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xamarin;

namespace Common
{
	[Android.Runtime.PreserveAttribute (AllMembers = true)]
	public sealed class ConfigurationManager
	{
		private static readonly ConfigurationManager _Instance = new ConfigurationManager ();
		/// <summary>
		/// Start only launches a thread while this is false, and Stop clearing it ends the loop at
		/// its next check, after the current 30-second sleep.
		/// </summary>
		private bool ShouldCheckForNewConfiguration = false;

		private Configuration _CurrentConfiguration;
		public static ConfigurationManager.Configuration CurrentConfiguration { get { return _Instance._CurrentConfiguration; } }
		private Version _CurrentGameVersion;
		public static ConfigurationManager.Version CurrentGameVersion { get { return _Instance._CurrentGameVersion; } }

		public static ConfigurationManager Instance { get { return _Instance; } }

		public static void StartCheckForNewConfiguration (Action<string> toastAction)
		{
			if (!_Instance.ShouldCheckForNewConfiguration) {
				_Instance.ShouldCheckForNewConfiguration = true;
				var t = new Thread (() => _Instance.CheckForNewConfiguration (toastAction));
				t.Start ();
			}
		}

		public static void StopCheckForNewConfiguration ()
		{
			_Instance.ShouldCheckForNewConfiguration = false;
		}

		private async void CheckForNewConfiguration (Action<string> toastAction)
		{
			while (ShouldCheckForNewConfiguration) {
				Debug.WriteLine ("Checking for new configuration");
				try {
					using (var client = new HttpClient ()) {
						client.Timeout = TimeSpan.FromSeconds (Constants.PriorityHttpTimeout);
						var file = await client.GetStringAsync ("https://cdn.squadbase.example/static/mobile/configuration.json");
						// An empty body leaves the stored file and configuration untouched; the
						// pass just sleeps.
						if (!string.IsNullOrEmpty (file)) {
							// The download is saved before LoadConfiguration, because that method
							// reads configuration.json from disk rather than the string just
							// fetched. The old text is kept to go back to if a file fails.
							var oldFile = FileManager.GetFileText ("configuration.json");
							FileManager.WriteFile ("configuration.json", file);

							// oldConfig is dereferenced below, so LoadConfiguration must have run
							// before polling; otherwise the pass throws and the outer catch
							// reports it.
							var oldConfig = CurrentConfiguration;
							LoadConfiguration ();
							var newConfig = CurrentConfiguration;
							// Only the Revision number decides whether anything changed. A file
							// with the same Revision has still been saved and loaded, but triggers
							// no downloads.
							if (oldConfig.Revision != newConfig.Revision) {
								Debug.WriteLine ("New configuration found");
								var downloaded = true;

								foreach (var additionalFile in newConfig.AdditionalFiles) {
									// Contains uses AdditionalFile.Equals, so a file is fetched
									// again when its Name, Type, Version or Checksum changes, but
									// not when only its Annotation does.
									if (oldConfig.AdditionalFiles.Contains (additionalFile)) {
										continue;
									}
									try {
										Debug.WriteLine ("Downloading: " + additionalFile.Name);

										var url = additionalFile.GetDownloadUrl ();
										var path = additionalFile.GetPath ();

										using (var fileClient = new HttpClient ()) {
											fileClient.Timeout = TimeSpan.FromSeconds (Constants.PriorityHttpTimeout);
											var contents = await fileClient.GetByteArrayAsync (url);
											FileManager.WriteFile (path, contents);
										}

										Debug.WriteLine ("Downloaded:   " + additionalFile.Name);
									} catch (Exception ex) {
										Insights.Report (ex, Insights.Severity.Warning);
										downloaded = false;
									}
								}

								// A file that failed puts the old configuration back, so the next
								// pass sees the new revision again and retries. The restart prompt
								// is shown only when the current game version defines DatabaseTop.
								if (!downloaded) {
									FileManager.WriteFile ("configuration.json", oldFile);
									LoadConfiguration ();
								} else if (CurrentGameVersion.DatabaseTop != null) {
									toastAction ("An update has been released for Mobile Squadbase, please close and reopen the app.");
								}
							} else {
								Debug.WriteLine ("No new configuration found");
							}
						}
					}
				} catch (Exception ex) {
					// Any other failure, such as the configuration download timing out after
					// Constants.PriorityHttpTimeout seconds, is reported and ends the pass. The
					// finally still sleeps, so errors never make the loop spin.
					Insights.Report (ex);
				} finally {
					Debug.WriteLine ("Sleeping for 30 seconds");
					Thread.Sleep (TimeSpan.FromSeconds (30));
				}
			}
		}

		private Configuration GetConfiguration ()
		{
			var json = FileManager.GetFileText ("configuration.json");
			return JsonConvert.DeserializeObject<Configuration> (json);
		}

		/// <summary>
		/// Loads the configuration file.
		/// </summary>
		public static void LoadConfiguration ()
		{
			// The configuration is replaced before the version search, so CurrentConfiguration is
			// updated even when no version matches.
			var config = _Instance.GetConfiguration ();
			_Instance._CurrentConfiguration = config;
			// The first Version whose Id equals DefaultGameVersion wins. If none matches,
			// _CurrentGameVersion keeps its earlier value, which is null before any match.
			foreach (var version in config.Versions) {
				if (version.Id == config.DefaultGameVersion) {
					_Instance._CurrentGameVersion = version;
					break;
				}
			}
		}

		public class Configuration
		{
			public int Revision { get; set; }

			public string DefaultGameVersion { get; set; }

			public List<AdditionalFile> AdditionalFiles { get; set; }

			public int AdInstallDelay { get; set; }

			public int InterstitialInterval { get; set; }

			public int InterstitialCapSize { get; set; }

			public int InterstitialCapInterval { get; set; }

			public int PackOpenerSuperRareTop { get; set; }

			public int PackOpenerRareTop { get; set; }

			public List<Version> Versions { get; set; }
		}

		public class AdditionalFile
		{
			public string Name { get; set; }

			[JsonConverter (typeof(StringEnumConverter))]
			public AdditionalFileTypes Type { get; set; }

			public string Version { get; set; }

			public string Checksum { get; set; }

			public string Annotation { get; set; }

			/// <summary>
			/// Annotation is left out of the comparison, so two entries differing only there count
			/// as the same file.
			/// </summary>
			public override bool Equals (object obj)
			{
				var that = obj as AdditionalFile;
				return that != null
				&& this.Name == that.Name
				&& this.Type == that.Type
				&& this.Version == that.Version
				&& this.Checksum == that.Checksum;
			}

			public override int GetHashCode ()
			{
				return base.GetHashCode ();
			}

			/// <summary>
			/// Images are split by Version under an images folder: Type Image, Version "2", Name
			/// "a.png" gives FileCachePath/images/2/a.png, while a Database named "db" goes
			/// straight to FileCachePath/db.
			/// </summary>
			public string GetPath ()
			{
				if (this.Type == AdditionalFileTypes.Image) {
					return Path.Combine (FileManager.FileCachePath, "images", this.Version, Name);
				} else {
					return Path.Combine (FileManager.FileCachePath, Name);
				}
			}

			/// <summary>
			/// Both database types come from the database folder by Name alone, so Version plays no
			/// part in their URL; every other type is fetched from files/{Version}/{Name}.
			/// </summary>
			public string GetDownloadUrl ()
			{
				if (this.Type == AdditionalFileTypes.Database || this.Type == AdditionalFileTypes.DatabaseUpdate) {
					return "https://cdn.squadbase.example/static/mobile/database/" + Name;
				} else {
					return "https://cdn.squadbase.example/static/mobile/files/" + this.Version + "/" + Name;
				}
			}
		}

		public enum AdditionalFileTypes
		{
			Database,
			DatabaseUpdate,
			Image
		}

		public class Version
		{
			public string Id { get; set; }

			public string Name { get; set; }

			public string IAPProductId { get; set; }

			public string IAPTitle { get; set; }

			public string DatabaseTop { get; set; }

			public string DatabaseBottom { get; set; }

			public string PlayerPortraitBaseUrl { get; set; }

			public string ClubCrestBaseUrl { get; set; }

			public string NationFlagBaseUrl { get; set; }

			public string PlayerPricesUrl { get; set; }

			public string UserSquadUrl { get; set; }

			public int PlayerContentTypeId { get; set; }

			public int SquadContentTypeId { get; set; }

			public int CommentContentTypeId { get; set; }

			public List<PlayerImageMapping> PlayerImageMappings { get; set; }
		}

		public class PlayerImageMapping
		{
			public string RevisionType { get; set; }

			public string RevisionSource { get; set; }

			public int? RevisionId { get; set; }

			public int? RevisionIdGreaterThan { get; set; }

			public bool? Rare { get; set; }

			public int? Level { get; set; }

			public string Name { get; set; }

			public string SquareBackgroundRGB { get; set; }

			public string SquareTextRGB { get; set; }

			/// <summary>
			/// SquareBackgroundRGB must hold at least three comma-separated integers, read in order
			/// as red, green and blue; "255,128,0" yields 255, 128 and 0.
			/// </summary>
			public Android.Graphics.Color SquareBackgroundColor {
				get {
					var rgb = this.SquareBackgroundRGB.Split (',');
					return new Android.Graphics.Color (Convert.ToInt32 (rgb [0]), Convert.ToInt32 (rgb [1]), Convert.ToInt32 (rgb [2]));
				}
			}

			/// <summary>
			/// Parsed the same way as SquareBackgroundColor, from SquareTextRGB.
			/// </summary>
			public Android.Graphics.Color SquareTextColor {
				get {
					var rgb = this.SquareTextRGB.Split (',');
					return new Android.Graphics.Color (Convert.ToInt32 (rgb [0]), Convert.ToInt32 (rgb [1]), Convert.ToInt32 (rgb [2]));
				}
			}
		}

		/// <summary>
		/// The ProtoMember numbers are the field tags in serialized data, so changing one would
		/// make existing serialized databases load into the wrong list or none.
		/// </summary>
		[ProtoBuf.ProtoContract]
		[Serializable]
		public class Database
		{
			[ProtoBuf.ProtoMember (1)]
			public List<Player> Players { get; set; }

			[ProtoBuf.ProtoMember (2)]
			public List<Club> Clubs { get; set; }

			[ProtoBuf.ProtoMember (3)]
			public List<League> Leagues { get; set; }

			[ProtoBuf.ProtoMember (4)]
			public List<Nation> Nations { get; set; }
		}
	}
}
