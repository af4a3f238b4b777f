/*
 * Defines a 4-3-3 lineup with a "CAM" in the middle of three midfielders by overriding Formation's
 * name, slug and three slot tables. Links, Positions and Offsets are each keyed by the same eleven
 * FieldSlots values, so a slot added or removed in one table has to be changed in the other two as
 * well. Each getter returns a newly built dictionary and nothing is cached, so one caller's edits
 * never reach another caller.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation433Four : Formation
	{
		public Formation433Four ()
		{
		}

		public override string Name {
			get {
				return "4-3-3 (4)";
			}
		}

		public override string Slug {
			get {
				return "433-4";
			}
		}

		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Each link is listed from both ends. FIVE, the "CAM", connects only to TWO, FOUR
				// and SIX, so it has no direct link to the back line.
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{FieldSlots.ONE, new[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SEVEN}},
					{FieldSlots.TWO, new[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FIVE}},
					{FieldSlots.THREE, new[] { FieldSlots.TWO, FieldSlots.SIX, FieldSlots.TEN}},
					{FieldSlots.FOUR, new[] { FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.EIGHT}},
					{FieldSlots.FIVE, new[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX}},
					{FieldSlots.SIX, new[] { FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.NINE, FieldSlots.TEN}},
					{FieldSlots.SEVEN, new[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.EIGHT}},
					{FieldSlots.EIGHT, new[] { FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN}},
					{FieldSlots.NINE, new[] { FieldSlots.SIX, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN}},
					{FieldSlots.TEN, new[] { FieldSlots.THREE, FieldSlots.SIX, FieldSlots.NINE}},
					{FieldSlots.ELEVEN, new[] { FieldSlots.EIGHT, FieldSlots.NINE}},
				};	
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			get {
				// Slot numbers are keys, so the two "CM" and two "CB" labels can coexist; a
				// duplicate key instead of a duplicate label would throw.
				return new Dictionary<FieldSlots, string> {
					{FieldSlots.ONE, "LW"},
					{FieldSlots.TWO, "ST"},
					{FieldSlots.THREE, "RW"},

					{FieldSlots.FOUR, "CM"},
					{FieldSlots.FIVE, "CAM"},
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
				// Smaller second values are further forward: TWO is at 0.01, ahead of FIVE at 0.24
				// and the midfield pair at 0.28, while the keeper is at 0.79. Left and right slots
				// mirror around 0.50, for example 0.25 and 0.75.
				return new Dictionary<FieldSlots, float[]> {
					{FieldSlots.ONE, new[] { 0.15f, 0.05f}},
					{FieldSlots.TWO, new[] { 0.50f, 0.01f}},
					{FieldSlots.THREE, new[] { 0.85f, 0.05f}},
					{FieldSlots.FOUR, new[] { 0.25f, 0.28f}},
					{FieldSlots.FIVE, new[] { 0.50f, 0.24f}},
					{FieldSlots.SIX, new[] { 0.75f, 0.28f}},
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
