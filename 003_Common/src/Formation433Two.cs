/*
 * Supplies the Formation base type with the layout named 4-3-3 (2) over the eleven
 * Squad.FieldSlots values: a name, a slug, and per-slot tables of links, role labels and number
 * pairs. Each getter fills and returns a new dictionary on every read, so the class keeps no state
 * between calls.
 */
using System.Collections.Generic;

namespace Common
{
	public class Formation433Two : Formation
	{
		public Formation433Two () : base ()
		{}

		public override string Name {
			get {
				return "4-3-3 (2)";
			}
		}

		/// <summary>
		/// Keeps 433 from Name and appends -2 for the bracketed (2).
		/// </summary>
		public override string Slug {
			get {
				return "433-2";
			}
		}

		/// <summary>
		/// Links are symmetric, with each pair listed under both slots, such as TWO naming SIX and
		/// SIX naming TWO. FOUR and SIX carry five links each and are joined to each other and to
		/// TWO, while FIVE links to none of ONE, TWO or THREE.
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
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.SEVEN
				});

				// Of the slots ONE to SIX, only FIVE links straight to EIGHT and NINE; FOUR and
				// SIX reach them only through SEVEN and TEN.
				links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[]{
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.NINE
				});

				links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FOUR,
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
		/// FIVE carries CDM while FOUR and SIX carry CM, the reverse of Formation433Three.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, string> Positions {
			get {
				var positions = new Dictionary<Squad.FieldSlots, string> ();

				positions.Add (Squad.FieldSlots.ONE, "LW");
				positions.Add (Squad.FieldSlots.TWO, "ST");
				positions.Add (Squad.FieldSlots.THREE, "RW");
				positions.Add (Squad.FieldSlots.FOUR, "CM");
				positions.Add (Squad.FieldSlots.FIVE, "CDM");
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

				// These are the same pairs as in Formation433 except FIVE, whose second number is
				// 0.33 instead of 0.3; the front three mirror about 0.5, at 0.15 and 0.85.
				offsets.Add (Squad.FieldSlots.ONE, new float[2]{ 0.15f, 0.05f });
				offsets.Add (Squad.FieldSlots.TWO, new float[2]{ 0.5f, 0.01f });
				offsets.Add (Squad.FieldSlots.THREE, new float[2]{ 0.85f, 0.05f });
				offsets.Add (Squad.FieldSlots.FOUR, new float[2]{ 0.2f, 0.28f });
				offsets.Add (Squad.FieldSlots.FIVE, new float[2]{ 0.5f, 0.33f });
				offsets.Add (Squad.FieldSlots.SIX, new float[2]{ 0.8f, 0.28f } );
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
