/*
 * Defines the 3-5-2 layout as eleven slots through the Formation overrides. Each slot has a
 * position label, a pair of layout numbers and the slots it links to. Every property builds a new
 * dictionary per read, so callers get their own copy of each table and no call order matters.
 */
using System;
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation352 : Formation{

		public Formation352() : base() { }

		public override string Name { get { return "3-5-2"; } }
		/// <summary>
		/// Slug is Name without hyphens, "3-5-2" giving "352".
		/// </summary>
		public override string Slug { get { return "352"; } }
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Links are listed both ways, e.g. FIVE lists EIGHT and EIGHT lists FIVE. Unlike
				// the 3-4-1-2 table, the two midfielders FIVE and SIX also link back to the outer
				// CBs EIGHT and TEN. This gives FIVE, SIX and NINE five links each.
				return new Dictionary<FieldSlots, FieldSlots[]> () {
					{ FieldSlots.ONE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR} },
					{ FieldSlots.TWO, new FieldSlots[] {FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.SIX} },
					{ FieldSlots.THREE, new FieldSlots[] {FieldSlots.ONE, FieldSlots.TWO, FieldSlots.SEVEN} },
					{ FieldSlots.FOUR, new FieldSlots[] {FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.EIGHT} },
					{ FieldSlots.FIVE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.EIGHT, FieldSlots.NINE} },
					{ FieldSlots.SIX, new FieldSlots[] {FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.TEN} },
					{ FieldSlots.SEVEN, new FieldSlots[] {FieldSlots.THREE, FieldSlots.SIX, FieldSlots.TEN} },
					{ FieldSlots.EIGHT, new FieldSlots[] {FieldSlots.FOUR, FieldSlots.FIVE, FieldSlots.NINE, FieldSlots.ELEVEN} },
					{ FieldSlots.NINE, new FieldSlots[] {FieldSlots.FIVE, FieldSlots.SIX, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN} },
					{ FieldSlots.TEN, new FieldSlots[] {FieldSlots.SIX, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN} },
					{ FieldSlots.ELEVEN , new FieldSlots[] {FieldSlots.EIGHT, FieldSlots.NINE, FieldSlots.TEN} },

				};
			}
		}
		public override Dictionary<FieldSlots, String> Positions {
			get {
				// The front three match the 3-4-1-2 labels, with ST in ONE and THREE and CAM in
				// TWO. FIVE and SIX are CDM here instead of CM.
				return new Dictionary<FieldSlots, String> () {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "CAM" },
					{ FieldSlots.THREE, "ST" },
					{ FieldSlots.FOUR, "LM" },
					{ FieldSlots.FIVE, "CDM" },
					{ FieldSlots.SIX, "CDM" },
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
				// The CDM slots FIVE and SIX have a second value of 0.4, deeper than the 0.35 used
				// for CM in the other three-at-the-back layouts. The strikers sit at 0.03 and the
				// CAM at 0.13.
				return new Dictionary<FieldSlots, float[]>() {
					{ FieldSlots.ONE, new float[] {0.27f, 0.03f} },
					{ FieldSlots.TWO, new float[] {0.5f, 0.13f} },
					{ FieldSlots.THREE, new float[] {0.73f, 0.03f} },
					{ FieldSlots.FOUR, new float[] {0.1f, 0.25f} },
					{ FieldSlots.FIVE, new float[] {0.35f, 0.4f} },
					{ FieldSlots.SIX, new float[] {0.65f, 0.4f} },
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
