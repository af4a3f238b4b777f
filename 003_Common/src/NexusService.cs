using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin;

namespace Common
{
	/// <summary>
	/// The API provider for Nexus information
	/// </summary>
	public static class NexusService
	{
		/// <summary>
		/// Every API path below is appended to this, so it must keep its trailing slash.
		/// </summary>
		private static string BaseAPIUrl = "http://www.alvenix.com/nexus/api/";
		private static string PlayersPath = "players";
		/// <summary>
		/// The two names fill the slots in order, each percent-escaped.
		/// </summary>
		private static string ComparePath = "compare/{0}/{1}/";

		/// <summary>
		/// Base type of all API results
		/// </summary>
		private class ApiResult
		{
			/// <summary>
			/// Number of results found by the API
			/// </summary>
			[JsonProperty ("count")]
			public int Count { get; private set; }

			/// <summary>
			/// URL of next result set
			/// </summary>
			[JsonProperty ("next")]
			public string Next { get; private set; }

			/// <summary>
			/// URL of previous result set
			/// </summary>
			[JsonProperty ("previous")]
			public string Previous { get; private set; }
		}

		/// <summary>
		/// This is the paged player list. Next and Previous hold full URLs that can be passed to
		/// GetLeaderboard(string).
		/// </summary>
		private class PlayerApiResult : ApiResult
		{
			[JsonProperty ("results")]
			public List<NexusUser> Results { get; private set; }
		}

		/// <summary>
		/// Downloads the response body for the given URL
		/// </summary>
		/// <returns>The response body, or null on failure.</returns>
		/// <param name="urlPath">URL.</param>
		private static async Task<string> Get (string urlPath, Dictionary<string, string> parameters = null)
		{
			try {
				string result;

				// A new HttpClient is created for each call and disposed after it.
				using var client = new HttpClient ();
				if (parameters == null)
					result = await client.GetStringAsync (urlPath);
				else
					result = await client.GetStringAsync (urlPath + GetQueryString (parameters));

				return result;
			}
			catch (Exception ex) {
				// Any network or HTTP error is reported and turned into null, so callers must
				// check for null rather than catch.
				XamarinHelper.IgnoreExceptions (() => Insights.Report (ex));
				return null;
			}
		}

		/// <summary>
		/// Resolves our full API path from the provided path addition
		/// </summary>
		/// <returns>The path.</returns>
		/// <param name="pathAddition">Path addition.</param>
		private static string ApiPath (string pathAddition)
		{
			return BaseAPIUrl + pathAddition;
		}

		/// <summary>
		/// Creates a GET query string from the provided parameters
		/// </summary>
		private static string GetQueryString (Dictionary<string, string> parameters)
		{
			string queryString = "";

			// Each pair ends with "&". Keys and values are both percent-escaped so names
			// containing spaces or symbols stay one parameter.
			foreach (var param in parameters.Keys.ToArray()) 
				queryString += Uri.EscapeDataString (param) + "=" + Uri.EscapeDataString (parameters[param]) + "&";

			// An empty dictionary still yields "?", which is why GetLeaderboard(NexusPlatform) can
			// always pass its dictionary.
			return "?" + queryString;
		}

		/// <summary>
		/// Gets the player by their Nexus name
		/// </summary>
		/// <returns>The player.</returns>
		/// <param name="name">Name.</param>
		public static async Task<List<NexusUser>> GetPlayer (string name)
		{
			try {
				var parameters = new Dictionary<string, string> ();
				parameters.Add ("player_name", name);
				var results = await Get (ApiPath (PlayersPath), parameters);

				// A null body from Get makes DeserializeObject throw. The catch then returns null,
				// so failures and parse errors look alike.
				PlayerApiResult paginatedUser = JsonConvert.DeserializeObject (results, typeof (PlayerApiResult)) as PlayerApiResult;
				// Returns null when the body was the JSON literal null. Otherwise it returns the
				// list, which may be empty when no name matched.
				return paginatedUser?.Results;
			}
			catch (Exception ex) {
				XamarinHelper.IgnoreExceptions (() => Insights.Report (ex));
				return null;
			}
		}

		/// <summary>
		/// Gets the leaderboard for the specified platform
		/// </summary>
		/// <returns>The leaderboard.</returns>
		/// <param name="platform">Platform.</param>
		public static async Task<Tuple<List<NexusUser>, string, string>> GetLeaderboard (NexusPlatform platform)
		{
			try {
				var parameters = new Dictionary<string, string> ();

				// All sends no platform filter at all, so the service returns every platform.
				if (platform != NexusPlatform.All)
					parameters.Add ("player_platform", NexusManager.GetPlatformString(platform));
				
				var results = await Get (ApiPath (PlayersPath), parameters);

				PlayerApiResult paginatedUser = null;

				// A failed download yields an empty list and empty paging strings instead of null.
				// Only an exception inside this method returns null.
				if (results != null)
					paginatedUser = JsonConvert.DeserializeObject (results, typeof (PlayerApiResult)) as PlayerApiResult;

				List<NexusUser> resultResults = paginatedUser != null ? paginatedUser.Results : new List<NexusUser> ();
				string resultNext = paginatedUser != null ? paginatedUser.Next : "";
				string resultPrevious = paginatedUser != null ? paginatedUser.Previous : "";

				return new Tuple<List<NexusUser>, string, string> (resultResults, resultNext, resultPrevious);
			}
			catch (Exception ex) {
				XamarinHelper.IgnoreExceptions (() => Insights.Report (ex));
				return null;
			}
		}

		/// <summary>
		/// Gets the leaderboard page at the specified URL
		/// </summary>
		/// <returns>The leaderboard.</returns>
		/// <param name="leaderboardUrl">Leaderboard URL.</param>
		public static async Task<Tuple<List<NexusUser>, string, string>> GetLeaderboard (string leaderboardUrl)
		{
			try {	
				// The URL is used as given, normally the Next or Previous value from an earlier
				// page, with no base path added.
				var results = await Get (leaderboardUrl);

				PlayerApiResult paginatedUser = null;

				if (results != null)
					paginatedUser = JsonConvert.DeserializeObject (results, typeof (PlayerApiResult)) as PlayerApiResult;

				List<NexusUser> resultResults = paginatedUser != null ? paginatedUser.Results : new List<NexusUser> ();
				string resultNext = paginatedUser != null ? paginatedUser.Next : "";
				string resultPrevious = paginatedUser != null ? paginatedUser.Previous : "";

				return new Tuple<List<NexusUser>, string, string> (resultResults, resultNext, resultPrevious);
			}
			catch (Exception ex) {
				XamarinHelper.IgnoreExceptions (() => Insights.Report (ex));
				return null;
			}
		}

		/// <summary>
		/// Gets a comparison for the two specified usernames
		/// </summary>
		/// <returns>The comparison.</returns>
		/// <param name="username1">Username1.</param>
		/// <param name="username2">Username2.</param>
		public static async Task<NexusComparable> GetComparison (string username1, string username2)
		{
			try {
				// Empty names return null before any request is made.
				if (string.IsNullOrEmpty (username1) || string.IsNullOrEmpty (username2))
					return null;
				
				var results = await Get (ApiPath (String.Format (ComparePath, Uri.EscapeDataString (username1), Uri.EscapeDataString (username2))));

				return JsonConvert.DeserializeObject (results, typeof (NexusComparable)) as NexusComparable;
			}
			catch (Exception ex) {
				XamarinHelper.IgnoreExceptions (() => Insights.Report (ex));
				return null;
			}
		}
	}
}
