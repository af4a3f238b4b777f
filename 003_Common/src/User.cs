/*
 * Mirrors the API's user profile JSON; with OptIn, only members marked JsonProperty are read or
 * written.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common
{
	/// <summary>
	/// A site user's profile, as the API serves it, with the user's comments embedded.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class User
	{
		[JsonProperty("id")]
		public int Id { get; set; }

		[JsonProperty("username")]
		public string Username { get; set; }

		[JsonProperty("type_display")]
		public string TypeDisplay { get; set; }

		/// <summary>
		/// A missing date leaves DateTime.MinValue, the default; LastLogin behaves the same way.
		/// </summary>
		[JsonProperty("date_joined")]
		public DateTime Joined { get; set; }

		[JsonProperty("last_login")]
		public DateTime LastLogin { get; set; }

		[JsonProperty("ut_fut15_squads_count")]
		public int UtFut15SquadsCount { get; set; }

		[JsonProperty("ut_fut14_squads_count")]
		public int UtFut14SquadsCount { get; set; }

		[JsonProperty("ut_fut13_squads_count")]
		public int UtFut13SquadsCount { get; set; }

		[JsonProperty("comments_count")]
		public int CommentsCount { get; set; }

		[JsonProperty("lifetime_karma")]
		public int LifetimeKarma { get; set; }

		[JsonProperty("current_karma")]
		public int CurrentKarma { get; set; }

		/// <summary>
		/// Starts as an empty list, so a profile without a comments key needs no null check. An
		/// explicit JSON null still sets it to null.
		/// </summary>
		[JsonProperty("comments")]
		public List<Comment> Comments { get; set; } = new List<Comment>();
	}
}
