/*
 * Checks NexusUser's derived figures and NexusComparable's rows on JSON parsed with
 * Newtonsoft.Json, with no server involved.
 */
using System;
using Common;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
	public class NexusTests
	{
		[Fact]
		public void NexusUserFiguresFollowItsCounts()
		{
			var user = JsonConvert.DeserializeObject<NexusUser>(@"{""player_name"": ""kade"", ""player_platform"": ""PS"", ""wins"": 6, ""losses"": 3,
				""draws"": 1, ""goals_scored"": 15, ""goals_against"": 0, ""titles_won"": 2, ""seasons_played"": 8, ""average_possession"": 54, ""last_activity"": 3600}");

			Assert.Equal(NexusPlatform.PSN, user.Platform);
			// 6 wins in 10 games (6+3+1) gives 60%, and 15 goals over 10 games gives 1.5. With 0
			// goals against, GoalRatio is the 15 goals scored. 2 titles in 8 seasons gives 25%,
			// and possession 54 leaves 46 to the opponent.
			Assert.Equal(60f, user.WinPercentage, 3);
			Assert.Equal(1.5f, user.AverageGoalsScored);
			Assert.Equal(15f, user.GoalRatio);
			Assert.Equal(25f, user.TitleWinPercentage);
			Assert.Equal(46f, user.PossessionOpponent);
			// A last_activity of 3600 is read as seconds ago, so the date is about an hour back.
			Assert.InRange((DateTime.Now - user.LastActivityDate).TotalMinutes, 59, 61);
			// An empty user with no games must give 0.
			Assert.Equal(0f, new NexusUser().WinPercentage);
			// An unrecognised platform string falls back to All.
			Assert.Equal(NexusPlatform.All, JsonConvert.DeserializeObject<NexusUser>(@"{""player_platform"": ""xb""}").Platform);
		}

		[Fact]
		public void CompareGivesARowPerStatisticWithTheWinner()
		{
			var comparable = JsonConvert.DeserializeObject<NexusComparable>(@"{
				""p1"": {""overall_rating"": 900, ""wins"": 10, ""losses"": 4, ""draws"": 3, ""avg_goal_diff"": -1.5},
				""p2"": {""overall_rating"": 950, ""wins"": 10, ""losses"": 1, ""draws"": 0, ""avg_goal_diff"": 0.5}}");

			var rows = comparable.GetComparisons();

			// Twenty rows come in a fixed order. Row 0 is the rating, where player 2's 950 beats
			// 900.
			Assert.Equal(20, rows.Count);
			Assert.Equal("Nexus Rating", rows[0].Title);
			Assert.False(rows[0].Player1Wins);
			Assert.True(rows[5].Player1Wins);
			// Row 5 holds 17 for player 1, equal to 10+4+3. Row 11 shows 1.5 for an avg_goal_diff
			// of -1.5, and player 2's 0.5 wins it.
			Assert.Equal(17f, rows[5].Score1);
			Assert.True(rows[6].Player1Wins);
			Assert.False(rows[11].Player1Wins);
			Assert.Equal(1.5f, rows[11].Score1);
		}
	}
}
