/*
 * One labelled stat row for two players, with a winner flag and a display format string.
 */
using System;

namespace Common
{
	public struct NexusComparison
	{
		public String Title;
		public bool Player1Wins;
		public float Score1;
		public float Score2;
		public String Format;

		public NexusComparison (String title, float score1, float score2, String format)
		{
			this.Title = title;
			// Decided on the signed inputs before Abs is applied, and ties favour player 1; for
			// example, -3 against 2 gives false.
			this.Player1Wins = (score1 >= score2);
			this.Score1 = Math.Abs (score1);
			this.Score2 = Math.Abs (score2);
			this.Format = format;
		}
	}

}
