/*
 * Player statistics that Json.NET reads from JSON and that can be compared against another
 * player's statistics. Each property is bound to a snake_case key, and its setter is protected, so
 * values come from deserialization or from subclasses. Compare pairs this instance's values with
 * another instance's values to build a fixed list of labelled rows. MatchCount supplies the games
 * figure by summing wins, losses and draws.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common
{
    public class NexusUserComparable
    {
	
        /// <summary>
        /// Json.NET writes through the non-public setter because the property carries JsonProperty;
        /// a missing key leaves the default 0.
        /// </summary>
        [JsonProperty("best_points")]
        public int BestPoints { get; protected set; }

        [JsonProperty("avg_goals_allowed")]
        public float AverageGoalsAllowed { get; protected set; }

        [JsonProperty("pass_success")]
        public int PassSuccess { get; protected set; }

        [JsonProperty("draws")]
        public int Draws { get; protected set; }

        [JsonProperty("avg_points")]
        public float AveragePoints { get; protected set; }

        [JsonProperty("wins")]
        public int Wins { get; protected set; }

        [JsonProperty("losses")]
        public int Losses { get; protected set; }

        [JsonProperty("goal_ratio")]
        public float GoalRatio { get; protected set; }

        [JsonProperty("best_division")]
        public int BestDivision { get; protected set; }

        [JsonProperty("seasons_played")]
        public int SeasonsPlayed { get; protected set; }

        [JsonProperty("win_percent_100")]
        public float WinPercentage { get; protected set; }

        [JsonProperty("title_percent_100")]
        public float TitlePercent { get; protected set; }

        [JsonProperty("avg_goals_scored")]
        public float AverageGoalsScored { get; protected set; }

        /// <summary>
        /// This is an integer percentage, unlike WinPercentage, so Compare shows it with "n0".
        /// </summary>
        [JsonProperty("avg_possession")]
        public int AveragePossession { get; protected set; }
		
        /// <summary>
        /// Compare does not use this value; its "Games Played" row takes MatchCount instead.
        /// </summary>
        [JsonProperty("games_played")]
        public int GamesPlayed { get; protected set; }
		
        [JsonProperty("titles_won")]
        public int TitlesWon { get; protected set; }
		
        [JsonProperty("avg_goal_diff")]
        public float AverageGoalDifferential { get; protected set; }
		
        [JsonProperty("overall_rank_ovr")]
        public int OverallRank { get; protected set; }
		
        [JsonProperty("overall_rank_plt")]
        public int PlatformRank { get; protected set; }
		
        [JsonProperty("overall_rating")]
        public int NexusRating { get; protected set; }

        /// <summary>
        /// This total is derived from the results rather than taken from the deserialized
        /// games_played value; for example, 10 wins, 4 losses and 2 draws give 16.
        /// </summary>
        public int MatchCount {
            get {
                return this.Wins + this.Losses + this.Draws;
            }
        }

        /// <summary>
        /// Builds twenty rows in a fixed display order, with this instance as player 1 and
        /// otherComparable as player 2. Integer stats widen to float for the NexusComparison
        /// constructor. A null otherComparable throws NullReferenceException on the first row.
        /// </summary>
        public List<NexusComparison> Compare (NexusUserComparable otherComparable)
        {
            List<NexusComparison> comparison = new List<NexusComparison> ();
            // "n0" formats with group separators and no decimals, and "n2" shows two decimals;
            // integer-valued stats use "n0".
            comparison.Add (new NexusComparison ("Nexus Rating", this.NexusRating, otherComparable.NexusRating, "n0"));
            comparison.Add (new NexusComparison ("Overall Rank", this.OverallRank, otherComparable.OverallRank, "n0"));
            comparison.Add (new NexusComparison ("Platform Rank", this.PlatformRank, otherComparable.PlatformRank, "n0"));
            comparison.Add (new NexusComparison ("Win %", this.WinPercentage, otherComparable.WinPercentage, "n2"));
            comparison.Add (new NexusComparison ("Avg Points", this.AveragePoints, otherComparable.AveragePoints, "n2"));
            // This row uses the summed results, so it can differ from the deserialized GamesPlayed
            // when the two disagree.
            comparison.Add (new NexusComparison ("Games Played", this.MatchCount, otherComparable.MatchCount, "n0"));
            comparison.Add (new NexusComparison ("Wins", this.Wins, otherComparable.Wins, "n0"));
            comparison.Add (new NexusComparison ("Losses", this.Losses, otherComparable.Losses, "n0"));
            comparison.Add (new NexusComparison ("Draws", this.Draws, otherComparable.Draws, "n0"));
            // The three goal rows use averaged values and show two decimals.
            comparison.Add (new NexusComparison ("Goals Scored", this.AverageGoalsScored, otherComparable.AverageGoalsScored, "n2"));
            comparison.Add (new NexusComparison ("Goals Allowed", this.AverageGoalsAllowed, otherComparable.AverageGoalsAllowed, "n2"));
            comparison.Add (new NexusComparison ("Goal Differential", this.AverageGoalDifferential, otherComparable.AverageGoalDifferential, "n2"));
            comparison.Add (new NexusComparison ("Goal Ratio", this.GoalRatio, otherComparable.GoalRatio, "n2"));
            comparison.Add (new NexusComparison ("Pass Success %", this.PassSuccess, otherComparable.PassSuccess, "n0"));
            comparison.Add (new NexusComparison ("Possession %", this.AveragePossession, otherComparable.AveragePossession, "n0"));
            comparison.Add (new NexusComparison ("Seasons Played", this.SeasonsPlayed, otherComparable.SeasonsPlayed, "n0"));
            comparison.Add (new NexusComparison ("Titles Won", this.TitlesWon, otherComparable.TitlesWon, "n0"));
            comparison.Add (new NexusComparison ("Title Win %", this.TitlePercent, otherComparable.TitlePercent, "n2"));
            comparison.Add (new NexusComparison ("Best Points", this.BestPoints, otherComparable.BestPoints, "n0"));
            comparison.Add (new NexusComparison ("Best Division", this.BestDivision, otherComparable.BestDivision, "n0"));
            return comparison;
        }
}
}
