/*
 * Supplies the Formation base type with the 4-3-3 layout of the eleven Squad.FieldSlots values: a
 * name, a slug, and per-slot tables of linked slots, role labels and number pairs. Each property
 * builds its dictionary afresh on every read, so the class holds no state and returned tables are
 * never shared between callers.
 */
using System.Collections.Generic;

namespace Common
{
	public class Formation433 : Formation
	{
		public Formation433 () : base ()
		{}

		public override string Name {
			get {
				return "4-3-3";
			}
		}

		/// <summary>
		/// Name's digits without the hyphens, so 4-3-3 gives 433.
		/// </summary>
		public override string Slug {
			get {
				return "433";
			}
		}

		/// <summary>
		/// Links are symmetric, with each pair listed under both slots. FIVE is the hub, joined to
		/// TWO, FOUR, SIX, EIGHT and NINE, while FOUR and SIX reach the slots below only through
		/// SEVEN and TEN, so FIVE is the sole middle slot joined to EIGHT or NINE.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
			get {
				var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> ();

				// ONE and THREE have two links each and meet only through TWO.
				links.Add(Squad.FieldSlots.ONE, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FOUR
				});

				links.Add(Squad.FieldSlots.TWO, new Squad.FieldSlots[]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FIVE
				});

				links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SEVEN
				});

				links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.NINE
				});

				links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[]{
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.TEN
				});

				links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[]{
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.EIGHT
				});

				links.Add(Squad.FieldSlots.EIGHT, new Squad.FieldSlots[]{
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.NINE,
					Squad.FieldSlots.ELEVEN
				});

				links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[]{
					Squad.FieldSlots.FIVE,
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
		/// FOUR, FIVE and SIX all carry CM here, so the labels do not tell those three slots apart.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, string> Positions {
			get {
				var positions = new Dictionary<Squad.FieldSlots, string> ();

				positions.Add (Squad.FieldSlots.ONE, "LW");
				positions.Add (Squad.FieldSlots.TWO, "ST");
				positions.Add (Squad.FieldSlots.THREE, "RW");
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

				// ONE and THREE sit at 0.15 and 0.85, which mirror about 0.5, and share 0.05 in
				// the second number; FIVE's second number of 0.3 is larger than the 0.28 of FOUR
				// and SIX.
				offsets.Add (Squad.FieldSlots.ONE, new float[2]{ 0.15f, 0.05f });
				offsets.Add (Squad.FieldSlots.TWO, new float[2]{ 0.5f, 0.01f });
				offsets.Add (Squad.FieldSlots.THREE, new float[2]{ 0.85f, 0.05f });
				offsets.Add (Squad.FieldSlots.FOUR, new float[2]{ 0.2f, 0.28f });
				offsets.Add (Squad.FieldSlots.FIVE, new float[2]{ 0.5f, 0.3f });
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
