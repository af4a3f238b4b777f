/*
 * Checks the Humanize helpers on fixed inputs: shortening and signing numbers, the stat colour
 * bands and the relative time text.
 */
using System;
using Common;
using Xunit;

namespace Tests
{
	public class HumanizeTests
	{
		[Fact]
		public void ShortensAndSignsNumbers()
		{
			Assert.Equal("999", Humanize.GetShortenedNumericDisplay(999));
			Assert.Equal("1.5k", Humanize.GetShortenedNumericDisplay(1500));
			Assert.Equal("2.5m", Humanize.GetShortenedNumericDisplay(2500000));
			Assert.Equal("+1,234", Humanize.GetPlusMinusDisplay(1234));
			Assert.Equal("-5", Humanize.GetPlusMinusDisplay(-5));
			Assert.Equal("0", Humanize.GetPlusMinusDisplay(0));
		}

		[Fact]
		public void StatColorBandsAreExclusive()
		{
			// Each pair straddles a band edge, so 90 and 70 must already take the lower band's
			// colour.
			Assert.Equal(100, Humanize.GetStatColor(91).R);
			Assert.Equal(69, Humanize.GetStatColor(90).R);
			Assert.Equal(211, Humanize.GetStatColor(71).R);
			Assert.Equal(59, Humanize.GetStatColor(70).G);
		}

		[Fact]
		public void RelativeTimeNamesRecentTimes()
		{
			// Five minutes still reads Just Now, and 6.5 minutes gives 6, so partial minutes are
			// not rounded up.
			Assert.Equal("Just Now", DateTime.Now.AddMinutes(-5).GetRelativeTime());
			Assert.Equal("6 minutes ago", DateTime.Now.AddMinutes(-6.5).GetRelativeTime());
			Assert.Equal("1 hour ago", DateTime.Now.AddMinutes(-70).GetRelativeTime());
			Assert.Equal("3 hours ago", DateTime.Now.AddHours(-3.2).GetRelativeTime());
			Assert.Equal("Yesterday", DateTime.Now.AddHours(-30).GetRelativeTime());
			// Nine days back falls past the named cases to the culture's short date, so the
			// expected text is built the same way.
			var old = DateTime.Now.AddDays(-9);
			Assert.Equal(old.ToShortDateString(), old.GetRelativeTime());
		}
	}
}
