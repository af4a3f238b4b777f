/*
 * Describes a 5-3-2 formation: STs ONE and TWO, CMs THREE to FIVE, wing-backs SIX and TEN, CBs
 * SEVEN to NINE and the keeper ELEVEN, each with its links, label and offset. The three properties
 * rebuild their dictionaries on each read and share the same FieldSlots keys, so changing a slot
 * means editing all three maps.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation532 : Formation
	{
		public Formation532 () {
		}

		public override string Name {
			get {
				return "5-3-2";
			}
		}

		public override string Slug {
			get {
				return "532";
			}
		}

		/* Create links to all formation nodes

		   "ST","ST","","","",
		   "CM","CM","CM",
		   "LWB","","","","","RWB",
		   "","","","","","","",
		   "","CB","CB","CB","",
		   "","","","","","",
		   "","","GK","","",""
		*/
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			// ELEVEN (GK) links the three CBs. Each link appears in both slots' lists, so NINE
			// names ELEVEN in turn.
			get {
				// The 19 pairs follow the sides: THREE links the LWB SIX and left CB EIGHT, FOUR
				// the middle CB NINE, and FIVE the RWB TEN and right CB SEVEN, while both STs link
				// FOUR.
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{ FieldSlots.ONE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR } },
					{ FieldSlots.TWO, new FieldSlots[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.FIVE } },
					{ FieldSlots.THREE, new FieldSlots[] { FieldSlots.ONE, FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.EIGHT } },
					{ FieldSlots.FOUR, new FieldSlots[] { FieldSlots.ONE, FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.NINE } },
					{ FieldSlots.FIVE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.TEN } },
					{ FieldSlots.SIX, new FieldSlots[] { FieldSlots.THREE, FieldSlots.EIGHT } },
					{ FieldSlots.SEVEN, new FieldSlots[] { FieldSlots.FIVE, FieldSlots.NINE, FieldSlots.TEN, FieldSlots.ELEVEN } },
					{ FieldSlots.EIGHT, new FieldSlots[] { FieldSlots.THREE, FieldSlots.SIX, FieldSlots.NINE, FieldSlots.ELEVEN } },
					{ FieldSlots.NINE, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.EIGHT, FieldSlots.ELEVEN } },
					{ FieldSlots.TEN, new FieldSlots[] { FieldSlots.FIVE, FieldSlots.SEVEN } },
					{ FieldSlots.ELEVEN, new FieldSlots[] { FieldSlots.SEVEN, FieldSlots.EIGHT, FieldSlots.NINE } },
				};
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			get {
				// ST, CM and CB each label several slots, so a label alone does not identify a
				// slot.
				return new Dictionary<FieldSlots, string> {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "ST" },
					{ FieldSlots.THREE, "CM" },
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
				// The STs at 0.33 and 0.66 across and the CMs at 0.25, 0.5 and 0.75 split the
				// width evenly, with all CMs level at 0.27 down; the back line matches
				// Formation5212.
				return new Dictionary<FieldSlots, float[]> {
					{ FieldSlots.ONE, new float[] { 0.33f, 0.01f } },
					{ FieldSlots.TWO, new float[] { 0.66f, 0.01f } },
					{ FieldSlots.THREE, new float[] { 0.25f, 0.27f } },
					{ FieldSlots.FOUR, new float[] { 0.5f, 0.27f } },
					{ FieldSlots.FIVE, new float[] { 0.75f, 0.27f } },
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
