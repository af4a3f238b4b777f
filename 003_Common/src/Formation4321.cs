/*
 * Supplies the Formation base type with the 4-3-2-1 layout of the eleven Squad.FieldSlots values:
 * a name, a slug, and per-slot tables of links, role labels and number pairs. Each getter
 * allocates and fills a new dictionary on every read and keeps no state, so a change to a returned
 * table does not affect the next one.
 */
using System.Collections.Generic;

namespace Common
{
	public class Formation4321 : Formation
	{
		public Formation4321 () : base ()
		{}

		public override string Name {
			get {
				return "4-3-2-1";
			}
		}

		public override string Slug {
			get {
				return "4321";
			}
		}

		/// <summary>
		/// The link lists are symmetric, with each pair named from both sides, such as FIVE naming
		/// THREE and THREE naming FIVE. The arrays here are created with an explicit length, which
		/// must equal the number of items in the initializer or the code does not compile, so
		/// adding a link means raising that length too.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
			get {
				var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> ();

				links.Add(Squad.FieldSlots.ONE, new Squad.FieldSlots[3]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.FIVE
				});

				// TWO is joined only to ONE and THREE; of the slots ONE to SIX, only FOUR (to
				// EIGHT) and SIX (to NINE) reach the EIGHT and NINE slots.
				links.Add(Squad.FieldSlots.TWO, new Squad.FieldSlots[2]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.THREE
				});

				links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[3]{
					Squad.FieldSlots.TWO,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[4]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.EIGHT
				});

				links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[4]{
					Squad.FieldSlots.ONE,
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SIX
				});

				links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[4]{
					Squad.FieldSlots.THREE,
					Squad.FieldSlots.FIVE,
					Squad.FieldSlots.NINE,
					Squad.FieldSlots.TEN
				});

				links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[2]{
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.EIGHT
				});

				links.Add(Squad.FieldSlots.EIGHT, new Squad.FieldSlots[4]{
					Squad.FieldSlots.FOUR,
					Squad.FieldSlots.SEVEN,
					Squad.FieldSlots.NINE,
					Squad.FieldSlots.ELEVEN
				});

				links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[4]{
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.TEN,
					Squad.FieldSlots.ELEVEN
				});

				links.Add(Squad.FieldSlots.TEN, new Squad.FieldSlots[2]{
					Squad.FieldSlots.SIX,
					Squad.FieldSlots.NINE
				});

				links.Add(Squad.FieldSlots.ELEVEN, new Squad.FieldSlots[2]{
					Squad.FieldSlots.EIGHT,
					Squad.FieldSlots.NINE
				});


				return links;
			}
		}

		/// <summary>
		/// ONE, TWO and THREE get three different labels, while FOUR, FIVE and SIX all share CM.
		/// </summary>
		public override Dictionary<Squad.FieldSlots, string> Positions {
			get {
				var positions = new Dictionary<Squad.FieldSlots, string> ();


				positions.Add (Squad.FieldSlots.ONE, "LF");
				positions.Add (Squad.FieldSlots.TWO, "ST");
				positions.Add (Squad.FieldSlots.THREE, "RF");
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

				// ONE and THREE mirror about 0.5 in the first number (0.3 and 0.7) and share 0.1
				// in the second, leaving TWO alone at 0.01; slots FOUR to ELEVEN hold the same
				// pairs as in Formation4312.
				offsets.Add (Squad.FieldSlots.ONE, new float[2]{ 0.3f, 0.1f });
				offsets.Add (Squad.FieldSlots.TWO, new float[2]{ 0.5f, 0.01f });
				offsets.Add (Squad.FieldSlots.THREE, new float[2]{ 0.7f, 0.1f });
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
