/*
 * Defines the 3-4-3 layout as eleven slots exposed through the Formation overrides. Each slot
 * carries a position label, a pair of layout numbers and its linked slots. The tables are rebuilt
 * on every read and share no state.
 */
using System;
using System.Collections.Generic;
using static Common.Squad;

namespace Common{
	public class Formation343 : Formation
	{
		public Formation343() : base() { }

		public override string Name { get { return "3-4-3"; } }
		/// <summary>
		/// Slug drops the hyphens from Name, "3-4-3" giving "343".
		/// </summary>
		public override string Slug { get { return "343"; } }
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Links are listed both ways. The wingers ONE and THREE have only two links each:
				// the ST in TWO and the wide midfielder behind them, FOUR or SEVEN.
				return new Dictionary<FieldSlots, FieldSlots[]> () {
					{ FieldSlots.ONE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FOUR} },
					{ FieldSlots.TWO, new FieldSlots[] {FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.SIX} },
					{ FieldSlots.THREE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.SEVEN} },
					{ FieldSlots.FOUR, new FieldSlots[] {FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.EIGHT} },
					{ FieldSlots.FIVE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.NINE} },
					{ FieldSlots.SIX, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.NINE} },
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
				// These labels differ from the 3-4-2-1 table only in ONE and THREE, which are LW
				// and RW here.
				return new Dictionary<FieldSlots, String> () {
					{ FieldSlots.ONE, "LW" },
					{ FieldSlots.TWO, "ST" },
					{ FieldSlots.THREE, "RW" },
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
				// The wingers sit at 0.2 and 0.8 with a second value of 0.05, wider than the
				// 3-4-2-1 forwards at 0.27 and 0.73. The midfield four, back three and GK use the
				// same numbers as that layout.
				return new Dictionary<FieldSlots, float[]>() {
					{ FieldSlots.ONE, new float[] {0.2f, 0.05f} },
					{ FieldSlots.TWO, new float[] {0.5f, 0.01f} },
					{ FieldSlots.THREE, new float[] {0.8f, 0.05f} },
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
