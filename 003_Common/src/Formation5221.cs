/*
 * Describes a 5-2-2-1 formation keyed by FieldSlots: a lone ST (TWO) flanked by wingers ONE and
 * THREE, two CMs, wing-backs SIX and TEN, three CBs and the keeper ELEVEN. Each property returns a
 * dictionary built anew on each read, and the three maps share the same eleven keys.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation5221 : Formation
	{
		public Formation5221 () {
		}

		public override string Name {
			get {
				return "5-2-2-1";
			}
		}

		public override string Slug {
			get {
				return "5221";
			}
		}

		/* Create links to all formation nodes

		   "LW","ST","RW",
		   "CM","CM",
		   "LWB","","","","","RWB",
		   "","","","","","","",
		   "","CB","CB","CB","",
		   "","","","","","",
		   "","","GK","","",""
		*/
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			// Each of the 20 links appears under both slots. Unlike Formation5212, the wide
			// forwards link straight to the wing-backs, ONE to SIX and THREE to TEN, and the ST
			// TWO links both CMs.
			get {
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{ FieldSlots.ONE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX } },
					{ FieldSlots.TWO, new FieldSlots[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.FIVE } },
					{ FieldSlots.THREE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.TEN } },
					{ FieldSlots.FOUR, new FieldSlots[] { FieldSlots.ONE, FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.SIX, FieldSlots.NINE } },
					{ FieldSlots.FIVE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.NINE, FieldSlots.TEN } },
					{ FieldSlots.SIX, new FieldSlots[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.EIGHT } },
					{ FieldSlots.SEVEN, new FieldSlots[] { FieldSlots.NINE, FieldSlots.TEN, FieldSlots.ELEVEN } },
					{ FieldSlots.EIGHT, new FieldSlots[] { FieldSlots.SIX, FieldSlots.NINE, FieldSlots.ELEVEN } },
					{ FieldSlots.NINE, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.EIGHT, FieldSlots.ELEVEN } },
					{ FieldSlots.TEN, new FieldSlots[] { FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.SEVEN } },
					{ FieldSlots.ELEVEN, new FieldSlots[] { FieldSlots.SEVEN, FieldSlots.EIGHT, FieldSlots.NINE } },
				};
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			get {
				// No label repeats up front here; only CM and CB name more than one slot.
				return new Dictionary<FieldSlots, string> {
					{ FieldSlots.ONE, "LW" },
					{ FieldSlots.TWO, "ST" },
					{ FieldSlots.THREE, "RW" },
					{ FieldSlots.FOUR, "CM" },
					{ FieldSlots.FIVE, "CM" },
					{ FieldSlots.SIX, "LWB" },
					{ FieldSlots.SEVEN, "CB" },
					{ FieldSlots.EIGHT, "CB" },
					{ FieldSlots.NINE, "CB" },
					{ FieldSlots.TEN, "RWB" },
					{ FieldSlots.ELEVEN, "GK" },
				};
			}
		}

		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				// The wingers sit 0.06 behind the ST (0.07 against 0.01) at 0.15 and 0.85 across.
				// The back five and keeper share Formation5212's offsets, with SEVEN at 0.7 as the
				// right CB.
				return new Dictionary<FieldSlots, float[]> {
					{ FieldSlots.ONE, new float[] { 0.15f, 0.07f } },
					{ FieldSlots.TWO, new float[] { 0.5f, 0.01f } },
					{ FieldSlots.THREE, new float[] { 0.85f, 0.07f } },
					{ FieldSlots.FOUR, new float[] { 0.33f, 0.30f } },
					{ FieldSlots.FIVE, new float[] { 0.66f, 0.30f } },
					{ FieldSlots.SIX, new float[] { 0.1f, 0.48f } },
					{ FieldSlots.SEVEN, new float[] { 0.7f, 0.57f } },
					{ FieldSlots.EIGHT, new float[] { 0.30f, 0.57f } },
					{ FieldSlots.NINE, new float[] { 0.50f, 0.57f } },
					{ FieldSlots.TEN, new float[] { 0.9f, 0.48f } },
					{ FieldSlots.ELEVEN, new float[] { 0.5f, 0.79f } },
				};
			}
		}
	}
}
