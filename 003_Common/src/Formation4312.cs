/*
 * Supplies the Formation base type with one fixed layout of the eleven Squad.FieldSlots values,
 * ONE through ELEVEN. It gives a display name, a compact slug, and three tables keyed by slot:
 * each slot's linked slots, a role label and a pair of numbers. Nothing is stored, and every
 * getter builds a new dictionary on each read, so edits a caller makes to a returned table never
 * reach later reads.
 */
using System.Collections.Generic;

namespace Common
{
	public class Formation4312 : Formation
	{
		public Formation4312 () : base ()
		{}

		public override string Name {
			get {
				return "4-3-1-2";
			}
		}

		public override string Slug {
			get {
				// Name's digits with the hyphens removed, so 4-3-1-2 gives 4312.
				return "4312";
			}
		}

		/// <summary>
		/// Every link is listed from both ends; for example, ONE names FOUR and FOUR names ONE.
		/// Adding or removing a link on one slot without the matching change on the other breaks
		/// that symmetry, and a repeated key would make Dictionary.Add throw.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
			get {
				var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> ();

				links.Add(Squad.FieldSlots.ONE, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FOUR
				});

				links.Add(Squad.FieldSlots.TWO, new Squad.FieldSlots[]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FIVE
				});

				links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.EIGHT
				});

				// FIVE, EIGHT and NINE carry five links each, the most in this table, while SEVEN,
				// TEN and ELEVEN carry two.
				links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[]{
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.NINE
				});

				links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.NINE,
					Squad.FieldSlots.TEN
				});

				links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[]{
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.EIGHT
				});

				links.Add(Squad.FieldSlots.EIGHT, new Squad.FieldSlots[]{
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.NINE,
					Squad.FieldSlots.ELEVEN
				});

				links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[]{
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.TEN,
					Squad.FieldSlots.ELEVEN
				});

				links.Add(Squad.FieldSlots.TEN, new Squad.FieldSlots[]{
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.NINE
				});

				links.Add(Squad.FieldSlots.ELEVEN, new Squad.FieldSlots[]{
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.NINE
				});


				return links;
			}
		}

		/// <summary>
		/// Labels repeat, with ST for ONE and TWO and CM for FOUR to SIX, so a label alone does not
		/// pick out one slot.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, string> Positions {
			get {
				var positions = new Dictionary<Squad.FieldSlots, string> ();

				positions.Add (Squad.FieldSlots.ONE, "ST");
				positions.Add (Squad.FieldSlots.TWO, "ST");
				positions.Add (Squad.FieldSlots.THREE, "CAM");
				positions.Add (Squad.FieldSlots.FOUR, "CM");
				positions.Add (Squad.FieldSlots.FIVE, "CM");
				positions.Add (Squad.FieldSlots.SIX, "CM");
				positions.Add (Squad.FieldSlots.SEVEN, "LB");
				positions.Add (Squad.FieldSlots.EIGHT, "CB");
				positions.Add (Squad.FieldSlots.NINE, "CB");
				positions.Add (Squad.FieldSlots.TEN, "RB");
				positions.Add (Squad.FieldSlots.ELEVEN, "GK");

				return positions;
			}
		}

		public override Dictionary<Squad.FieldSlots, float[]> Offsets {
			get {
				var offsets = new Dictionary<Squad.FieldSlots, float[]> ();

				// ONE and TWO mirror each other about 0.5 in the first number (0.3 and 0.7), and
				// the second number rises from 0.01 here to 0.79 for ELEVEN.
				offsets.Add (Squad.FieldSlots.ONE, new float[2]{ 0.3f, 0.01f });
				offsets.Add (Squad.FieldSlots.TWO, new float[2]{ 0.7f, 0.01f });
				offsets.Add (Squad.FieldSlots.THREE, new float[2]{ 0.5f, 0.15f });
				offsets.Add (Squad.FieldSlots.FOUR, new float[2]{ 0.2f, 0.28f });
				offsets.Add (Squad.FieldSlots.FIVE, new float[2]{ 0.5f, 0.33f });
				offsets.Add (Squad.FieldSlots.SIX, new float[2]{ 0.8f, 0.28f });
				offsets.Add (Squad.FieldSlots.SEVEN, new float[2]{ 0.1f, 0.52f });
				offsets.Add (Squad.FieldSlots.EIGHT, new float[2]{ 0.35f, 0.57f });
				offsets.Add (Squad.FieldSlots.NINE, new float[2]{ 0.65f, 0.57f });
				offsets.Add (Squad.FieldSlots.TEN, new float[2]{ 0.9f, 0.52f });
				offsets.Add (Squad.FieldSlots.ELEVEN, new float[2]{ 0.5f, 0.79f });

				return offsets;
			}
		}
	}
}
