/*
 * Models a football squad of eleven field slots and seven bench slots, built either from a
 * Formation passed to the constructor or from JSON whose "fields" record is unpacked by the Fields
 * setter. Unpacking resolves player ids against DataManager.Players, picks a Formation from its
 * code string and then recomputes chemistry. Each slot's chemistry comes from how the player's
 * played position fits the formation's position for that slot, plus nation, league and club
 * matches with the players in the slots the formation links to it; the squad total is capped at
 * 100. SetPlayer and SetPlayerPosition change slots and recompute chemistry unless told to skip,
 * and three events report formation, per-slot and total chemistry changes. Rating, price and
 * average properties are derived from the current slots on every read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using PriceService;

namespace Common
{
    /// <summary>
    /// Opt-in serialization means Json.NET reads and writes only the members marked with
    /// JsonProperty, Id from "pk" and Fields from "fields"; every other value is derived from
    /// Fields or set at run time.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Squad
    {
        /// <summary>
        /// Nothing in this class assigns Id; it gets its value only through JSON deserialization
        /// via the attribute.
        /// </summary>
        [JsonProperty("pk")]
        public int Id { get; private set; }

        /// <summary>
        /// The setter is the only place User, UpVotes, CommentSum, VoteSum and Created get values,
        /// since their own setters are private. Assigning it replaces the formation, all eleven
        /// field slots and the chemistry, but leaves the bench untouched.
        /// </summary>
        [JsonProperty("fields")]
        public SquadFields Fields
        {
            get
            {
                return _Fields;
            }
            set
            {
                // The raw record is kept as given and nothing writes back into it, so after later
                // SetPlayer or SetPlayerPosition calls it no longer matches Field.
                _Fields = value;
                this.User = _Fields.User;
                this.Name = _Fields.Name;
                this.UpVotes = _Fields.UpVotes;
                this.CommentSum = _Fields.CommentSum;
                this.VoteSum = _Fields.VoteSum;
                // DateTime.Parse uses the current culture and throws on a null or unparsable
                // string, which stops the setter after the scalar copies but before the formation
                // and slots are set.
                this.Created = DateTime.Parse(_Fields.Created);

                // The formation must be chosen before the slots are rebuilt because
                // CalculateChemistry reads its Positions and Links. A suffix such as "-2" selects
                // a variant class of the same shape; any unknown code, null included, reaches the
                // default case. Each assignment goes through the Formation property and raises
                // FormationUpdated.
                switch (_Fields.Formation)
                {
                case "3412":
                    this.Formation = new Formation3412();

                    break;
                case "3421":
                    this.Formation = new Formation3421();

                    break;
                case "343":
                    this.Formation = new Formation343();

                    break;
                case "352":
                    this.Formation = new Formation352();

                    break;
                case "41212":
                    this.Formation = new Formation41212();

                    break;
                case "41212-2":
                    this.Formation = new Formation41212Two(); 

                    break;
                case "4141":
                    this.Formation = new Formation4141();

                    break;
                case "4231":
                    this.Formation = new Formation4231();

                    break;
                case "4231-2":
                    this.Formation = new Formation4231Two();

                    break;
                case "4222":
                    this.Formation = new Formation4222();

                    break;
                case "4312":
                    this.Formation = new Formation4312();

                    break;
                case "4321":
                    this.Formation = new Formation4321();

                    break;
                case "433":
                    this.Formation = new Formation433();
                                
                    break;
                case "433-2":
                    this.Formation = new Formation433Two();

                    break;
                case "433-3":
                    this.Formation = new Formation433Three();

                    break;
                case "433-4":
                    this.Formation = new Formation433Four();

                    break;
                case "433-5":
                    this.Formation = new Formation433Five();

                    break;
                case "4411":
                    this.Formation = new Formation4411();

                    break;
                case "442":
                    this.Formation = new Formation442();

                    break;
                case "442-2":
                    this.Formation = new Formation442Two();

                    break;
                case "451":
                    this.Formation = new Formation451();

                    break;
                case "451-2":
                    this.Formation = new Formation451Two();

                    break;
                case "5212":
                    this.Formation = new Formation5212();

                    break;
                case "5221":
                    this.Formation = new Formation5221();

                    break;
                case "532":
                    this.Formation = new Formation532();

                    break;
                default:
                    // Fallback to a default formation if the current formation cannot be found.
                    this.Formation = new Formation3412();

                    break;
                }

                // Each slot is rebuilt from the matching FieldN player id and FieldN position; an
                // id not found in DataManager.Players leaves Player null, which all later code
                // treats as an empty slot. Chemistry starts at 0 and is filled in by
                // CalculateChemistry. Field must already hold a dictionary, and only the
                // constructor creates one.
                this.Field[FieldSlots.ONE] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field1Player),
                    Position = _Fields.Field1Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.TWO] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field2Player),
                    Position = _Fields.Field2Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.THREE] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field3Player),
                    Position = _Fields.Field3Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.FOUR] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field4Player),
                    Position = _Fields.Field4Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.FIVE] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field5Player),
                    Position = _Fields.Field5Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.SIX] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field6Player),
                    Position = _Fields.Field6Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.SEVEN] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field7Player),
                    Position = _Fields.Field7Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.EIGHT] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field8Player),
                    Position = _Fields.Field8Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.NINE] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field9Player),
                    Position = _Fields.Field9Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.TEN] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field10Player),
                    Position = _Fields.Field10Position,
                    Chemistry = 0
                };

                this.Field[FieldSlots.ELEVEN] = new FieldPlayer()
                {
                    Player = DataManager.Players.FirstOrDefault(p => p.Id == _Fields.Field11Player),
                    Position = _Fields.Field11Position,
                    Chemistry = 0
                };

                // Raises FieldPlayerUpdated for every slot, but unlike SetPlayer it never raises
                // ChemistryUpdated, even when the total changes.
                this.CalculateChemistry();
            }
        }

        /// <summary>
        /// Keyed by the formation's position for a slot; a player whose played position is in the
        /// listed array earns position bonus 2 in CalculateChemistry. The lists are not symmetric:
        /// a CAM player in a CF slot earns 2, because CF lists CAM, but in an ST slot the same
        /// player gets -4, because ST lists only CF and UnrelatedPositions["ST"] holds only LF and
        /// RF. GK and CB have no key here.
        /// </summary>
        private static readonly Dictionary<string, string[]> RelatedPositions = new Dictionary <string, string[]> 
        {
            { "ST", new string[] { "CF" } },
            { "CF", new string[] { "CAM", "ST" } },
            { "LF", new string[] { "LW" } },
            { "RF", new string[] { "RW" } },
            { "LW", new string[] { "LM", "LF" } },
            { "RW", new string[] { "RM", "RF" } },
            { "LM", new string[] { "LW" } },
            { "RM", new string[] { "RW" } },
            { "CAM", new string[] { "CF", "CM" } },
            { "CM", new string[] { "CAM", "CDM" } },
            { "CDM", new string[] { "CM" } },
            { "LB", new string[] { "LWB" } },
            { "LWB", new string[] { "LB" } },
            { "RB", new string[] { "RWB" } },
            { "RWB", new string[] { "RB" } }
        };

        /// <summary>
        /// Checked only after the exact and related tests fail; a listed position gives bonus 0,
        /// and a position in neither table gives -4. Example: an LM player in an LF slot scores 0.
        /// GK has no key, so a GK slot scores 3 for an exact match and -4 for anything else.
        /// </summary>
        private static readonly Dictionary<string, string[]> UnrelatedPositions = new Dictionary<string, string[]>
        {
            { "LF", new string[] { "ST", "CF", "RF", "LM" } },
            { "RF", new string[] { "ST", "CF", "LF", "RM" } },
            { "ST", new string[] { "LF", "RF" } },
            { "CF", new string[] { "LF", "RF" } },
            { "LW", new string[] { "RW", "LWB" } },
            { "RW", new string[] { "LW", "RWB" } },
            { "RM", new string[] { "RF", "CM", "RB", "LM", "RWB" } },
            { "LM", new string[] { "LF", "CM", "LB", "LWB", "RM" } },
            { "CAM", new string[] { "CDM" } },
            { "CM", new string[] { "LM", "RM" } },
            { "CDM", new string[] { "CB", "CAM" } },
            { "RB", new string[] { "RM", "CB", "LB", "RWB" } },
            { "LB", new string[] { "LM", "CB", "RB", "LWB" } },
            { "LWB", new string[] { "LM", "LW", "RWB" } },
            { "RWB", new string[] { "RM", "RW", "LWB" } },
            { "CB", new string[] { "RB", "LB", "CDM" } }
        };

        /// <summary>
        /// Keyed by the player's own Position and used by SetPlayer to decide whether the player
        /// may take the slot's formation position; each list includes its key. It is wider than
        /// RelatedPositions, e.g. an ST player may take a CDM slot and then scores the exact-match
        /// bonus. A player Position that is not a key makes SetPlayer throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, string[]> AllRelatedPositions = new Dictionary <string, string[]>
        {
            { "ST", new string[] { "ST", "CF", "CM", "CAM", "CDM" } },
            { "LF", new string[] { "LF", "LM", "LW" } },
            { "CF", new string[] { "CF", "ST", "CM", "CAM", "CDM" } },
            { "RF", new string[] { "RF", "RW", "RM" } },
            { "LW", new string[] { "LW", "LM", "LF" } },
            { "RW", new string[] { "RW", "RM", "RF" } },
            { "CM", new string[] { "CM", "CDM", "CAM", "CF", "ST" } },
            { "CAM", new string[] { "CAM", "CM", "CDM", "CF", "ST" } },
            { "CDM", new string[] { "CDM", "CM", "CAM", "CF", "ST" } },
            { "LM", new string[] { "LM", "LW", "LF" } },
            { "RM", new string[] { "RM", "RW", "RF" } },
            { "RB", new string[] { "RB", "RWB" } },
            { "LB", new string[] { "LB", "LWB" } },
            { "LWB", new string[] { "LWB", "LB" } },
            { "RWB", new string[] { "RWB", "RB" } },
            { "CB", new string[] { "CB" } },
            { "GK", new string[] { "GK" } }
        };

        /// <summary>
        /// Holds the record last assigned through Fields; a squad that only went through the
        /// constructor keeps null here.
        /// </summary>
        private SquadFields _Fields;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _User;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _UpVotes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _CommentSum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _VoteSum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _Created;

        /// <summary>
        /// The formation's Positions and Links must contain every slot that can hold a player,
        /// because SetPlayer and CalculateChemistry index them directly by slot.
        /// </summary>
        private Formation _Formation;

        /// <summary>
        /// Sum of the per-slot chemistry values, capped at 100; besides the constructor, only
        /// CalculateChemistry assigns it, though the field is public.
        /// </summary>
        public int Chemistry;
        /// <summary>
        /// The constructor creates all eleven keys and this class only replaces values, never
        /// removes keys, which every direct Field[slot] lookup relies on. Values are structs, so a
        /// change means reading the slot, editing the copy and storing it back.
        /// </summary>
        public Dictionary<FieldSlots, FieldPlayer> Field;
        /// <summary>
        /// Only Rating reads the bench, and nothing in this class places a player there.
        /// </summary>
        public Dictionary<BenchSlots, BenchPlayer> Bench;

        /// <summary>
        /// Every slot starts as a default struct (null Player and Position, Chemistry 0) so that
        /// slot lookups never miss. The formation is set last through the property, which raises
        /// FormationUpdated before any caller can have subscribed. Chemistry is not recalculated
        /// here; with every slot empty the total is 0 anyway.
        /// </summary>
        public Squad(Formation formation)
        {
            this.Chemistry = 0;

            this.Field = new Dictionary<FieldSlots, FieldPlayer>() 
            { 
                { FieldSlots.ONE, new FieldPlayer() },
                { FieldSlots.TWO, new FieldPlayer() },
                { FieldSlots.THREE, new FieldPlayer() },
                { FieldSlots.FOUR, new FieldPlayer() },
                { FieldSlots.FIVE, new FieldPlayer() },
                { FieldSlots.SIX, new FieldPlayer() },
                { FieldSlots.SEVEN, new FieldPlayer() },
                { FieldSlots.EIGHT, new FieldPlayer() },
                { FieldSlots.NINE, new FieldPlayer() },
                { FieldSlots.TEN, new FieldPlayer() },
                { FieldSlots.ELEVEN, new FieldPlayer() }
            };

            this.Bench = new Dictionary<BenchSlots, BenchPlayer>()
            {
                { BenchSlots.ONE, new BenchPlayer() },
                { BenchSlots.TWO, new BenchPlayer() },
                { BenchSlots.THREE, new BenchPlayer() },
                { BenchSlots.FOUR, new BenchPlayer() },
                { BenchSlots.FIVE, new BenchPlayer() },
                { BenchSlots.SIX, new BenchPlayer() },
                { BenchSlots.SEVEN, new BenchPlayer() }
            };

            this.Formation = formation;
        }

        /// <summary>
        /// Copied from Fields; it stays null for a squad built only with the constructor.
        /// </summary>
        public int? User
        {
            get
            {
                return _User;
            }
            private set
            {
                _User = value;
            }
        }

        /// <summary>
        /// Unlike the other copied values this setter is public, and a change made here does not
        /// reach Fields.
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public int UpVotes
        {
            get
            {
                return _UpVotes;
            }
            private set
            {
                _UpVotes = value;
            }
        }

        public int CommentSum
        {
            get
            {
                return _CommentSum;
            }
            private set
            {
                _CommentSum = value;
            }
        }

        public int VoteSum
        {
            get
            {
                return _VoteSum;
            }
            private set
            {
                _VoteSum = value;
            }
        }

        public DateTime Created
        {
            get
            {
                return _Created;
            }
            private set
            {
                _Created = value;
            }
        }

        /// <summary>
        /// Every assignment raises FormationUpdated, even for the same instance. Chemistry and each
        /// slot's Position are left as they were until the next recalculation, which SetPlayer,
        /// SetPlayerPosition or assigning Fields performs.
        /// </summary>
        public Formation Formation
        {
            get
            {
                return _Formation;
            }
            set
            {
                _Formation = value;
                this.OnFormationUpdated(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Derived on every read from all field and bench slots; players rated at or below the
        /// floored mean add nothing to the points.
        /// </summary>
        public int Rating
        {
            get
            {
                int points = 0;
                // Divides by 18, the eleven field plus seven bench slots, however many are filled,
                // so empty slots count as zeros. Example: eleven field players rated 80 and an
                // empty bench give floor(880 / 18) = 48.
                int average = (int)Math.Floor(((double)this.Field.Values.Where(fp => fp.Player != null).Sum(fp => fp.Player.Rating) 
                    + (double)this.Bench.Values.Where(bp => bp.Player != null).Sum(bp => bp.Player.Rating)) / 18);

                foreach (FieldPlayer fp in this.Field.Values)
                {
                    if (fp.Player != null && fp.Player.Rating > average)
                    {
                        points += fp.Player.Rating - average;
                    }
                }

                foreach (BenchPlayer bp in this.Bench.Values)
                {
                    if (bp.Player != null && bp.Player.Rating > average)
                    {
                        // Bench players count half their excess, floored per player: 85 against a
                        // mean of 80 adds floor(5 / 2) = 2.
                        points += (int)Math.Floor((double)(bp.Player.Rating - average) / 2);
                    }
                }

                // Continuing the example above, each field player exceeds 48 by 32, so 11 × 32 =
                // 352 points and floor(352 / 18) = 19.
                return (int)Math.Floor((double)points / 18);
            }
        }

        /// <summary>
        /// Maps Rating onto half-star bands, from 0.5 for 56 or less to 5 for 80 or more; e.g. 65
        /// gives 2.5 and 70 gives 3.5. Rating is read once into a local, so every band test uses
        /// the same value.
        /// </summary>
        public float StarRating
        {
            get
            {
                int rating = this.Rating;

                if (rating <= 56)
                {
                    return 0.5f;
                }
                else if (rating >= 57 && rating <= 59)
                {
                    return 1;
                }
                else if (rating >= 60 && rating <= 61)
                {
                    return 1.5f;
                }
                else if (rating >= 62 && rating <= 63)
                {
                    return 2;
                }
                else if (rating >= 64 && rating <= 65)
                {
                    return 2.5f;
                }
                else if (rating >= 66 && rating <= 69)
                {
                    return 3;
                }
                else if (rating >= 70 && rating <= 73)
                {
                    return 3.5f;
                }
                else if (rating >= 74 && rating <= 76)
                {
                    return 4;
                }
                else if (rating >= 77 && rating <= 79)
                {
                    return 4.5f;
                }
                else if (rating >= 80)
                {
                    return 5;
                }
                else
                {
                    return 0f;
                }
            }
        }

        /// <summary>
        /// Sums the prices already stored on field players only; the bench is excluded, nothing is
        /// fetched here, and an empty field gives 0.
        /// </summary>
        public int PSPrice
        {
            get
            {
                return this.Field.Values.Where(fp => fp.Player != null).Sum(fp => fp.Player.PSPrice);
            }
        }

        /// <summary>
        /// Same as PSPrice, over the stored XBPrice values.
        /// </summary>
        public int XBPrice
        {
            get
            {
                return this.Field.Values.Where(fp => fp.Player != null).Sum(fp => fp.Player.XBPrice);
            }
        }

        /// <summary>
        /// Visits field slots in FieldSlots order, fetches each player's price, writes the
        /// PlayStation lowest price onto that slot's Player and finally returns PSPrice. A missing
        /// response, Data or Live block sets that player's price to 0 instead of failing. An
        /// exception from PriceClient ends the loop and leaves earlier players already updated;
        /// bench players are never priced.
        /// </summary>
        public async Task<int> GetSquadPlaystationPrice()
        {
            foreach (FieldSlots slot in Squad.GetFieldSlotEnumerable())
            {
                FieldPlayer fieldPlayer = this.Field[slot];

                if (fieldPlayer.Player != null)
                {

                    // Each request is awaited before the next starts, so eleven filled slots mean
                    // eleven round trips in sequence.
                    var res = await PriceClient.GetPlayerPrice(fieldPlayer.Player.Id);

                    if (res == null || res.Data == null || res.Data.Live == null)
                    {
                        // A price of 0 here means no live data, and the player then adds nothing
                        // to the sum.
                        fieldPlayer.Player.PSPrice = 0;
                    }
                    else
                    {
                        fieldPlayer.Player.PSPrice = res.Data.Live.FifaApp.PSLowestPrice;
                    }
                }
            }

            return this.PSPrice;
        }

        /// <summary>
        /// Mirrors GetSquadPlaystationPrice but stores XBLowestPrice into XBPrice; it makes its own
        /// requests, so calling both methods fetches each player twice.
        /// </summary>
        public async Task<int> GetSquadXboxPrice()
        {
            foreach (FieldSlots slot in Squad.GetFieldSlotEnumerable())
            {
                FieldPlayer fieldPlayer = this.Field[slot];

                if (fieldPlayer.Player != null)
                {
                    var res = await PriceClient.GetPlayerPrice(fieldPlayer.Player.Id);

                    if (res == null || res.Data == null || res.Data.Live == null)
                    {
                        fieldPlayer.Player.XBPrice = 0;
                    }
                    else
                    {
                        fieldPlayer.Player.XBPrice = res.Data.Live.FifaApp.XBLowestPrice;
                    }
                }
            }

            return this.XBPrice;
        }

        /// <summary>
        /// Classifies each slot by the formation's position for it, not by the player's played
        /// Position; a CB placed in a formation ST slot counts toward attack. Returns the truncated
        /// integer mean of the filled matching slots, or 0 when none match: ratings 85 and 82 give
        /// 167 / 2 = 83.
        /// </summary>
        public int AttackPositionsAverageRating
        {
            get
            {
                int sum = 0;
                int count = 0;

                foreach (KeyValuePair<FieldSlots, string> p in this.Formation.Positions)
                {
                    if (this.Field[p.Key].Player != null)
                    {
                        if (new string[] { "ST", "CF", "LW", "LF", "RW", "RF" }.Contains(p.Value))
                        {
                            count++;

                            sum += this.Field[p.Key].Player.Rating;
                        }
                    }
                }

                return count == 0 ? 0 : sum / count;
            }
        }

        /// <summary>
        /// Same method over the midfield set; LW and RW count toward attack, not here.
        /// </summary>
        public int MidfieldPositionsAverageRating
        {
            get
            {
                int sum = 0;
                int count = 0;

                foreach (KeyValuePair<FieldSlots, string> p in this.Formation.Positions)
                {
                    if (this.Field[p.Key].Player != null)
                    {
                        if (new string[] { "CAM", "CM", "CDM", "LM", "RM" }.Contains(p.Value))
                        {
                            count++;

                            sum += this.Field[p.Key].Player.Rating;
                        }
                    }
                }

                return count == 0 ? 0 : sum / count;
            }
        }

        /// <summary>
        /// Same method over the defensive set, which also counts the GK slot.
        /// </summary>
        public int DefensePositionsAverageRating
        {
            get
            {
                int sum = 0;
                int count = 0;

                foreach (KeyValuePair<FieldSlots, string> p in this.Formation.Positions)
                {
                    if (this.Field[p.Key].Player != null)
                    {
                        if (new string[] { "CB", "LWB", "LB", "RWB", "RB", "GK" }.Contains(p.Value))
                        {
                            count++;

                            sum += this.Field[p.Key].Player.Rating;
                        }
                    }
                }

                return count == 0 ? 0 : sum / count;
            }
        }

        /// <summary>
        /// Truncated integer mean of Attr1 over filled field slots only; the Any check returns 0
        /// for an empty field instead of dividing by zero. Example: 90, 85 and 70 give 245 / 3 =
        /// 81.
        /// </summary>
        public int AveragePace
        {
            get
            {
                var players = this.Field.Values.Where(fp => fp.Player != null);

                return !players.Any() ? 0 : players.Sum(fp => fp.Player.Attr1) / players.Count();
            }
        }

        /// <summary>
        /// Same as AveragePace, using Attr2.
        /// </summary>
        public int AverageShooting
        {
            get
            {
                var players = this.Field.Values.Where(fp => fp.Player != null);

                return !players.Any() ? 0 : players.Sum(fp => fp.Player.Attr2) / players.Count();
            }
        }

        /// <summary>
        /// Same as AveragePace, using Attr3.
        /// </summary>
        public int AveragePassing
        {
            get
            {
                var players = this.Field.Values.Where(fp => fp.Player != null);

                return !players.Any() ? 0 : players.Sum(fp => fp.Player.Attr3) / players.Count();
            }
        }

        /// <summary>
        /// Same as AveragePace, using Attr4.
        /// </summary>
        public int AverageDribbling
        {
            get
            {
                var players = this.Field.Values.Where(fp => fp.Player != null);

                return !players.Any() ? 0 : players.Sum(fp => fp.Player.Attr4) / players.Count();
            }
        }

        /// <summary>
        /// Same as AveragePace, using Attr5.
        /// </summary>
        public int AverageDefending
        {
            get
            {
                var players = this.Field.Values.Where(fp => fp.Player != null);

                return !players.Any() ? 0 : players.Sum(fp => fp.Player.Attr5) / players.Count();
            }
        }

        /// <summary>
        /// Same as AveragePace, using Attr6.
        /// </summary>
        public int AveragePhysical
        {
            get
            {
                var players = this.Field.Values.Where(fp => fp.Player != null);

                return !players.Any() ? 0 : players.Sum(fp => fp.Player.Attr6) / players.Count();
            }
        }

        /// <summary>
        /// Raised by CalculateChemistry once for every slot on each recalculation, whether or not
        /// that slot changed.
        /// </summary>
        public event EventHandler<FieldPlayerUpdatedEventArgs> FieldPlayerUpdated;
        /// <summary>
        /// Raised only by SetPlayer and SetPlayerPosition, and only when the capped total differs
        /// from its value before the recalculation.
        /// </summary>
        public event EventHandler ChemistryUpdated;
        /// <summary>
        /// Raised on every Formation assignment, including those made by the constructor and by the
        /// Fields setter.
        /// </summary>
        public event EventHandler FormationUpdated;

        private void OnFieldPlayerUpdated(FieldPlayerUpdatedEventArgs e) 
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot lead to invoking null; the other two
            // raisers use the same pattern.
            var handler = this.FieldPlayerUpdated;
            if (handler != null) handler(this, e);
        }

        private void OnChemistryUpdated(EventArgs e)
        {
            var handler = this.ChemistryUpdated;
            if (handler != null) handler(this, e);
        }
 
        private void OnFormationUpdated(EventArgs e)
        {
            var handler = this.FormationUpdated;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Does nothing when the slot's current Player compares equal to the new one. Passing null
        /// empties the slot but leaves its previous Position in place. Otherwise an explicit
        /// position wins; without one, the player takes the slot's formation position if
        /// AllRelatedPositions for his own Position lists it, else he keeps his own Position.
        /// Example: an LW player in an LM slot plays LM, but in an ST slot he stays LW, which
        /// CalculateChemistry scores -4.
        /// </summary>
        public void SetPlayer(FieldSlots slot, Player player, string position = null, bool skipChemistryCalculation = false)
        {
            if (this.Field[slot].Player != player)
            {
                FieldPlayer fieldPlayer = this.Field[slot];

                fieldPlayer.Player = player;

                if (player != null)
                {
                    if (position != null)
                    {
                        fieldPlayer.Position = position;

                    }
                    else
                    {
                        string formationPosition = this.Formation.Positions[slot];

                        // Throws KeyNotFoundException when player.Position is not a key of
                        // AllRelatedPositions.
                        if (Squad.AllRelatedPositions[player.Position].Contains(formationPosition))
                        {
                            fieldPlayer.Position = formationPosition;
                        }
                        else
                        {
                            fieldPlayer.Position = player.Position;

                        }
                    }
                }

                // FieldPlayer is a struct, so the edits above changed only a local copy; storing
                // it back is what makes them visible in Field.
                this.Field[slot] = fieldPlayer;

                // Skipping lets a caller place several players and pay for a single recalculation;
                // until a later call without the flag, every slot's chemistry and the total still
                // reflect the old lineup, and no events are raised.
                if (!skipChemistryCalculation)
                {
                    int before = this.Chemistry;

                    this.CalculateChemistry();

                    // Only the total is compared, so a lineup change that shifts individual slots
                    // but keeps the same total raises no ChemistryUpdated, though
                    // FieldPlayerUpdated has already fired for every slot.
                    if (before != this.Chemistry)
                    {
                        this.OnChemistryUpdated(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the played position of an occupied slot only; an empty slot is ignored, so a
        /// position cannot be set before a player arrives. Any string is accepted, and one found in
        /// neither position table scores -4. The struct write-back and the recalculation follow the
        /// same rules as SetPlayer.
        /// </summary>
        public void SetPlayerPosition(FieldSlots slot, string position, bool skipChemistryCalculation = false)
        {
            if (this.Field[slot].Player != null)
            {
                FieldPlayer fieldPlayer = this.Field[slot];
                fieldPlayer.Position = position;

                this.Field[slot] = fieldPlayer;

                if (!skipChemistryCalculation)
                {
                    int before = this.Chemistry;

                    this.CalculateChemistry();

                    if (before != this.Chemistry)
                    {
                        this.OnChemistryUpdated(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Scores every slot from scratch, then writes the scores back, raises FieldPlayerUpdated
        /// per slot and sets the capped total. A slot's score is its position bonus plus its link
        /// bonus, clamped to 1..10, except 0 for an empty slot or for an off position with no link
        /// bonus. Examples: an exact position (3) with a link ratio of 2.0 gets 7, for 10; a
        /// related position (2) with ratio 0.5 gets 3, for 5; an off position with ratio 1.0 gives
        /// -4 + 6 = 2.
        /// </summary>
        protected void CalculateChemistry()
        {
            Dictionary<FieldSlots, int> chemistryValues = new Dictionary<FieldSlots, int>();

            foreach (FieldSlots slot in Enum.GetValues(typeof(FieldSlots)).Cast<FieldSlots>())
            {
                FieldPlayer fieldPlayer = this.Field[slot];


                // Empty slots score 0 here and are also skipped as link partners below.
                if (fieldPlayer.Player == null)
                {
                    chemistryValues.Add(slot, 0);

                    continue;
                }

                string playerPosition = fieldPlayer.Position;
                string slotPosition = this.Formation.Positions[slot];

                // The tests run in order: exact match, then RelatedPositions, then
                // UnrelatedPositions, each keyed by the slot's formation position; the ContainsKey
                // checks cover slots such as GK that have no key in a table.
                int positionBonus;

                if (playerPosition == slotPosition)
                {
                    positionBonus = 3;
                }
                else if (Squad.RelatedPositions.ContainsKey(slotPosition) && Squad.RelatedPositions[slotPosition].Contains(playerPosition))
                {
                    positionBonus = 2;
                }
                else if (Squad.UnrelatedPositions.ContainsKey(slotPosition) && Squad.UnrelatedPositions[slotPosition].Contains(playerPosition))
                {
                    positionBonus = 0;
                }
                else
                {
                    positionBonus = -4;
                }

                int bondLinkBonus = 0;
                int linkedPlayersCount = 0;

                // Each occupied neighbour counts once in linkedPlayersCount and adds up to three
                // bonds, one each for matching nation, league and club ids; a null nation, league
                // or club on either side never matches.
                foreach (FieldSlots s in this.Formation.Links[slot])
                {
                    var fp = this.Field[s];
 
                    if (fp.Player == null)
                    {
                        continue;
                    }

                    linkedPlayersCount++;

                    if (fieldPlayer.Player.Nation != null && fp.Player.Nation != null && fieldPlayer.Player.Nation.Id == fp.Player.Nation.Id)
                    {
                        bondLinkBonus++;
                    }

                    if (fieldPlayer.Player.League != null && fp.Player.League != null && fieldPlayer.Player.League.Id == fp.Player.League.Id)
                    {
                        bondLinkBonus++;
                    }

                    if (fieldPlayer.Player.Club != null && fp.Player.Club != null && fieldPlayer.Player.Club.Id == fp.Player.Club.Id)
                    {
                        bondLinkBonus++;
                    }
                }

                int linkBonus = 0;

                // A positive bondLinkBonus implies at least one occupied neighbour, so the ratios
                // below never divide by zero. Above 1.6 gives 7 only when the position bonus is
                // not negative, so an off-position player falls through to 6; at least 1.0 gives
                // 6; above 0.32 gives 3; anything lower gives 0. Example: 1 bond over 3 neighbours
                // is 0.333 and gives 3, while 1 over 4 is 0.25 and gives 0.
                if (bondLinkBonus > 0)
                {
                    if ((float)bondLinkBonus / linkedPlayersCount > 1.6f && positionBonus >= 0)
                    {
                        linkBonus = 7;
                    }
                    else if ((float)bondLinkBonus / linkedPlayersCount >= 1.0f)
                    {
                        linkBonus = 6;
                    }
                    else if ((float)bondLinkBonus / linkedPlayersCount > 0.32)
                    {
                        linkBonus = 3;
                    }
                }

                // A player in an unrelated position has his link bonus capped at 5, so his score
                // tops out at 5.
                if (positionBonus == 0 && linkBonus > 5)
                {
                    linkBonus = 5;
                }

                int fieldPlayerChemistry = positionBonus + linkBonus;

                // The largest possible sum, 3 + 7, is exactly 10; at the low end, an off-position
                // player with link bonus 3 sums to -1 and is raised to 1.
                if (fieldPlayerChemistry > 10)
                {
                    fieldPlayerChemistry = 10;
                }
                else if (fieldPlayerChemistry < 1)
                {
                    fieldPlayerChemistry = 1;
                }

                // Runs after the clamp, so an off-position player with no link bonus ends at 0
                // instead of the floor of 1; with any link bonus he keeps at least 1.
                if (positionBonus == -4 && linkBonus == 0)
                {
                    fieldPlayerChemistry = 0;
                }

                chemistryValues.Add(slot, fieldPlayerChemistry);
            }

            // Scores are applied only after every slot has been scored, in FieldSlots order, and
            // each slot is stored back as a struct copy and announced even when its value did not
            // change.
            foreach (KeyValuePair<FieldSlots, int> k in chemistryValues)
            {
                FieldPlayer fieldPlayer = this.Field[k.Key];
                fieldPlayer.Chemistry = k.Value;
                this.Field[k.Key] = fieldPlayer;

                // Needed to correctly update each player chemistry value in formation fragment list.
                this.OnFieldPlayerUpdated(new FieldPlayerUpdatedEventArgs(k.Key, fieldPlayer));
            }

            // Eleven slots at up to 10 each can sum to 110, which the cap below limits to 100.
            int totalChemistry = this.Field.Values.Sum(fp => fp.Chemistry);

            this.Chemistry = totalChemistry > 100 ? 100 : totalChemistry;
        }

        /// <summary>
        /// Carries the slot and a copy of its FieldPlayer struct made when the event was raised, so
        /// later edits to Field do not show up in it; its setters are public, and changing them
        /// does not affect the squad.
        /// </summary>
        public class FieldPlayerUpdatedEventArgs : EventArgs
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private FieldSlots _Slot;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private FieldPlayer _FieldPlayer;

            public FieldPlayerUpdatedEventArgs(FieldSlots slot, FieldPlayer fieldPlayer)
            {
                this.Slot = slot;
                this.FieldPlayer = fieldPlayer;
            }

            public FieldSlots Slot
            {
                get
                {
                    return _Slot;
                }
                set
                {
                    _Slot = value;
                }
            }

            public FieldPlayer FieldPlayer
            {
                get
                {
                    return _FieldPlayer;
                }
                set
                {
                    _FieldPlayer = value;
                }
            }
        }

        /// <summary>
        /// Yields ONE through ELEVEN in declaration order, which is the order the price methods
        /// visit the slots.
        /// </summary>
        public static IEnumerable<FieldSlots> GetFieldSlotEnumerable()
        {
            return Enum.GetValues(typeof(FieldSlots)).Cast<FieldSlots>();
        }

        /// <summary>
        /// Keys for Field and for the formation's Positions and Links; the constructor creates one
        /// Field entry for each of these eleven values.
        /// </summary>
        public enum FieldSlots
        {
            ONE,
            TWO,
            THREE,
            FOUR,
            FIVE,
            SIX,
            SEVEN,
            EIGHT,
            NINE,
            TEN,
            ELEVEN
        }

        /// <summary>
        /// Seven bench keys; together with the eleven field slots they give the 18 that Rating
        /// divides by.
        /// </summary>
        public enum BenchSlots
        {
            ONE,
            TWO,
            THREE,
            FOUR,
            FIVE,
            SIX,
            SEVEN
        }

        /// <summary>
        /// A mutable struct, so Field[slot] returns a copy and edits take effect only when stored
        /// back. Position is the played position and may differ from Player.Position; Chemistry
        /// holds the slot score from CalculateChemistry, 0 to 10.
        /// </summary>
        public struct FieldPlayer
        {
            public Player Player;
            public int Chemistry;
            public string Position;
        }

        /// <summary>
        /// Rating reads only Player from these entries, and treats an entry with a null Player as
        /// empty.
        /// </summary>
        public struct BenchPlayer
        {
            public BenchSlots Slot;
            public Player Player;
        }
    }
}
