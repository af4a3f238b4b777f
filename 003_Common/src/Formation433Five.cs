/*
 * Describes a 4-3-3 lineup by overriding the Formation members with fixed data: a display name, a
 * short slug, and three dictionaries keyed by the eleven FieldSlots values. Links lists each
 * slot's neighbours, Positions gives each slot a role label, and Offsets gives its place on the
 * pitch, so all three must name the same eleven slots. Every getter builds a new dictionary on
 * each call and the class keeps no state, so reads can come in any order and callers may change
 * what they get back.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation433Five : Formation
	{
		public Formation433Five ()
		{
		}

		public override string Name {
			get {
				// Display text; Slug below is the compact form, without spaces or parentheses.
				return "4-3-3 (5 - False 9)";
			}
		}

		public override string Slug {
			get {
				return "433-5";
			}
		}

		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Links are mutual: a slot that lists another is listed back by it, for example
				// ONE names SEVEN and SEVEN names ONE. The collection initializer calls Add, so a
				// repeated key throws when this getter runs.
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{FieldSlots.ONE, new[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SEVEN}},
					{FieldSlots.TWO, new[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.SIX}},
					{FieldSlots.THREE, new[] { FieldSlots.TWO, FieldSlots.SIX, FieldSlots.TEN}},
					{FieldSlots.FOUR, new[] { FieldSlots.ONE, FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.SEVEN}},
					{FieldSlots.FIVE, new[] { FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.EIGHT, FieldSlots.NINE}},
					{FieldSlots.SIX, new[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.TEN}},
					{FieldSlots.SEVEN, new[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.EIGHT}},
					{FieldSlots.EIGHT, new[] { FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN}},
					{FieldSlots.NINE, new[] { FieldSlots.FIVE, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN}},
					{FieldSlots.TEN, new[] { FieldSlots.THREE, FieldSlots.SIX, FieldSlots.NINE}},
					{FieldSlots.ELEVEN, new[] { FieldSlots.EIGHT, FieldSlots.NINE}},
				};	
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			get {
				// Labels repeat, as with the two "CM" and the two "CB" entries, so a label alone
				// does not point back to one slot.
				return new Dictionary<FieldSlots, string> {
					{FieldSlots.ONE, "LW"},
					{FieldSlots.TWO, "CF"},
					{FieldSlots.THREE, "RW"},

					{FieldSlots.FOUR, "CM"},
					{FieldSlots.FIVE, "CDM"},
					{FieldSlots.SIX, "CM"},

					{FieldSlots.SEVEN, "LB"},
					{FieldSlots.EIGHT, "CB"},
					{FieldSlots.NINE, "CB"},
					{FieldSlots.TEN, "RB"},

					{FieldSlots.ELEVEN, "GK"}
				};
			}
		}

		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				// The first value runs across the pitch and the second down it: LW and RW sit at
				// 0.15 and 0.85 on row 0.05, and the keeper is furthest back at 0.79.
				return new Dictionary<FieldSlots, float[]> {
					{FieldSlots.ONE, new[] { 0.15f, 0.05f}},
					{FieldSlots.TWO, new[] { 0.50f, 0.15f}},
					{FieldSlots.THREE, new[] { 0.85f, 0.05f}},
					{FieldSlots.FOUR, new[] { 0.25f, 0.33f}},
					{FieldSlots.FIVE, new[] { 0.50f, 0.40f}},
					{FieldSlots.SIX, new[] { 0.75f, 0.33f}},
					{FieldSlots.SEVEN, new[] { 0.10f, 0.52f}},
					{FieldSlots.EIGHT, new[] { 0.35f, 0.57f}},
					{FieldSlots.NINE, new[] { 0.65f, 0.57f}},
					{FieldSlots.TEN, new[] { 0.90f, 0.52f}},
					{FieldSlots.ELEVEN, new[] { 0.50f, 0.79f}},
				};
			}
		}
	}
}
