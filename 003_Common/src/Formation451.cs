/*
 * Describes a 4-5-1 formation for the Formation base: for each of the eleven FieldSlots it gives
 * the slots it links to, a position label and a two-value pitch offset. Each getter builds a new
 * dictionary on every call, so a caller that edits one result leaves later calls unchanged. Slots
 * run from ONE, the striker at the top, down to ELEVEN, the keeper.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation451 : Formation
	{
		public Formation451 () {
		}

		/// <summary>
		/// Name is the label with hyphens, while Slug keeps the same digits without them.
		/// </summary>
		public override string Name {
			get {
				return "4-5-1";
			}
		}

		public override string Slug {
			get {
				return "451";
			}
		}

		/// <summary>
		/// Every link is listed under both of its slots, 16 pairs in all; FOUR, the lone CM, joins
		/// the two CAMs (THREE, FIVE) to the two CBs (EIGHT, NINE).
		/// </summary>
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{ FieldSlots.ONE, new FieldSlots[] { FieldSlots.THREE, FieldSlots.FIVE } },
					{ FieldSlots.TWO, new FieldSlots[] { FieldSlots.THREE, FieldSlots.SEVEN } },
					{ FieldSlots.THREE, new FieldSlots[] { FieldSlots.ONE, FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.FIVE } },
					{ FieldSlots.FOUR, new FieldSlots[] { FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.EIGHT, FieldSlots.NINE } },
					{ FieldSlots.FIVE, new FieldSlots[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.SIX } },
					{ FieldSlots.SIX, new FieldSlots[] { FieldSlots.FIVE, FieldSlots.TEN } },
					{ FieldSlots.SEVEN, new FieldSlots[] { FieldSlots.TWO, FieldSlots.EIGHT } },
					{ FieldSlots.EIGHT, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN } },
					{ FieldSlots.NINE, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN } },
					{ FieldSlots.TEN, new FieldSlots[] { FieldSlots.SIX, FieldSlots.NINE } },
					{ FieldSlots.ELEVEN, new FieldSlots[] { FieldSlots.EIGHT, FieldSlots.NINE } },
				};
			}
		}

		/// <summary>
		/// Two slots share each of CAM and CB here, so a position string does not pick out a
		/// single slot. Use the FieldSlots key for that.
		/// </summary>
		public override Dictionary<FieldSlots, string> Positions {
			get {
				return new Dictionary<FieldSlots, string> {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "LM" },
					{ FieldSlots.THREE, "CAM" },
					{ FieldSlots.FOUR, "CM" },
					{ FieldSlots.FIVE, "CAM" },
					{ FieldSlots.SIX, "RM" },
					{ FieldSlots.SEVEN, "LB" },
					{ FieldSlots.EIGHT, "CB" },
					{ FieldSlots.NINE, "CB" },
					{ FieldSlots.TEN, "RB" },
					{ FieldSlots.ELEVEN, "GK" },
				};
			}
		}

		/// <summary>
		/// The first value runs across and the second down, both between 0 and 1 here: ONE sits at
		/// 0.01 and ELEVEN at 0.79, and FOUR at 0.35 sits 0.20 behind the CAMs at 0.15.
		/// </summary>
		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				return new Dictionary<FieldSlots, float[]> {
					{ FieldSlots.ONE, new float[] { 0.5f, 0.01f } },
					{ FieldSlots.TWO, new float[] { 0.1f, 0.26f } },
					{ FieldSlots.THREE, new float[] { 0.3f, 0.15f } },
					{ FieldSlots.FOUR, new float[] { 0.5f, 0.35f } },
					{ FieldSlots.FIVE, new float[] { 0.7f, 0.15f } },
					{ FieldSlots.SIX, new float[] { 0.9f, 0.26f } },
					{ FieldSlots.SEVEN, new float[] { 0.1f, 0.52f } },
					{ FieldSlots.EIGHT, new float[] { 0.35f, 0.57f } },
					{ FieldSlots.NINE, new float[] { 0.65f, 0.57f } },
					{ FieldSlots.TEN, new float[] { 0.9f, 0.52f } },
					{ FieldSlots.ELEVEN, new float[] { 0.5f, 0.79f } },
				};
			}
		}
	}
}
