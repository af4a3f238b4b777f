/*
 * Defines a 4-4-2 lineup with a flat midfield by overriding Formation's name, slug and three
 * per-slot tables. Links, Positions and Offsets are keyed by the same eleven FieldSlots values,
 * and reading one slot from all three gives its neighbours, role and location. No state is kept,
 * and every getter returns a new dictionary.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation442 : Formation
	{
		public Formation442 ()
		{
		}

		public override string Name {
			get {
				return "4-4-2";
			}
		}

		public override string Slug {
			get {
				return "442";
			}
		}

		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Each connection is listed in both slots' arrays. The two strikers ONE and TWO
				// link to each other and to the midfield, but not to the back line.
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{FieldSlots.ONE, new[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR}},
					{FieldSlots.TWO, new[] { FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.SIX}},
					{FieldSlots.THREE, new[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.SEVEN}},
					{FieldSlots.FOUR, new[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.EIGHT}},
					{FieldSlots.FIVE, new[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.NINE}},
					{FieldSlots.SIX, new[] { FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.TEN}},
					{FieldSlots.SEVEN, new[] { FieldSlots.THREE, FieldSlots.EIGHT}},
					{FieldSlots.EIGHT, new[] { FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN}},
					{FieldSlots.NINE, new[] { FieldSlots.FIVE, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN}},
					{FieldSlots.TEN, new[] { FieldSlots.SIX, FieldSlots.NINE}},
					{FieldSlots.ELEVEN, new[] { FieldSlots.EIGHT, FieldSlots.NINE}},
				};	
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			get {
				// "ST" appears twice, so any lookup from label to slot would find two matches.
				return new Dictionary<FieldSlots, string> {
					{FieldSlots.ONE, "ST"},
					{FieldSlots.TWO, "ST"},
					{FieldSlots.THREE, "LM"},

					{FieldSlots.FOUR, "CM"},
					{FieldSlots.FIVE, "CM"},
					{FieldSlots.SIX, "RM"},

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
				// Across values rise from left to right, as in the back four at 0.10, 0.35, 0.65
				// and 0.90. Both strikers share row 0.01, and the keeper is alone at 0.79.
				return new Dictionary<FieldSlots, float[]> {
					{FieldSlots.ONE, new[] { 0.33f, 0.01f}},
					{FieldSlots.TWO, new[] { 0.66f, 0.01f}},

					{FieldSlots.THREE, new[] { 0.10f, 0.25f}},
					{FieldSlots.FOUR, new[] { 0.33f, 0.28f}},
					{FieldSlots.FIVE, new[] { 0.67f, 0.28f}},
					{FieldSlots.SIX, new[] { 0.90f, 0.25f}},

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
