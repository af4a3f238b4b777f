/*
 * Describes the 4-1-4-1 formation as slot links, position labels and offsets, each a Dictionary
 * keyed by the eleven Squad.FieldSlots values. Each getter allocates and fills a new Dictionary
 * per read, so repeated reads cost an allocation each and share no state. The keys are ONE to
 * ELEVEN in all three tables, so a slot taken from one table can be looked up in the others. Name
 * and Slug give the formation's display and dash-free text forms.
 */
using System.Collections.Generic;

namespace Common {
    public class Formation4141 : Formation {
        public Formation4141() : base() {
        }


        #region implemented abstract members of Formation

        public override string Name {
            get {
                return "4-1-4-1";
            }
        }

        public override string Slug {
            get {
                return "4141";
            }
        }

        /// <summary>
        /// Links are listed from both ends of each pair, for example THREE lists EIGHT and EIGHT
        /// lists THREE, giving 20 distinct links. An added or removed link must change both slots'
        /// arrays to keep that. A repeated key in the Add calls throws when the property is read.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links {
            get {
                var links = new Dictionary<Squad.FieldSlots, Squad.FieldSlots[]>();

                // ONE is the only slot in front and links to all four midfield slots, TWO to FIVE.
                links.Add(Squad.FieldSlots.ONE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.FIVE
                });
                links.Add(Squad.FieldSlots.TWO, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.SEVEN
                });
                links.Add(Squad.FieldSlots.THREE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.EIGHT
                });
                links.Add(Squad.FieldSlots.FOUR, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FIVE,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.NINE
                });
                links.Add(Squad.FieldSlots.FIVE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.ONE,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.TEN
                });
                // SIX and ELEVEN are the only slots, besides EIGHT and NINE themselves, that link
                // to both EIGHT and NINE.
                links.Add(Squad.FieldSlots.SIX, new Squad.FieldSlots[] {
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.NINE
                });
                // Each full-back links to one wide midfielder and one centre-back: SEVEN to TWO
                // and EIGHT, TEN to FIVE and NINE.
                links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.TWO,
                    Squad.FieldSlots.EIGHT
                });
                links.Add(Squad.FieldSlots.EIGHT, new Squad.FieldSlots[] {
                    Squad.FieldSlots.THREE,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.SEVEN,
                    Squad.FieldSlots.NINE,
                    Squad.FieldSlots.ELEVEN
                });
                links.Add(Squad.FieldSlots.NINE, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FOUR,
                    Squad.FieldSlots.SIX,
                    Squad.FieldSlots.EIGHT,
                    Squad.FieldSlots.TEN,
                    Squad.FieldSlots.ELEVEN
                });
                links.Add(Squad.FieldSlots.TEN, new Squad.FieldSlots[] {
                    Squad.FieldSlots.FIVE,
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
        /// THREE and FOUR share the CM label and EIGHT and NINE share CB, so labels do not identify
        /// slots uniquely.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, string> Positions {
            get {
                var positions = new Dictionary<Squad.FieldSlots, string>();

                positions.Add(Squad.FieldSlots.ONE, "ST");
                positions.Add(Squad.FieldSlots.TWO, "LM");
                positions.Add(Squad.FieldSlots.THREE, "CM");
                positions.Add(Squad.FieldSlots.FOUR, "CM");
                positions.Add(Squad.FieldSlots.FIVE, "RM");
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
        /// Values pair as across and depth: LB is at 0.1 and RB at 0.9 across, and ST at depth 0.05
        /// with GK at 0.79. SIX is numbered after THREE and FOUR but sits slightly behind them (0.3
        /// against 0.27). The wide slots TWO and FIVE sit ahead of both, at 0.23. Every left value
        /// mirrors a right one about 0.5, for example 0.3 and 0.7.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, float[]> Offsets {
            get {
                var offsets = new Dictionary<Squad.FieldSlots, float[]>();

                offsets.Add(Squad.FieldSlots.ONE, new float[] { 0.5f, 0.05f });
                offsets.Add(Squad.FieldSlots.TWO, new float[] { 0.1f, 0.23f });
                offsets.Add(Squad.FieldSlots.THREE, new float[] { 0.3f, 0.27f });
                offsets.Add(Squad.FieldSlots.FOUR, new float[] { 0.7f, 0.27f });
                offsets.Add(Squad.FieldSlots.FIVE, new float[] { 0.9f, 0.23f });
                offsets.Add(Squad.FieldSlots.SIX, new float[] { 0.5f, 0.3f });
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
