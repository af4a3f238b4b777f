using Newtonsoft.Json;
using System;
using System.Linq;

namespace Common
{
	/// <summary>
	/// A single Nexus user built from the League's REST API
	/// </summary>
    public class NexusUser
    {
		public NexusUser ()
		{
		}

		/// <summary>
		/// Name
		/// </summary>
		[JsonProperty ("player_name")]
		public string Name { get; protected set; }

		/// <summary>
		/// Rank among all players
		/// </summary>
		[JsonProperty ("overall_rank_ovr")]
		public int NexusRank { get; protected set; }

		/// <summary>
		/// Rank among all players on the current platform
		/// </summary>
		[JsonProperty ("overall_rank_plt")]
		public int PlatformRank { get; protected set; }

		/// <summary>
		/// Point total
		/// </summary>
		[JsonProperty ("overall_rating")]
		public int NexusRating { get; protected set; }

		/// <summary>
		/// Win count
		/// </summary>
		[JsonProperty ("wins")]
		public int Wins { get; protected set; }

		/// <summary>
		/// Loss count
		/// </summary>
		[JsonProperty ("losses")]
		public int Losses { get; protected set; }

		/// <summary>
		/// Draw count
		/// </summary>
		[JsonProperty ("draws")]
		public int Draws { get; protected set; }

		/// <summary>
		/// Total number of times this player has scored a goal
		/// </summary>
		[JsonProperty ("goals_scored")]
		public int GoalsScored { get; protected set; }

		/// <summary>
		/// Total number of times the player has allowed an opponent to score a goal
		/// </summary>
		[JsonProperty ("goals_against")]
		public int GoalsAllowed { get; protected set; }

		/// <summary>
		/// The percentage of a player's matches that this player has had possession.
		/// </summary>
		[JsonProperty ("average_possession")]
		public float PossessionPlayer { get; protected set; }

		/// <summary>
		/// The percentage of passes prompted by the player that have resulted in the
		/// desired result
		/// </summary>
		[JsonProperty ("pass_success")]
		public float PassingCompleted { get; protected set; }

		/// <summary>
		/// Amount of title wins
		/// </summary>
		[JsonProperty ("titles_won")]
		public int Titles { get; protected set; }

		/// <summary>
		/// Amount of seasons played
		/// </summary>
		[JsonProperty ("seasons_played")]
		public int Seasons { get; protected set; }

		/// <summary>
		/// The highest total amount of points this player has achieved in any given season
		/// </summary>
		[JsonProperty ("best_points")]
		public int BestPoints { get; protected set; }

		/// <summary>
		/// The best division this player has achieved
		/// </summary>
		[JsonProperty ("best_division")]
		public int BestDivision { get; protected set; }

		/// <summary>
		/// Time, in seconds, since this user was last active in the League
		/// </summary>
		[JsonProperty ("last_activity")]
		public float LastActivity { get; protected set; }

		/// <summary>
		/// The first time this user was tracked by the API
		/// Note that this may very well mean that the user has played at least
		/// one match before it was logged. Alvenix has no official mechanism
		/// for identifying the first time each user appeared in the League.
		/// </summary>
		[JsonProperty ("created")]
		public DateTime FirstSeen { get; protected set; }

		/// <summary>
		/// A string representing the platform this user was sourced from
		/// This is primarily used internally to set <see cref="Platform"/>, but
		/// may be of use if implementing your own platform logic.
		/// </summary>
		[JsonProperty ("player_platform")]
		public string PlatformString { get; protected set; }

		/// <summary>
		/// The platform this user was sourced from
		/// Note that some users are uploaded to the API that are not associated
		/// with a particular platform (possibly due to data collection/timing issues).
		/// In these cases, it will return All.
		/// </summary>
		public NexusPlatform Platform {
			get {
				// Only the exact uppercase codes map to a platform. Null, empty, lowercase or
				// unknown codes all fall back to All.
				if (PlatformString == null)
					return NexusPlatform.All;
				else if (PlatformString == "XB") 
					return NexusPlatform.XBL;
				else if (PlatformString == "PS") 
					return NexusPlatform.PSN;
				else if (PlatformString == "PC") 
					return NexusPlatform.PC;
				else 
					return NexusPlatform.All;
			}
		}

		/// <summary>
		/// Number of matches this player has played
		/// </summary>
		public int MatchCount {
			get {
				// This is the divisor behind every per-match figure below, so a change here
				// affects all of them.
				return this.Wins + this.Losses + this.Draws;
			}
		}

		/// <summary>
		/// The percentage of matches this player has won
		/// </summary>
		public float WinPercentage {
			get {
				// Dividing by 1 when there are no matches keeps the result at 0 instead of NaN.
				// For example, 6 wins over 10 matches gives 60.
				return (((float)this.Wins) / (this.MatchCount > 0 ? (float)this.MatchCount : 1)) * 100;
			}
		}

		/// <summary>
		/// The percentage of matches this player has lost
		/// </summary>
		public float LossPercentage {
			get {
				// Uses the same zero-match guard as WinPercentage, so a player with no matches
				// reports 0.
				return (((float)this.Losses) / (this.MatchCount > 0 ? (float)this.MatchCount : 1)) * 100;
			}
		}

		/// <summary>
		/// The percentage of matches this player has drawn
		/// </summary>
		public float DrawPercentage {
			get {
				// Uses the same zero-match guard. WinPercentage, LossPercentage and DrawPercentage
				// always add up to 100 when MatchCount is above 0.
				return (((float)this.Draws) / (this.MatchCount > 0 ? (float)this.MatchCount : 1)) * 100;
			}
		}

		/// <summary>
		/// The average amount of goals this player has scored per match
		/// </summary>
		public float AverageGoalsScored {
			get {
				// With no matches this returns GoalsScored itself, which is 0 whenever the counts
				// agree. For example, 15 goals over 10 matches gives 1.5.
				return ((float)this.GoalsScored) / (this.MatchCount > 0 ? (float)this.MatchCount : 1);
			}
		}

		/// <summary>
		/// The average amount of goals this player has allowed per match
		/// </summary>
		public float AverageGoalsAllowed {
			get {
				// Uses the same guard as AverageGoalsScored. For example, 8 goals allowed over 10
				// matches gives 0.8.
				return ((float)this.GoalsAllowed) / (this.MatchCount > 0 ? (float)this.MatchCount : 1);
			}
		}

		/// <summary>
		/// The average goal differential this player has achieved per match
		/// </summary>
		public float GoalDifferential {
			get {
				// For example, 1.5 scored minus 0.8 allowed gives 0.7. The result is negative when
				// the player concedes more than they score.
				return this.AverageGoalsScored - this.AverageGoalsAllowed;
			}
		}

		/// <summary>
		/// The average goal ratio (GoalsScored / GoalsAllowed) this player has achieved
		/// </summary>
		public float GoalRatio {
			get {
				// With no goals allowed, the divisor becomes 1 and the ratio equals GoalsScored.
				// For example, 12 scored and 0 allowed gives 12, not infinity.
				return ((float)this.GoalsScored) / (this.GoalsAllowed > 0 ? (float)this.GoalsAllowed : 1);
			}
		}

		/// <summary>
		/// The percentage of seasons this player has won
		/// </summary>
		public float TitleWinPercentage {
			get {
				// With zero seasons the divisor becomes 1. For example, 2 titles over 8 seasons
				// gives 25.
				return (((float)this.Titles) / (this.Seasons > 0 ? (float)this.Seasons : 1)) * 100;
			}
		}

		/// <summary>
		/// The percentage of passes prompted by the player that have
		/// failed to achieve the desired result
		/// </summary>
		public float PassingFailed {
			get {
				// Assumes PassingCompleted is a 0 to 100 percentage. For example, 83.5 completed
				// gives 16.5 failed.
				return 100 - this.PassingCompleted;
			}
		}

		/// <summary>
		/// The percentage of matches the player's opponent has had possession
		/// </summary>
		public float PossessionOpponent {
			get {
				// Assumes PossessionPlayer is a 0 to 100 percentage. For example, 54 gives 46 for
				// the opponent.
				return 100 - this.PossessionPlayer;
			}
		}

		/// <summary>
		/// Estimated last time this player was active in the League,
		/// based off the time <see cref="LastActivity"/> was last updated
		/// </summary>
		public DateTime LastActivityDate {
			get {
				// LastActivity is in seconds and may be fractional. For example, 3600 becomes one
				// hour.
				TimeSpan timeSince = TimeSpan.FromSeconds(this.LastActivity);
				// This is measured from the local clock at the moment the property is read, so the
				// result shifts with each read and does not mark a fixed instant. A LastActivity
				// of 3600 gives one hour before now.
				DateTime timeOfActivity = DateTime.Now - timeSince;

				return timeOfActivity;
			}
		}
	}
}
