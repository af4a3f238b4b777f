/*
 * Supplies the Formation base type with a second 4-3-3 layout, named 4-3-3 (3), over the eleven
 * Squad.FieldSlots values: a name, a slug, and per-slot tables of links, role labels and number
 * pairs. Every getter builds a new dictionary each time it is read, so nothing is cached or
 * shared.
 */
using System.Collections.Generic;

namespace Common
{
	public class Formation433Three : Formation
	{
		public Formation433Three () : base ()
		{}

		public override string Name {
			get {
				return "4-3-3 (3)";
			}
		}

		/// <summary>
		/// Keeps 433 from Name and appends -3 in place of the bracketed (3).
		/// </summary>
		public override string Slug {
			get {
				return "433-3";
			}
		}

		/// <summary>
		/// Links are symmetric, with each pair listed under both slots. FIVE is joined only to TWO,
		/// FOUR and SIX, so every path from the front slots and FIVE down to EIGHT and NINE passes
		/// through FOUR (to EIGHT) or SIX (to NINE).
		/// </summary>
		public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
			get {
				var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> ();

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
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.EIGHT
				});

				// FIVE's three links make it the least connected middle slot in this table,
				// against four each for FOUR and SIX.
				links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[]{
					Squad.FieldSlots.THREE,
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
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.NINE,
					Squad.FieldSlots.ELEVEN
				});

				links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[]{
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
		/// FOUR and SIX carry CDM and FIVE carries CM, so the middle slot's label differs from its
		/// two neighbours.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, string> Positions {
			get {
				var positions = new Dictionary<Squad.FieldSlots, string> ();

				positions.Add (Squad.FieldSlots.ONE, "LW");
				positions.Add (Squad.FieldSlots.TWO, "ST");
				positions.Add (Squad.FieldSlots.THREE, "RW");
				positions.Add (Squad.FieldSlots.FOUR, "CDM");
				positions.Add (Squad.FieldSlots.FIVE, "CM");
				positions.Add (Squad.FieldSlots.SIX, "CDM");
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

				// The front and back pairs match Formation433. Only FIVE changes: its second
				// number of 0.25 is smaller than the 0.28 of FOUR and SIX, while in Formation433
				// it is 0.3.
				offsets.Add (Squad.FieldSlots.ONE, new float[2]{ 0.15f, 0.05f });
				offsets.Add (Squad.FieldSlots.TWO, new float[2]{ 0.5f, 0.01f });
				offsets.Add (Squad.FieldSlots.THREE, new float[2]{ 0.85f, 0.05f });
				offsets.Add (Squad.FieldSlots.FOUR, new float[2]{ 0.2f, 0.28f });
				offsets.Add (Squad.FieldSlots.FIVE, new float[2]{ 0.5f, 0.25f });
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
