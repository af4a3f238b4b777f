/*
 * Describes the 4-2-2-2 formation as three per-slot Dictionary tables over the eleven
 * Squad.FieldSlots values: linked slots, position labels and two-number offsets. Every getter
 * returns a newly built Dictionary, so callers own the result and no state survives between reads.
 * The shape is mirrored: each left slot of ONE, THREE, FIVE, SEVEN and EIGHT has a right partner
 * among TWO, FOUR, SIX, TEN and NINE, with matching links, labels and mirrored offsets.
 */
using System.Collections.Generic;

namespace Common {
    public class Formation4222 : Formation {
        public Formation4222() : base() {
        }

        #region implemented abstract members of Formation

        public override string Name {
            get {
                return "4-2-2-2";
            }
        }

        public override string Slug {
            get {
                return "4222";
            }
        }

        /// <summary>
        /// Each link appears in both slots' arrays, 17 links in all. The left and right sides
        /// mirror each other; for example, THREE to SEVEN matches FOUR to TEN. The pairs ONE and
        /// TWO, FIVE and SIX, and EIGHT and NINE are the only links that cross the middle. THREE
        /// and FOUR are not linked directly. A repeated key makes Dictionary.Add throw on read.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
            get {
                var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]>();

                links.Add(Squad.FieldSlots.ONE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FIVE
                });
                links.Add(Squad.FieldSlots.TWO, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.SIX
                });
                links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SEVEN
                });
                links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.TEN
                });
                links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.EIGHT
                });
                links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.NINE
                });
                links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.EIGHT
                });
                links.Add(Squad.FieldSlots.EIGHT, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SEVEN,
                    Squad.FieldSlots.NINE,
                    Squad.FieldSlots.ELEVEN
                });
                links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.TEN,
                    Squad.FieldSlots.ELEVEN
                });
                // The comma after NINE is a legal trailing comma in a C# array initializer and
                // adds no element.
                links.Add(Squad.FieldSlots.TEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.NINE,
                });
                links.Add(Squad.FieldSlots.ELEVEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.NINE
                });

                return links;
            }
        }

        /// <summary>
        /// Labels come in pairs, ST, CAM, CDM and CB, so a label alone cannot pick out one slot.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, string> Positions {
            get {
                var positions = new Dictionary<Squad.FieldSlots, string>();

                positions.Add(Squad.FieldSlots.ONE, "ST");
                positions.Add(Squad.FieldSlots.TWO, "ST");
                positions.Add(Squad.FieldSlots.THREE, "CAM");
                positions.Add(Squad.FieldSlots.FOUR, "CAM");
                positions.Add(Squad.FieldSlots.FIVE, "CDM");
                positions.Add(Squad.FieldSlots.SIX, "CDM");
                positions.Add(Squad.FieldSlots.SEVEN, "LB");
                positions.Add(Squad.FieldSlots.EIGHT, "CB");
                positions.Add(Squad.FieldSlots.NINE, "CB");
                positions.Add(Squad.FieldSlots.TEN, "RB");
                positions.Add(Squad.FieldSlots.ELEVEN, "GK");

                return positions;
            }
        }

        /// <summary>
        /// The first number is across (LB 0.1, RB 0.9), and the second is depth from the front
        /// (strikers 0.01, GK 0.79). Each pair mirrors about 0.5: ONE at 0.3 and TWO at 0.7, THREE
        /// at 0.15 and FOUR at 0.85, FIVE at 0.37 and SIX at 0.63 (1 - 0.37). The back four and GK
        /// values are the same as in the other formations shown.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, float[]> Offsets {
            get {
                var offsets = new Dictionary<Squad.FieldSlots, float[]>();

                offsets.Add(Squad.FieldSlots.ONE, new float[] { 0.3f, 0.01f });
                offsets.Add(Squad.FieldSlots.TWO, new float[] { 0.7f, 0.01f });
                offsets.Add(Squad.FieldSlots.THREE, new float[] { 0.15f, 0.22f });
                offsets.Add(Squad.FieldSlots.FOUR, new float[] { 0.85f, 0.22f });
                offsets.Add(Squad.FieldSlots.FIVE, new float[] { 0.37f, 0.28f });
                offsets.Add(Squad.FieldSlots.SIX, new float[] { 0.63f, 0.28f });
                offsets.Add(Squad.FieldSlots.SEVEN, new float[] { 0.1f, 0.52f });
                offsets.Add(Squad.FieldSlots.EIGHT, new float[] { 0.35f, 0.57f });
                offsets.Add(Squad.FieldSlots.NINE, new float[] { 0.65f, 0.57f });
                offsets.Add(Squad.FieldSlots.TEN, new float[] { 0.9f, 0.52f });
                offsets.Add(Squad.FieldSlots.ELEVEN, new float[] { 0.5f, 0.79f });

                return offsets;
            }
        }

        #endregion
    }
}
