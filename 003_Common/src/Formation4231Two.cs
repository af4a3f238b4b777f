/*
 * Describes the second 4-2-3-1 variant as three Dictionary tables keyed by the eleven
 * Squad.FieldSlots values: links, position labels and offsets. Each getter builds a new table on
 * every read, so callers may modify what they get, and no state is kept between reads. Compared
 * with Formation4231, the wide slots TWO and FOUR are labelled LM and RM, sit wider, and each
 * gains a link to the full-back on its side, while FIVE and SIX move inward.
 */
using System.Collections.Generic;

namespace Common {
    public class Formation4231Two : Formation {
        public Formation4231Two() : base() {
        }

        #region implemented abstract members of Formation

        public override string Name {
            get {
                return "4-2-3-1 (2)";
            }
        }

        /// <summary>
        /// The dashes of the name are dropped, and the (2) variant is written as a -2 suffix.
        /// </summary>
        public override string Slug {
            get {
                return "4231-2";
            }
        }

        /// <summary>
        /// Each link is listed from both ends, 20 in all. The two links not found in Formation4231,
        /// TWO to SEVEN and FOUR to TEN, also appear in the partner arrays of SEVEN and TEN. A
        /// repeated key in these Add calls makes the getter throw.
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
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SEVEN
                });
                // THREE keeps five links, the most of any slot, tying ONE to both wide slots and
                // both CDM slots.
                links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SIX
                });
                links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.TEN
                });
                links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.SEVEN,
                    Squad.FieldSlots.EIGHT
                });
                links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[] {
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.NINE,
                    Squad.FieldSlots.TEN
                });
                // SEVEN now has three links, to TWO, FIVE and EIGHT. TEN mirrors it with FOUR, SIX
                // and NINE.
                links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.FIVE,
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
                links.Add(Squad.FieldSlots.TEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FOUR,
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
        /// Labels repeat for FIVE and SIX (CDM) and for EIGHT and NINE (CB), so a label cannot be
        /// mapped back to a single slot.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, string> Positions {
            get {
                var positions = new Dictionary<Squad.FieldSlots, string>();

                positions.Add(Squad.FieldSlots.ONE, "ST");
                positions.Add(Squad.FieldSlots.TWO, "LM");
                positions.Add(Squad.FieldSlots.THREE, "CAM");
                positions.Add(Squad.FieldSlots.FOUR, "RM");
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
        /// Across is first and depth second, as with LB at 0.1 and GK at depth 0.79. TWO and FOUR
        /// sit at 0.1 and 0.9, ahead of THREE (0.17 against 0.27). FIVE and SIX sit at 0.28 and
        /// 0.72 (1 - 0.28), closer to the centre than the 0.1 and 0.9 used in Formation4231.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, float[]> Offsets {
            get {
                var offsets = new Dictionary<Squad.FieldSlots, float[]>();

                offsets.Add(Squad.FieldSlots.ONE, new float[] { 0.5f, 0.01f });
                offsets.Add(Squad.FieldSlots.TWO, new float[] { 0.1f, 0.17f });
                offsets.Add(Squad.FieldSlots.THREE, new float[] { 0.5f, 0.27f });
                offsets.Add(Squad.FieldSlots.FOUR, new float[] { 0.9f, 0.17f });
                offsets.Add(Squad.FieldSlots.FIVE, new float[] { 0.28f, 0.32f });
                offsets.Add(Squad.FieldSlots.SIX, new float[] { 0.72f, 0.32f });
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
