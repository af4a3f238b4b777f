/*
 * Describes a second 4-5-1 layout with the same slot numbering as Formation451, but with THREE and
 * FIVE as CMs at 0.3 down rather than CAMs ahead of FOUR. Each getter returns a dictionary built
 * anew on each call, so a caller can change a result without touching later ones, and the
 * FieldSlots key ties each slot's links, label and offset together.
 */
using System.Collections.Generic;
using static Common.Squad;

namespace Common
{
	public class Formation451Two : Formation
	{
		public Formation451Two () {
		}

		/// <summary>
		/// Name and Slug differ from Formation451 only by the "(2)" and "-2" suffixes.
		/// </summary>
		public override string Name {
			get {
				return "4-5-1 (2)";
			}
		}

		public override string Slug {
			get {
				return "451-2";
			}
		}

		/// <summary>
		/// Links are denser than in Formation451: 20 pairs, each listed under both slots. ONE
		/// reaches both wide men and FOUR, and FOUR reaches five slots: ONE, the two other CMs and
		/// both CBs.
		/// </summary>
		public override Dictionary<FieldSlots, FieldSlots[]> Links {
			get {
				return new Dictionary<FieldSlots, FieldSlots[]> {
					{ FieldSlots.ONE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SIX } },
					{ FieldSlots.TWO, new FieldSlots[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.SEVEN } },
					{ FieldSlots.THREE, new FieldSlots[] { FieldSlots.TWO, FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.EIGHT } },
					{ FieldSlots.FOUR, new FieldSlots[] { FieldSlots.ONE, FieldSlots.THREE, FieldSlots.FIVE, FieldSlots.EIGHT, FieldSlots.NINE } },
					{ FieldSlots.FIVE, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.SIX, FieldSlots.NINE, FieldSlots.TEN } },
					{ FieldSlots.SIX, new FieldSlots[] { FieldSlots.ONE, FieldSlots.FIVE, FieldSlots.TEN } },
					{ FieldSlots.SEVEN, new FieldSlots[] { FieldSlots.TWO, FieldSlots.THREE, FieldSlots.EIGHT } },
					{ FieldSlots.EIGHT, new FieldSlots[] { FieldSlots.THREE, FieldSlots.FOUR, FieldSlots.SEVEN, FieldSlots.NINE, FieldSlots.ELEVEN } },
					{ FieldSlots.NINE, new FieldSlots[] { FieldSlots.FOUR, FieldSlots.FIVE, FieldSlots.EIGHT, FieldSlots.TEN, FieldSlots.ELEVEN } },
					{ FieldSlots.TEN, new FieldSlots[] { FieldSlots.FIVE, FieldSlots.SIX, FieldSlots.NINE } },
					{ FieldSlots.ELEVEN, new FieldSlots[] { FieldSlots.EIGHT, FieldSlots.NINE } }
				};
			}
		}

		public override Dictionary<FieldSlots, string> Positions {
			get {
				return new Dictionary<FieldSlots, string> {
					{ FieldSlots.ONE, "ST" },
					{ FieldSlots.TWO, "LM" },
					{ FieldSlots.THREE, "CM" },
					{ FieldSlots.FOUR, "CM" },
					{ FieldSlots.FIVE, "CM" },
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
		/// Against Formation451 only THREE and FIVE move, from 0.15 to 0.3 down, so the three CMs
		/// lie at 0.3, 0.35 and 0.3, behind LM and RM at 0.26.
		/// </summary>
		public override Dictionary<FieldSlots, float[]> Offsets {
			get {
				return new Dictionary<FieldSlots, float[]> {
					{ FieldSlots.ONE, new float[] { 0.5f, 0.01f } },
					{ FieldSlots.TWO, new float[] { 0.1f, 0.26f } },
					{ FieldSlots.THREE, new float[] { 0.3f, 0.3f } },
					{ FieldSlots.FOUR, new float[] { 0.5f, 0.35f } },
					{ FieldSlots.FIVE, new float[] { 0.7f, 0.3f } },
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
