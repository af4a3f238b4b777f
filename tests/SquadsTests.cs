/*
 * Drives the squad builder, saving, drafting and community squads through Device. Builder starts a
 * fresh install, opens drawer entry 4, checks that the information layout shows, and taps it away.
 * Pitch cards are addressed as pitch_card_detail_view@N, and choosing a list item from the picker
 * returns to the builder with the player placed.
 */
using System.Linq;
using Xunit;

namespace Tests
{
	public class SquadsTests
	{
		static DeviceStandIn.Device Builder()
		{
			var device = AppDevice.Started();
			device.Run("drawer");
			Assert.Contains("#InformationLayout", device.Run("item left_drawer 4"));
			device.Run("tap InformationLayout");
			return device;
		}

		[Fact]
		public void BuilderPlacesMovesAndClearsPlayers()
		{
			var device = Builder();
			// Tapping an empty card opens the player list as a picker.
			Assert.Contains("== Player List ==", device.Run("tap pitch_card_detail_view@2"));
			var placed = device.Run("item player_list 2");
			// The chosen player is rated 88 and alone brings the heading's chemistry to 3.
			Assert.Contains("== CHEM: 3 ==", placed);
			Assert.Contains("#pitch_card_rating \"88\"", placed);
			// Tapping a filled card again shows its position, here CDM.
			Assert.Contains("#pitch_card_position \"CDM\"", device.Run("tap pitch_card_detail_view@2"));

			device.Run("tap pitch_card_detail_view@1");
			device.Run("item player_list 6");
			// Dragging one card onto another swaps them, so the 84 player now sits in the ST slot.
			var swapped = device.Run("drag pitch_card_detail_view@1 pitch_card_detail_view@3");
			Assert.Contains("#pitch_card_chemistry \"ST\"", swapped);
			Assert.Contains("#pitch_card_rating \"84\"", swapped);

			// The formation list has 4-3-3 at [12]. Choosing it changes the slot labels, with LW
			// now showing.
			Assert.Contains("[12] 4-3-3", device.Run("menu Formation"));
			Assert.Contains("#pitch_card_chemistry \"LW\"", device.Run("item FormationListview 12"));
			// Dropping a card on the trash removes it, so the 88 rating no longer shows.
			Assert.DoesNotContain("#pitch_card_rating \"88\"", device.Run("drag pitch_card_detail_view@2 TrashImage"));
			Assert.Contains("\"Are you sure you want to remove every player from this squad?\"", device.Run("menu Reset"));
			// Yes empties every slot, leaving no ratings and chemistry 0.
			var reset = device.Run("dialog Yes");
			Assert.Contains("== CHEM: 0 ==", reset);
			Assert.DoesNotContain("#pitch_card_rating", reset);
		}

		[Fact]
		public void SavingNeedsASignInAndDraftingLimitsThePicker()
		{
			var device = Builder();
			device.Run("tap pitch_card_detail_view@2");
			device.Run("item player_list 2");
			var summary = device.Run("menu Save");
			Assert.Contains("TextView \"Squad Rating\"", summary);
			// The squad value is shown shortened, as 152k.
			Assert.Contains("TextView \"152k\"", summary);
			device.Run("type etSquadSaveName Weekend XI");
			// Signed out, saving fails with an error dialog.
			Assert.Contains("\"There was an error saving your squad. Please try again.\"", device.Run("tap btnSquadSave"));
			device.Run("dialog OK");
			// Once signed in, the drawer's entries shift: the builder is at 5, and entry 1 lists
			// the saved squads.
			AppDevice.SignIn(device, "lume", "bench7");
			device.Run("drawer");
			device.Run("item left_drawer 5");
			device.Run("menu Save");
			device.Run("type etSquadSaveName Weekend XI");
			// The squad placed before sign-in is still there, with chemistry 3, when it is saved.
			Assert.Contains("== CHEM: 3 ==", device.Run("tap btnSquadSave"));
			device.Run("drawer");
			Assert.Contains("#squad_list_name \"Weekend XI\"", device.Run("item left_drawer 1"));
			device.Run("drawer");
			device.Run("item left_drawer 5");

			// A draft starts with 10 packs. The first is opened by shaking and the other nine with
			// OpenButton.
			Assert.Contains("\"Start a draft?", device.Run("tap DraftImage"));
			Assert.Contains("#packs_text \"10 Packs Left\"", device.Run("dialog Yes"));
			device.Run("tap draft_button");
			Assert.Contains("[11]", device.Run("shake"));
			Assert.Contains("#packs_text \"9 Packs Left\"", device.Run("back"));
			for (int pack = 1; pack < 10; pack++) {
				device.Run("tap draft_button");
				Assert.Contains("[11]", device.Run("tap OpenButton"));
				device.Run("back");
			}
			Assert.Contains("#draft_button \"Back to Builder\"", device.Run("screen"));
			device.Run("tap draft_button");
			var picker = device.Run("tap pitch_card_detail_view@1");
			// After the tenth pack, the picker reaches [119], which is 120 players, ten packs of
			// twelve.
			Assert.Contains("[119]", picker);
			// The two outputs are joined, so the end-draft prompt may come from either going back
			// or tapping the draft image.
			Assert.Contains("\"End the draft?", device.Run("back") + device.Run("tap DraftImage"));
		}

		[Fact]
		public void CommunitySquadsAndASquadsPage()
		{
			var device = AppDevice.Started();
			device.Run("drawer");
			Assert.Contains("#firstRunSquadListOk", device.Run("item left_drawer 3"));
			// The first visit shows a one-time notice. After OK the list appears, and the all
			// button switches to a list showing the vote icon and score.
			Assert.Contains("[0] Borvia Blitz | by | kade", device.Run("tap firstRunSquadListOk"));
			var all = device.Run("tap squadAllButton");
			Assert.Contains("[0] Old Guard | by | kade | [image: icon_voted] | 31", all);
			Assert.Contains("[1] Northbridge Wall | by | rask", all);
			Assert.Contains("[0] Old Guard", device.Run("refresh swipeContainer"));
			TestServer.Site.Failing = true;
			// With the server failing, a refresh keeps the rows already shown.
			Assert.Contains("[0] Old Guard", device.Run("refresh swipeContainer"));
			TestServer.Site.Failing = false;

			var squad = device.Run("item squadListView 1");
			Assert.Contains("#squadName \"Northbridge Wall\"", squad);
			Assert.Contains("TextView \"Chemistry\"", squad);
			Assert.Contains("TextView \"Report This Squad\"", squad);
			// The menu shows the squad's vote sum, +21.
			Assert.Contains("+21 (skuadVoteAmount)", device.Run("menu"));
			Assert.Contains("#contentText \"Solid at the back.\"", device.Run("tap squadCommentsButton"));
			// Voting up asks for confirmation with OK and Cancel, and Cancel closes the dialog.
			Assert.Contains("[OK] [Cancel]", device.Run("menu Vote Up"));
			device.Run("dialog Cancel");
			device.Run("tap squadInfoButton");
			// From the info tab, a pitch card opens that player's page.
			Assert.Contains("== Player Info ==", device.Run("tap pitch_card_detail_view@2"));
		}
	}
}
