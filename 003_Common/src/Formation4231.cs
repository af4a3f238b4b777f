/*
 * Describes the 4-2-3-1 formation as three tables keyed by the eleven Squad.FieldSlots values:
 * which slots link, the position label of each slot, and its offset pair. Each getter creates and
 * fills a new Dictionary when read, so results are independent copies and nothing is cached. All
 * three tables share the keys ONE to ELEVEN, so any slot can be looked up in each of them.
 */
using System.Collections.Generic;

namespace Common {
    public class Formation4231 : Formation {
        public Formation4231() : base() {
        }


        #region implemented abstract members of Formation

        public override string Name {
            get {
                return "4-2-3-1";
            }
        }

        public override string Slug {
            get {
                return "4231";
            }
        }

        /// <summary>
        /// Links are listed from both ends, 18 in all, and mirror left to right: TWO to FIVE
        /// matches FOUR to SIX, and FIVE to SEVEN and EIGHT matches SIX to TEN and NINE. A repeated
        /// key throws from Dictionary.Add when the property is read.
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
                    Squad.FieldSlots.FIVE
                });
                // THREE is the hub, with five links: the striker ONE, both other CAM slots and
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
                    Squad.FieldSlots.SIX
                });
                // FIVE and SIX are the only links between midfield and defence. FIVE reaches SEVEN
                // and EIGHT, and SIX reaches NINE and TEN.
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
                links.Add(Squad.FieldSlots.SEVEN, new Squad.FieldSlots[] {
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
        /// TWO to FOUR share CAM, FIVE and SIX share CDM, and EIGHT and NINE share CB, so labels
        /// are not unique keys.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, string> Positions {
            get {
                var positions = new Dictionary<Squad.FieldSlots, string>();

                positions.Add(Squad.FieldSlots.ONE, "ST");
                positions.Add(Squad.FieldSlots.TWO, "CAM");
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
        /// The first number is across (LB 0.1, RB 0.9), and the second is depth (ST 0.01, GK 0.79).
        /// THREE shares the CAM label with TWO and FOUR but sits behind them, at 0.27 against 0.17.
        /// The CDM slots FIVE and SIX sit wide at 0.1 and 0.9. Left and right values mirror about
        /// 0.5, for example 0.3 and 0.7.
        /// </summary>
        public override Dictionary<Squad.FieldSlots, float[]> Offsets {
            get {
                var offsets = new Dictionary<Squad.FieldSlots, float[]>();

                offsets.Add(Squad.FieldSlots.ONE, new float[] { 0.5f, 0.01f });
                offsets.Add(Squad.FieldSlots.TWO, new float[] { 0.3f, 0.17f });
                offsets.Add(Squad.FieldSlots.THREE, new float[] { 0.5f, 0.27f });
                offsets.Add(Squad.FieldSlots.FOUR, new float[] { 0.7f, 0.17f });
                offsets.Add(Squad.FieldSlots.FIVE, new float[] { 0.1f, 0.32f });
                offsets.Add(Squad.FieldSlots.SIX, new float[] { 0.9f, 0.32f });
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
