/*
 * Turns numbers, ratings and timestamps into display text and colours; each method is a static,
 * stateless helper, and GetPlusMinusDisplay reuses GetIntCommaDisplay.
 */
using System;

using Android.Graphics;

namespace Common
{
	public static class Humanize	
	{
		public static string GetIntCommaDisplay(int numeric)
		{
			// The n0 format groups thousands with the current culture's separator and drops
			// decimals, so 1234567 shows as 1,234,567 under an English culture.
			return string.Format("{0:n0}", numeric);
		}

		public static string GetShortenedNumericDisplay(int numeric)
		{
			// Larger values are scaled and shown with at most one decimal and no trailing zero:
			// 1500 gives 1.5k and 2000000 gives 2m. Negative values stay in this first branch.
			if (numeric < 1000)
			{
				return numeric.ToString();
			}
			else if (numeric < 1000000)
			{
				return (numeric / 1000.0f).ToString("##.#") + "k";
			}
			else
			{
				return (numeric / 1000000.0f).ToString("##.#") + "m";
			}
		}

		public static Color GetStatColor(int stat)
		{
			// Bands use strict comparisons from the top, so 90 lands in the second band and 70 in
			// the last.
			if (stat > 90)
			{
				return new Color(100, 170, 33);
			}
			else if (stat > 80)
			{
				return new Color(69, 127, 9);
			}
			else if (stat > 70)
			{
				return new Color(211, 122, 0);
			}
			else
			{
				return new Color(211, 59, 8);
			}
		}

		public static string GetPlusMinusDisplay(int numeric)
		{
			if (numeric > 0)
			{
				return "+" + GetIntCommaDisplay(numeric);
			}
			else if (numeric < 0)
			{
				return "-" + GetIntCommaDisplay(-numeric);
			}
			else
			{
				return "0";
			}
		}

		public static Color GetPlusMinusColor(int numeric)
		{
			return new Color(0, 0, 0);
		}

		public static string GetRelativeTime(this DateTime datetime)
		{
			TimeSpan span = DateTime.Now - datetime.ToLocalTime();

			// Only whole units count: 3 hours 50 minutes gives "3 hours ago", and any span from 24
			// to 47 hours gives Yesterday.
			if (span.Days == 0)
			{
				if (span.Hours == 0)
				{
					if (span.Minutes <= 5)
					{
						return "Just Now";
					}
					else
					{
						return span.Minutes + " minutes ago";
					}
				}
				else if (span.Hours == 1)
				{
					return "1 hour ago";
				}
				else
				{
					return span.Hours + " hours ago";
				}
			}
			else if (span.Days == 1)
			{
				return "Yesterday";
			}
			else
			{
				return datetime.ToShortDateString();
			}
		}
	}
}
