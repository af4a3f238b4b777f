/*
 * Defines the 3-4-2-1 layout as eleven slots through the Formation overrides. Each slot has a
 * position label, a pair of layout numbers and the slots it links to. Each getter returns a newly
 * built dictionary, so a caller may change what it gets without affecting later reads.
 */
using System;
using System.Collections.Generic;
using static Common.Squad;

namespace Common{
	public class Formation3421 : Formation
	{
		public Formation3421() : base() { }

		public override string Name { get { return "3-4-2-1"; } }
		/// <summary>
		/// Slug is Name without hyphens, "3-4-2-1" giving "3421".
		/// </summary>
		public override string Slug { get { return "3421"; } }
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Links are listed both ways, e.g. ONE lists FIVE and FIVE lists ONE. The lone ST
				// in TWO links only to the two forwards beside it, ONE and THREE, and has no link
				// into midfield.
				return new Dictionary<FieldSlots, FieldSlots[]> () {
					{ FieldSlots.ONE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.FIVE} },
					{ FieldSlots.TWO, new FieldSlots[] {FieldSlots.ONE, FieldSlots.THREE} },
					{ FieldSlots.THREE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.SIX, FieldSlots.SEVEN} },
					{ FieldSlots.FOUR, new FieldSlots[] {FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.EIGHT} },
					{ FieldSlots.FIVE, new FieldSlots[] {FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.NINE} },
					{ FieldSlots.SIX, new FieldSlots[] {FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.NINE} },
					{ FieldSlots.SEVEN, new FieldSlots[] {FieldSlots.THREE, FieldSlots.SIX, FieldSlots.TEN} },
					{ FieldSlots.EIGHT, new FieldSlots[] {FieldSlots.FOUR, FieldSlots.NINE, FieldSlots.ELEVEN} },
					{ FieldSlots.NINE, new FieldSlots[] {FieldSlots.FIVE, FieldSlots.SIX, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN} },
					{ FieldSlots.TEN, new FieldSlots[] {FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN} },
					{ FieldSlots.ELEVEN , new FieldSlots[] {FieldSlots.EIGHT, FieldSlots.NINE, FieldSlots.TEN} },

				};
			}
		}
		public override Dictionary<FieldSlots, String> Positions {
			get {
				// LF in ONE and RF in THREE sit either side of the ST in TWO. Slots FOUR to ELEVEN
				// carry the same labels as in the 3-4-1-2 table.
				return new Dictionary<FieldSlots, String> () {
					{ FieldSlots.ONE, "LF" },
					{ FieldSlots.TWO, "ST" },
					{ FieldSlots.THREE, "RF" },
					{ FieldSlots.FOUR, "LM" },
					{ FieldSlots.FIVE, "CM" },
					{ FieldSlots.SIX, "CM" },
					{ FieldSlots.SEVEN, "RM" },
					{ FieldSlots.EIGHT, "CB" },
					{ FieldSlots.NINE, "CB" },
					{ FieldSlots.TEN, "CB" },
					{ FieldSlots.ELEVEN, "GK" },
				};
			}
		}
		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				// Compared with the 3-4-1-2 numbers, only the front three change. TWO is now
				// furthest forward at 0.01, while ONE and THREE drop back to 0.1.
				return new Dictionary<FieldSlots, float[]>() {
					{ FieldSlots.ONE, new float[] {0.27f, 0.1f} },
					{ FieldSlots.TWO, new float[] {0.5f, 0.01f} },
					{ FieldSlots.THREE, new float[] {0.73f, 0.1f} },
					{ FieldSlots.FOUR, new float[] {0.1f, 0.25f} },
					{ FieldSlots.FIVE, new float[] {0.35f, 0.35f} },
					{ FieldSlots.SIX, new float[] {0.65f, 0.35f} },
					{ FieldSlots.SEVEN, new float[] {0.9f, 0.25f} },
					{ FieldSlots.EIGHT, new float[] {0.2f, 0.57f} },
					{ FieldSlots.NINE, new float[] {0.5f, 0.57f} },
					{ FieldSlots.TEN, new float[] {0.8f, 0.57f} },
					{ FieldSlots.ELEVEN, new float[] {0.5f, 0.79f} },
				};
			}
		}
	}
}
