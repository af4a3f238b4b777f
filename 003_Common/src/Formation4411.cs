/*
 * Defines a 4-4-1-1 lineup by returning a fixed name, a slug and three tables keyed by FieldSlots.
 * Links, Positions and Offsets all cover slots ONE to ELEVEN, and they describe a single formation
 * only when read together by slot. Each property builds a new dictionary on every access, and the
 * class holds no fields.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation4411 : Formation
	{
		public Formation4411 ()
		{
		}

		public override string Name {
			get {
				return "4-4-1-1";
			}
		}

		public override string Slug {
			get {
				return "4411";
			}
		}

		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Links run both ways, for example FOUR lists EIGHT and EIGHT lists FOUR. The full
				// backs SEVEN and TEN and the keeper ELEVEN have two links each.
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{FieldSlots.ONE, new[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.SIX}},
					{FieldSlots.TWO, new[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.FIVE}},
					{FieldSlots.THREE, new[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.SEVEN}},

					{FieldSlots.FOUR, new[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.EIGHT}},
					{FieldSlots.FIVE, new[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.NINE}},
					{FieldSlots.SIX, new[] { FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.TEN}},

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
				// ONE is the "ST" and TWO the "CF" behind it; Offsets places them at rows 0.01 and
				// 0.20 in the same 0.50 column.
				return new Dictionary<FieldSlots, string> {
					{FieldSlots.ONE, "ST"},
					{FieldSlots.TWO, "CF"},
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
				// A pair is across, then down: the wide midfielders THREE and SIX sit at 0.10 and
				// 0.90 on row 0.25, slightly ahead of the central pair at 0.31.
				return new Dictionary<FieldSlots, float[]> {
					{FieldSlots.ONE, new[] { 0.50f, 0.01f}},

					{FieldSlots.TWO, new[] { 0.50f, 0.20f}},
					{FieldSlots.THREE, new[] { 0.10f, 0.25f}},
					{FieldSlots.FOUR, new[] { 0.30f, 0.31f}},
					{FieldSlots.FIVE, new[] { 0.70f, 0.31f}},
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
