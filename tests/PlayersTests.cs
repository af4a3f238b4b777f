/*
 * Drives the player list and player page through Device on a fresh, started install: search and
 * filters, the page header, price bands and revisions, then voting, comments and reports before
 * and after signing in. Screens are read from the text each command returns, with list items
 * numbered from [0].
 */
using Xunit;

namespace Tests
{
	public class PlayersTests
	{
		[Fact]
		public void SearchAndFilterNarrowTheList()
		{
			var device = AppDevice.Started();
			// The typed search settles later, so the result is read from a wait. "mull" finds
			// Müller through the normalized last name.
			device.Run("type filter_text mull");
			var found = device.Run("wait 800");
			Assert.Contains("[0] Jose Müller | Sporting Lume | Corland | 77 | CM", found);
			Assert.DoesNotContain("[1]", found);
			device.Run("tap filter_clear_button");
			// After clearing, a pull to refresh brings the full list back, and [5] shows more than
			// the one match.
			device.Run("refresh player_list_swipe_refresh");
			Assert.Contains("[5] Luca Ferrante", device.Run("wait 800"));

			device.Run("type filter_text mar");
			device.Run("wait 800");
			device.Run("tap filter_button");
			device.Run("tap TextView@3");
			device.Run("pick NumberPicker@1 Positions");
			Assert.Contains("TextView \"ST/CF\"", device.Run("pick NumberPicker@1 Groups"));
			// Picking Positions and then Groups changes what the picker offers, and Attackers is
			// chosen from the groups.
			Assert.Contains("TextView \"Attackers\"", device.Run("pick NumberPicker@1 Attackers"));
			// Back applies the filter: the icon switches to its in-use image, and the text filter
			// "mar" still holds, leaving two rows.
			var attackers = device.Run("back");
			Assert.Contains("[image: ic_action_filter_inuse]", attackers);
			Assert.Contains("#filter_text \"mar\"", attackers);
			Assert.Contains("[1] Marco Velasquez", attackers);
			Assert.DoesNotContain("[2]", attackers);
			device.Run("tap filter_button");
			// Clearing from the filter screen returns the icon to its normal image.
			Assert.Contains("[image: ic_action_filter_navigation]", device.Run("tap filter_clear_button"));
		}

		[Fact]
		public void PlayerPageShowsHeaderPricesTabsAndRevisions()
		{
			var device = AppDevice.Started();
			// Row 2 is expected to be Velasquez. The page shows the name in capitals, the league,
			// and a min and max price band for each platform.
			var page = device.Run("item player_list 2");
			Assert.Contains("== Player Info ==", page);
			Assert.Contains("#CardName \"VELASQUEZ\"", page);
			Assert.Contains("#LeagueText \"Liga Borvia\"", page);
			Assert.Contains("#PlayStationBandMin \"106,400\"", page);
			Assert.Contains("#XboxBandMax \"222,000\"", page);
			Assert.Contains("TextView \"Finishing\"", page);
			Assert.Contains("TextView \"Work Rates\"", device.Run("tap infoTab"));

			// This tab shows another revision of the card, with its own rating and prices.
			var inForm = device.Run("tap TextView@3");
			Assert.Contains("#CardRating \"90\"", inForm);
			Assert.Contains("#XboxBandMin \"206,500\"", inForm);
		}

		[Fact]
		public void VotesCommentsAndReports()
		{
			var device = AppDevice.Started();
			device.Run("item player_list 2");
			// Signed out, a vote only brings a sign-in notice, but comments can still be read and
			// their author's profile opened.
			Assert.Contains("\"You must be signed in to vote or comment.", device.Run("menu Vote Up"));
			device.Run("dialog OK");
			Assert.Contains("#usernameText \"rask\"", device.Run("tap commentsTab"));
			Assert.Contains("== Profile ==", device.Run("tap usernameText"));
			device.Run("back");

			// SignIn goes through the drawer and leaves the player page, so the player is opened
			// again.
			AppDevice.SignIn(device);
			device.Run("item player_list 2");
			Assert.Contains("\"Your vote has been saved.\"", device.Run("menu Vote Down"));
			device.Run("dialog OK");
			device.Run("menu Add Comment");
			device.Run("type contentText Quick feet.");
			device.Run("tap submitButton");
			Assert.Contains("#contentText \"Quick feet.\"", device.Run("tap commentsTab"));

			device.Run("tap reportText");
			// A report with no type selected is refused. After spam is picked it succeeds, and OK
			// returns to the comments tab.
			Assert.Contains("\"You Must Select a Report Type\"", device.Run("tap reportSubmitButton"));
			device.Run("dialog OK");
			device.Run("tap reportSpamButton");
			Assert.Contains("\"Report Successfully Submitted\"", device.Run("tap reportSubmitButton"));
			Assert.Contains("Button #commentsTab", device.Run("dialog OK"));
		}
	}
}
