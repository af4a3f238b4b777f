/*
 * Describes a 5-2-1-2 formation: two STs (ONE, THREE) with a CAM (TWO) between them, two CMs,
 * wing-backs SIX and TEN, three CBs and the keeper ELEVEN. Links, Positions and Offsets each key
 * all eleven FieldSlots and are rebuilt on every read, so the same FieldSlots key ties a slot's
 * links, label and offset together.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation5212 : Formation
	{
		public Formation5212 () {
		}

		public override string Name {
			get {
				return "5-2-1-2";
			}
		}

		public override string Slug {
			get {
				return "5212";
			}
		}

		/* Create links to all formation nodes

		   "ST","CAM","ST",
		   "CM","CM",
		   "LWB","","","","","RWB",
		   "","","","","","","",
		   "","CB","CB","CB","",
		   "","","","","","",
		   "","","GK","","",""
		*/
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			// All 19 links are listed under both slots. SEVEN, not EIGHT, is the right-hand CB, so
			// SEVEN links TEN (RWB) while EIGHT links SIX (LWB); the middle CB NINE takes both
			// CMs, FOUR and FIVE.
			get {
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{ FieldSlots.ONE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR } },
					{ FieldSlots.TWO, new FieldSlots[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.FIVE } },
					{ FieldSlots.THREE, new FieldSlots[] { FieldSlots.ONE, FieldSlots.TWO, FieldSlots.FIVE } },
					{ FieldSlots.FOUR, new FieldSlots[] { FieldSlots.ONE, FieldSlots.TWO, FieldSlots.FIVE, FieldSlots.SIX, FieldSlots.NINE } },
					{ FieldSlots.FIVE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.NINE, FieldSlots.TEN } },
					{ FieldSlots.SIX, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.EIGHT } },
					{ FieldSlots.SEVEN, new FieldSlots[] { FieldSlots.NINE, FieldSlots.TEN, FieldSlots.ELEVEN } },
					{ FieldSlots.EIGHT, new FieldSlots[] { FieldSlots.SIX, FieldSlots.NINE, FieldSlots.ELEVEN } },
					{ FieldSlots.NINE, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.FIVE, FieldSlots.SEVEN, FieldSlots.EIGHT, FieldSlots.ELEVEN } },
					{ FieldSlots.TEN, new FieldSlots[] { FieldSlots.FIVE, FieldSlots.SEVEN } },
					{ FieldSlots.ELEVEN, new FieldSlots[] { FieldSlots.SEVEN, FieldSlots.EIGHT, FieldSlots.NINE } }
				};
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			// Both ONE and THREE carry "ST", so a label lookup is ambiguous here for ST as well as
			// for CM and CB.
			get {
				return new Dictionary<FieldSlots, string> {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "CAM" },
					{ FieldSlots.THREE, "ST" },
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

		/// <summary>
		/// The three CBs sit at 0.30, 0.50 and 0.70 across (EIGHT, NINE, SEVEN), all at 0.57 down.
		/// The two STs (ONE, THREE) sit on one line at 0.01.
		/// </summary>
		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				// The CAM TWO at 0.18 down sits between the STs at 0.01 and the CMs at 0.30, and
				// the CMs at 0.28 and 0.72 across line up under the STs at 0.3 and 0.7.
				return new Dictionary<FieldSlots, float[]> {
					{ FieldSlots.ONE, new float[] { 0.3f, 0.01f } },
					{ FieldSlots.TWO, new float[] { 0.5f, 0.18f } },
					{ FieldSlots.THREE, new float[] { 0.7f, 0.01f } },
					{ FieldSlots.FOUR, new float[] { 0.28f, 0.30f } },
					{ FieldSlots.FIVE, new float[] { 0.72f, 0.30f } },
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
