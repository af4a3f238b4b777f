/*
 * Describes the 4-1-2-1-2 (2) formation as three tables keyed by the eleven Squad.FieldSlots
 * values: which slots link to which, a position label per slot, and a two-number offset per slot.
 * Each getter builds a new Dictionary on every read, so nothing is shared between reads and a
 * caller may change a returned table without affecting the next read. All three tables use the
 * same eleven keys, ONE to ELEVEN, so a slot found in one table can be looked up in the other two.
 */
using System.Collections.Generic;

namespace Common {
    public class Formation41212Two : Formation {
        public Formation41212Two() : base() {
        }


        #region implemented abstract members of Formation

        /// <summary>
        /// Display name. Slug below carries the same digits without dashes and writes the (2)
        /// variant as a -2 suffix.
        /// </summary>
        public override string Name {
            get {
                return "4-1-2-1-2 (2)";
            }
        }

        public override string Slug {
            get {
                return "41212-2";
            }
        }

        /// <summary>
        /// Adjacency lists per slot. Every pair is listed from both ends (ONE lists FOUR and FOUR
        /// lists ONE), giving 19 distinct links, so editing one entry needs the matching edit on
        /// the partner slot. Dictionary.Add throws on a repeated key, so a duplicated slot fails on
        /// the first read of this property, not at compile time.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
            get {
                var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]>();

                links.Add(Squad.FieldSlots.ONE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FOUR
                });
                links.Add(Squad.FieldSlots.TWO, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SIX
                });
                links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.SIX
                });
                links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SEVEN
                });
                // TWO and FIVE have five links each, the most of any slot. FIVE is the only one of
                // the midfield slots TWO, FOUR, FIVE and SIX linked to both EIGHT and NINE.
                links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.NINE
                });
                links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.TEN
                });
                // The back line forms the chain SEVEN, EIGHT, NINE, TEN, and ELEVEN links only to
                // the two middle slots of that chain.
                links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.EIGHT
                });
                links.Add(Squad.FieldSlots.EIGHT, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SEVEN,
                    Squad.FieldSlots.NINE,
                    Squad.FieldSlots.ELEVEN
                });
                links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.TEN,
                    Squad.FieldSlots.ELEVEN
                });
                links.Add(Squad.FieldSlots.TEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.NINE
                });
                links.Add(Squad.FieldSlots.ELEVEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.NINE
                });

                return links;
            }
        }

        /// <summary>
        /// Labels repeat: ONE and THREE are both ST, and EIGHT and NINE are both CB. A label
        /// therefore cannot be mapped back to a single slot.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, string> Positions {
            get {
                var positions = new Dictionary<Squad.FieldSlots, string>();

                positions.Add(Squad.FieldSlots.ONE, "ST");
                positions.Add(Squad.FieldSlots.TWO, "CAM");
                positions.Add(Squad.FieldSlots.THREE, "ST");
                positions.Add(Squad.FieldSlots.FOUR, "CM");
                positions.Add(Squad.FieldSlots.FIVE, "CDM");
                positions.Add(Squad.FieldSlots.SIX, "CM");
                positions.Add(Squad.FieldSlots.SEVEN, "LB");
                positions.Add(Squad.FieldSlots.EIGHT, "CB");
                positions.Add(Squad.FieldSlots.NINE, "CB");
                positions.Add(Squad.FieldSlots.TEN, "RB");
                positions.Add(Squad.FieldSlots.ELEVEN, "GK");

                return positions;
            }
        }

        /// <summary>
        /// In this data the first number runs across the pitch, from 0.1 for LB to 0.9 for RB. The
        /// second grows from front to back, from 0.03 for the strikers to 0.79 for GK. Left and
        /// right slots mirror each other about 0.5, for example ONE at 0.18 and THREE at 0.82 (1 -
        /// 0.18), and central slots sit at 0.5.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, float[]> Offsets {
            get {
                var offsets = new Dictionary<Squad.FieldSlots, float[]>();

                offsets.Add(Squad.FieldSlots.ONE, new float[] { 0.18f, 0.03f });
                offsets.Add(Squad.FieldSlots.TWO, new float[] { 0.5f, 0.15f });
                offsets.Add(Squad.FieldSlots.THREE, new float[] { 0.82f, 0.03f });
                offsets.Add(Squad.FieldSlots.FOUR, new float[] { 0.15f, 0.23f });
                offsets.Add(Squad.FieldSlots.FIVE, new float[] { 0.5f, 0.4f });
                offsets.Add(Squad.FieldSlots.SIX, new float[] { 0.85f, 0.23f });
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
