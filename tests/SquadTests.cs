/*
 * Checks Squad on hand-built 4-3-3 squads: slot positions, chemistry, ratings and rebuilding from
 * a server record. Card makes a player with a fresh id from a static counter starting at 1000. It
 * puts clubs into leagues two at a time, so clubs 1 and 2 share league 1, and clubs 3 and 4 share
 * league 2. New433 loads the data before building the squad.
 */
using System;
using Common;
using Newtonsoft.Json;
using Xunit;
using Slot = Common.Squad.FieldSlots;

namespace Tests
{
	public class SquadTests
	{
		static int nextId = 1000;

		static Player Card(string position, int rating = 80, int nation = 1, int club = 1)
		{
			// (club + 1) / 2 uses integer division, so club 5 gives (5 + 1) / 2 = league 3.
			return new Player { Id = nextId++, Position = position, Rating = rating, NationId = nation, ClubId = club, LeagueId = (club + 1) / 2 };
		}

		static Squad New433()
		{
			AppData.Load();
			return new Squad(new Formation433());
		}

		[Fact]
		public void SetPlayerTakesTheSlotPositionOnlyWhenRelated()
		{
			var squad = New433();

			// A CF in the striker's slot takes ST, a related position. A GK in slot EIGHT keeps
			// GK, and an explicit position overrides the slot's.
			squad.SetPlayer(Slot.TWO, Card("CF"));
			squad.SetPlayer(Slot.EIGHT, Card("GK"));
			squad.SetPlayer(Slot.NINE, Card("CM"), "CDM");

			Assert.Equal("ST", squad.Field[Slot.TWO].Position);
			Assert.Equal("GK", squad.Field[Slot.EIGHT].Position);
			Assert.Equal("CDM", squad.Field[Slot.NINE].Position);
		}

		[Fact]
		public void ChemistryScoresPositionAndLinks()
		{
			var squad = New433();

			squad.SetPlayer(Slot.TWO, Card("ST"));
			// A lone striker in position scores 3, from position alone.
			Assert.Equal(3, squad.Field[Slot.TWO].Chemistry);

			squad.SetPlayer(Slot.ONE, Card("LW"));
			squad.SetPlayer(Slot.THREE, Card("RW"));
			// With two linked wingers sharing nation and club, the striker reaches 10, and the
			// three players give the squad 30.
			Assert.Equal(10, squad.Field[Slot.TWO].Chemistry);
			Assert.Equal(30, squad.Chemistry);

			// A winger in the striker's slot is unrelated: 0 for position, links capped at 5.
			squad.SetPlayerPosition(Slot.TWO, "LF");
			Assert.Equal(5, squad.Field[Slot.TWO].Chemistry);

			// Out of position with no link to anyone scores 0, not the clamped 1.
			var loner = New433();
			loner.SetPlayer(Slot.TWO, Card("GK"));
			Assert.Equal(0, loner.Field[Slot.TWO].Chemistry);

			// Unrelated and unlinked is clamped up to 1; one bond in three links is worth 3.
			loner.SetPlayerPosition(Slot.TWO, "LF");
			Assert.Equal(1, loner.Field[Slot.TWO].Chemistry);
			// The striker's card has nation 1, club 1 and league 1. Slot FIVE shares only nation
			// 1, while the cards in ONE (club 3, league 2) and THREE (club 5, league 3) share
			// nothing with it.
			loner.SetPlayer(Slot.ONE, Card("LW", nation: 2, club: 3));
			loner.SetPlayer(Slot.THREE, Card("RW", nation: 3, club: 5));
			loner.SetPlayer(Slot.FIVE, Card("CM", nation: 1, club: 5));
			Assert.Equal(3, loner.Field[Slot.TWO].Chemistry);
		}

		[Fact]
		public void RatingAveragesOverEighteenSlots()
		{
			var squad = New433();
			foreach (var slot in Squad.GetFieldSlotEnumerable())
				squad.SetPlayer(slot, Card("CM", 80));

			Assert.Equal(19, squad.Rating);
			Assert.Equal(0.5f, squad.StarRating);
			// An empty squad's average pace is 0.
			Assert.Equal(0, new Squad(new Formation433()).AveragePace);
		}

		[Fact]
		public void FieldsFromAServerRecordRebuildTheSquad()
		{
			AppData.Load();
			// The field_N_player ids are looked up in the loaded data. Id 1 exists and 999 does
			// not, so slot ELEVEN keeps only its GK position.
			var json = @"{""pk"": 42, ""fields"": {""name"": ""Borvia"", ""user"": 3, ""formation"": ""433"", ""created"": ""2026-12-01T10:00:00"",
				""vote_sum"": 7, ""comment_sum"": 2, ""up_votes"": 9, ""field_2_player"": 1, ""field_2_position"": ""ST"",
				""field_1_player"": 12, ""field_1_position"": ""LW"", ""field_11_player"": 999, ""field_11_position"": ""GK""}}";

			var squad = JsonConvert.DeserializeObject<Squad>(json);

			Assert.Equal(42, squad.Id);
			Assert.Equal("Borvia", squad.Name);
			Assert.IsType<Formation433>(squad.Formation);
			Assert.Equal(1, squad.Field[Slot.TWO].Player.Id);
			Assert.Null(squad.Field[Slot.ELEVEN].Player);
			Assert.Equal("GK", squad.Field[Slot.ELEVEN].Position);
			// created has no offset and is expected back as that same clock time.
			Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), squad.Created);
			// Striker in place, linked to one player of the same nation and league.
			Assert.Equal(10, squad.Field[Slot.TWO].Chemistry);
		}
	}
}
