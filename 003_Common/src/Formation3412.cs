/*
 * Defines the 3-4-1-2 layout as eleven slots, ONE to ELEVEN, through the Formation base type. Each
 * slot gets three things: a position label, a pair of layout numbers and a list of the slots it
 * links to. Every getter builds a new dictionary on each read, so nothing is shared between reads
 * and no call order applies. All three tables should be keyed by the same eleven slots, so that a
 * lookup by slot works in each of them.
 */
using System;
using System.Collections.Generic;
using static Common.Squad;

namespace Common{
	public class Formation3412: Formation{
		public Formation3412() : base() { }

		public override string Name { get { return "3-4-1-2"; } }
		/// <summary>
		/// Slug is Name with the hyphens removed, so "3-4-1-2" becomes "3412".
		/// </summary>
		public override string Slug { get { return "3412"; } }
		/// <summary>
		/// The GK in ELEVEN links only to the three CBs. NINE, the middle CB, has the most links at
		/// five.
		/// </summary>
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				// Built fresh on every read, so callers may modify the result without affecting
				// later reads. Links here are listed both ways, e.g. ONE lists FOUR and FOUR lists
				// ONE.
				return new Dictionary<FieldSlots, FieldSlots[]> () {
					{ FieldSlots.ONE, new FieldSlots[] {FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR} },
					{ FieldSlots.TWO, new FieldSlots[] {FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.SIX} },
					{ FieldSlots.THREE, new FieldSlots[] {FieldSlots.ONE, FieldSlots.TWO, FieldSlots.SEVEN} },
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
				// Slot numbers do not run left to right across the pitch. ONE and THREE are the
				// two ST, with the CAM in TWO between them, and ELEVEN is the GK.
				return new Dictionary<FieldSlots, String> () {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "CAM" },
					{ FieldSlots.THREE, "ST" },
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
		/// <summary>
		/// Each value holds two numbers. The first is mirrored about 0.5: LM is at 0.1 and RM at
		/// 0.9, and the CBs are at 0.2, 0.5 and 0.8. The second grows from the strikers at 0.01
		/// back to the GK at 0.79.
		/// </summary>
		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				// The collection initializer calls Add, so a slot entered twice here makes the
				// read throw ArgumentException.
				return new Dictionary<FieldSlots, float[]>() {
					{ FieldSlots.ONE, new float[] {0.27f, 0.01f} },
					{ FieldSlots.TWO, new float[] {0.5f, 0.17f} },
					{ FieldSlots.THREE, new float[] {0.73f, 0.01f} },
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
