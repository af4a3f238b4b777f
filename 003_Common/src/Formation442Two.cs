/*
 * Defines a second 4-4-2 lineup whose two central midfielders are labelled "CDM". It overrides
 * Formation's name, slug and three tables keyed by the eleven FieldSlots values. Its Links table
 * holds the same entries as Formation442's, so it differs from that class only in labels and
 * placement. Each getter creates a new dictionary on each read.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation442Two : Formation
	{
		public Formation442Two ()
		{
		}

		public override string Name {
			get {
				return "4-4-2 (2)";
			}
		}

		public override string Slug {
			get {
				return "442-2";
			}
		}

		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// These entries match Formation442.Links slot for slot and are mutual, so a change
				// meant for both classes has to be made in each file.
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
				// FOUR and FIVE carry "CDM" here, where Formation442 labels the same slots "CM".
				return new Dictionary<FieldSlots, string> {
					{FieldSlots.ONE, "ST"},
					{FieldSlots.TWO, "ST"},
					{FieldSlots.THREE, "LM"},

					{FieldSlots.FOUR, "CDM"},
					{FieldSlots.FIVE, "CDM"},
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
				// FOUR and FIVE drop back to row 0.33 while the wide slots move up to 0.22. The
				// centre backs at 0.32 and 0.68 mirror around the 0.50 column.
				return new Dictionary<FieldSlots, float[]> {
					{FieldSlots.ONE, new[] { 0.33f, 0.01f}},
					{FieldSlots.TWO, new[] { 0.66f, 0.01f}},

					{FieldSlots.THREE, new[] { 0.10f, 0.22f}},
					{FieldSlots.FOUR, new[] { 0.33f, 0.33f}},
					{FieldSlots.FIVE, new[] { 0.67f, 0.33f}},
					{FieldSlots.SIX, new[] { 0.90f, 0.22f}},

					{FieldSlots.SEVEN, new[] { 0.10f, 0.52f}},
					{FieldSlots.EIGHT, new[] { 0.32f, 0.57f}},
					{FieldSlots.NINE, new[] { 0.68f, 0.57f}},
					{FieldSlots.TEN, new[] { 0.90f, 0.52f}},
					{FieldSlots.ELEVEN, new[] { 0.50f, 0.79f}},
				};
			}
		}
	}
}
