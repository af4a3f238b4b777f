/*
 * Defines the 4-1-2-1-2 layout as eleven slots through the Formation overrides. Each slot has a
 * position label, a pair of layout numbers and its linked slots. It is the only layout here with a
 * back four, so slot numbers map to different positions than in the three-at-the-back formations.
 * Each getter returns a fresh dictionary and keeps no state.
 */
using System;
using System.Collections.Generic;
using static Common.Squad;

namespace Common{
	public class Formation41212 : Formation{
		public Formation41212() : base() { }

		public override string Name { get { return "4-1-2-1-2"; } }
		/// <summary>
		/// Slug is Name without hyphens, "4-1-2-1-2" giving "41212".
		/// </summary>
		public override string Slug { get { return "41212"; } }
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Links are listed both ways. The CAM in TWO links to both strikers, both wide
				// midfielders and the CDM, five in all. The GK links only to the two CBs, EIGHT
				// and NINE.
				return new Dictionary<FieldSlots, FieldSlots[]> () {
					{ FieldSlots.ONE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR} },
					{ FieldSlots.TWO, new FieldSlots[] {FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.FIVE, FieldSlots.SIX} },
					{ FieldSlots.THREE, new FieldSlots[] {FieldSlots.ONE, FieldSlots.TWO, FieldSlots.SIX} },
					{ FieldSlots.FOUR, new FieldSlots[] {FieldSlots.ONE, FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.SEVEN} },
					{ FieldSlots.FIVE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.EIGHT, FieldSlots.NINE} },
					{ FieldSlots.SIX, new FieldSlots[] {FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.TEN} },
					{ FieldSlots.SEVEN, new FieldSlots[] {FieldSlots.FOUR, FieldSlots.EIGHT} },
					{ FieldSlots.EIGHT, new FieldSlots[] {FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN} },
					{ FieldSlots.NINE, new FieldSlots[] {FieldSlots.FIVE, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN} },
					{ FieldSlots.TEN, new FieldSlots[] {FieldSlots.SIX, FieldSlots.NINE} },
					{ FieldSlots.ELEVEN , new FieldSlots[] {FieldSlots.EIGHT, FieldSlots.NINE} },

				};
			}
		}
		public override Dictionary<FieldSlots, String> Positions {
			get {
				// Here SIX is RM, FIVE is the lone CDM, and SEVEN and TEN are the LB and RB. Slot
				// numbers therefore cannot be read as the same position across formations.
				return new Dictionary<FieldSlots, String> () {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "CAM" },
					{ FieldSlots.THREE, "ST" },
					{ FieldSlots.FOUR, "LM" },
					{ FieldSlots.FIVE, "CDM" },
					{ FieldSlots.SIX, "RM" },
					{ FieldSlots.SEVEN, "LB" },
					{ FieldSlots.EIGHT, "CB" },
					{ FieldSlots.NINE, "CB" },
					{ FieldSlots.TEN, "RB" },
					{ FieldSlots.ELEVEN, "GK" },
				};
			}
		}
		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				// The full-backs in SEVEN and TEN are at 0.1 and 0.9, with a second value of 0.52,
				// slightly ahead of the CBs at 0.57. The CDM in FIVE is centred at 0.5, 0.4.
				return new Dictionary<FieldSlots, float[]>() {
					{ FieldSlots.ONE, new float[] {0.18f, 0.03f} },
					{ FieldSlots.TWO, new float[] {0.5f, 0.15f} },
					{ FieldSlots.THREE, new float[] {0.82f, 0.03f} },
					{ FieldSlots.FOUR, new float[] {0.15f, 0.23f} },
					{ FieldSlots.FIVE, new float[] {0.5f, 0.4f} },
					{ FieldSlots.SIX, new float[] {0.85f, 0.23f} },
					{ FieldSlots.SEVEN, new float[] {0.1f, 0.52f} },
					{ FieldSlots.EIGHT, new float[] {0.35f, 0.57f} },
					{ FieldSlots.NINE, new float[] {0.65f, 0.57f} },
					{ FieldSlots.TEN, new float[] {0.9f, 0.52f} },
					{ FieldSlots.ELEVEN, new float[] {0.5f, 0.79f} },
				};
			}
		}
	}
}
