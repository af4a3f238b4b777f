/*
 * Holds one player card revision as read from the protobuf databases and derives display values
 * from it. These are sums and averages of its stats, its nation, league and club looked up in
 * DataManager's lists, and an image mapping and portrait URL taken from ConfigurationManager's
 * current game version. Every derived property is recomputed on each read, so it follows later
 * changes to those lists or to the current version. The Normalized names carry no ProtoMember, so
 * protobuf neither writes nor reads them.
 */
using System;
using System.Linq;
using ProtoBuf;

namespace Common
{
	/// <summary>
	/// One card revision of a player, as stored in the protobuf databases. Every revision has its
	/// own Id; revisions of the same real player share PlayerId.
	/// </summary>
	[ProtoContract]
	[Serializable]
	public class Player
	{
		/// <summary>
		/// ProtoMember numbers are the field tags in the stored data; renumbering or reusing one
		/// makes existing databases load into the wrong property.
		/// </summary>
		[ProtoMember(1)] public int Id { get; set; }
		[ProtoMember(2)] public int PlayerId { get; set; }
		[ProtoMember(3)] public int RevisionId { get; set; }
		[ProtoMember(4)] public string RevisionType { get; set; }
		[ProtoMember(5)] public string RevisionSource { get; set; }
		[ProtoMember(6)] public string FirstName { get; set; }
		[ProtoMember(7)] public string LastName { get; set; }
		[ProtoMember(8)] public string FullName { get; set; }
		[ProtoMember(9)] public string ShortName { get; set; }
		[ProtoMember(10)] public int NationId { get; set; }
		[ProtoMember(11)] public int LeagueId { get; set; }
		[ProtoMember(12)] public int ClubId { get; set; }
		[ProtoMember(13)] public int Rating { get; set; }
		[ProtoMember(14)] public string Position { get; set; }
		[ProtoMember(15)] public bool Rare { get; set; }
		/// <summary>0 gold, 1 silver, 2 bronze.</summary>
		[ProtoMember(16)] public int Level { get; set; }
		/// <summary>PlayerA, PlayerM, PlayerD or PlayerG.</summary>
		[ProtoMember(17)] public string ItemType { get; set; }
		/// <summary>
		/// The six card attributes; TotalCardStats adds them up.
		/// </summary>
		[ProtoMember(18)] public int Attr1 { get; set; }
		[ProtoMember(19)] public int Attr2 { get; set; }
		[ProtoMember(20)] public int Attr3 { get; set; }
		[ProtoMember(21)] public int Attr4 { get; set; }
		[ProtoMember(22)] public int Attr5 { get; set; }
		[ProtoMember(23)] public int Attr6 { get; set; }
		/// <summary>0 High, 1 Medium, 2 Low.</summary>
		[ProtoMember(24)] public int AttackingWorkRate { get; set; }
		[ProtoMember(25)] public int DefendingWorkRate { get; set; }
		[ProtoMember(26)] public int SkillMoves { get; set; }
		[ProtoMember(27)] public int WeakFoot { get; set; }
		[ProtoMember(28)] public DateTime Birthdate { get; set; }
		[ProtoMember(29)] public int Height { get; set; }
		[ProtoMember(30)] public int BallControl { get; set; }
		[ProtoMember(31)] public int Crossing { get; set; }
		[ProtoMember(32)] public int Curve { get; set; }
		[ProtoMember(33)] public int Dribbling { get; set; }
		[ProtoMember(34)] public int Finishing { get; set; }
		[ProtoMember(35)] public int FreeKickAccuracy { get; set; }
		[ProtoMember(36)] public int HeadingAccuracy { get; set; }
		[ProtoMember(37)] public int LongPassing { get; set; }
		[ProtoMember(38)] public int LongShots { get; set; }
		[ProtoMember(39)] public int Marking { get; set; }
		[ProtoMember(40)] public int Penalties { get; set; }
		[ProtoMember(41)] public int ShortPassing { get; set; }
		[ProtoMember(42)] public int ShotPower { get; set; }
		[ProtoMember(43)] public int SlidingTackle { get; set; }
		[ProtoMember(44)] public int StandingTackle { get; set; }
		[ProtoMember(45)] public int Volleys { get; set; }
		[ProtoMember(46)] public int Acceleration { get; set; }
		[ProtoMember(47)] public int Agility { get; set; }
		[ProtoMember(48)] public int Balance { get; set; }
		[ProtoMember(49)] public int Jumping { get; set; }
		[ProtoMember(50)] public int Reactions { get; set; }
		[ProtoMember(51)] public int Sprintspeed { get; set; }
		[ProtoMember(52)] public int Stamina { get; set; }
		[ProtoMember(53)] public int Strength { get; set; }
		[ProtoMember(54)] public int Aggression { get; set; }
		[ProtoMember(55)] public int Positioning { get; set; }
		[ProtoMember(56)] public int Interceptions { get; set; }
		[ProtoMember(57)] public int Vision { get; set; }
		[ProtoMember(58)] public int VoteSum { get; set; }
		/// <summary>Snapshot prices; Squad overwrites them with the price service's answer.</summary>
		[ProtoMember(59)] public int PSPrice { get; set; }
		[ProtoMember(60)] public int XBPrice { get; set; }

		public string NormalizedFirstName { get; set; }
		public string NormalizedLastName { get; set; }
		public string NormalizedFullName { get; set; }
		public string NormalizedShortName { get; set; }

		/// <summary>
		/// Each read scans DataManager.Nations again and gives null when no nation has this id;
		/// League and Club behave the same way.
		/// </summary>
		public Nation Nation { get { return DataManager.Nations.FirstOrDefault(n => n.Id == NationId); } }
		public League League { get { return DataManager.Leagues.FirstOrDefault(l => l.Id == LeagueId); } }
		public Club Club { get { return DataManager.Clubs.FirstOrDefault(c => c.Id == ClubId); } }

		public bool IsGoalKeeper()
		{
			return Position == "GK";
		}

		/// <summary>
		/// For attributes 80, 70, 60, 75, 85 and 40 this gives 410.
		/// </summary>
		public int TotalCardStats { get { return Attr1 + Attr2 + Attr3 + Attr4 + Attr5 + Attr6; } }

		public int TotalInGameStats {
			get {
				// Adds 28 in-game stats; Birthdate, Height, the work rates, SkillMoves and
				// WeakFoot are left out.
				return BallControl + Crossing + Curve + Dribbling + Finishing + FreeKickAccuracy + HeadingAccuracy
					+ LongPassing + LongShots + Marking + Penalties + ShortPassing + ShotPower + SlidingTackle
					+ StandingTackle + Volleys + Acceleration + Agility + Balance + Jumping + Reactions + Sprintspeed
					+ Stamina + Strength + Aggression + Positioning + Interceptions + Vision;
			}
		}

		// The composite ratings are the average of the in-game stats each role rests on.
		public int AttackerStats { get { return Average(Finishing, ShotPower, LongShots, Positioning, Volleys); } }
		public int CreatorStats { get { return Average(Vision, ShortPassing, LongPassing, Crossing, Curve, BallControl); } }
		public int DefenderStats { get { return Average(Marking, StandingTackle, SlidingTackle, Interceptions, HeadingAccuracy); } }
		public int BeastStats { get { return Average(Strength, Stamina, Aggression, Jumping); } }
		/// <summary>
		/// HeadingAccuracy, Jumping and Strength also feed other composites, so these ratings
		/// overlap.
		/// </summary>
		public int HeadingStats { get { return Average(HeadingAccuracy, Jumping, Strength); } }

		static int Average(params int[] stats)
		{
			// Integer division truncates. Strength 80, Stamina 75, Aggression 70 and Jumping 76
			// sum to 301, and 301 / 4 gives 75 rather than 75.25. Every caller here passes at
			// least three values, so Length is never zero.
			return stats.Sum() / stats.Length;
		}

		/// <summary>
		/// The first image mapping of the current game version whose set criteria all match this
		/// card; a mapping with no criteria matches every card.
		/// </summary>
		ConfigurationManager.PlayerImageMapping ImageMapping {
			get {
				// A null criterion matches any value, and the first match wins, so a general
				// mapping listed before a specific one hides it. For example, a mapping with only
				// Rare true and Level 0 matches every rare gold card, whatever its revision.
				// RevisionIdGreaterThan is strict: with 100, revision 100 fails and 101 matches.
				return ConfigurationManager.CurrentGameVersion.PlayerImageMappings.FirstOrDefault(m =>
					(m.RevisionType == null || m.RevisionType == RevisionType)
					&& (m.RevisionSource == null || m.RevisionSource == RevisionSource)
					&& (m.RevisionId == null || m.RevisionId == RevisionId)
					&& (m.RevisionIdGreaterThan == null || RevisionId > m.RevisionIdGreaterThan)
					&& (m.Rare == null || m.Rare == Rare)
					&& (m.Level == null || m.Level == Level));
			}
		}

		public string LevelImageName {
			get {
				// Read once into a local so the search over the mappings runs a single time; null
				// when no mapping matches.
				var mapping = ImageMapping;
				return mapping == null ? null : mapping.Name;
			}
		}

		public Tuple<Android.Graphics.Color, Android.Graphics.Color> RevisionColor {
			get {
				var mapping = ImageMapping;
				// Null rather than a default pair when nothing matches, so callers must check
				// before reading Item1 or Item2.
				return mapping == null ? null : Tuple.Create(mapping.SquareBackgroundColor, mapping.SquareTextColor);
			}
		}

		/// <summary>Portraits are shared by every revision of a player.</summary>
		public string PortraitImageURL {
			// Plain concatenation: with PlayerId 20801 the result is the base URL followed
			// directly by 20801.png, so the base must carry its own trailing slash.
			get { return ConfigurationManager.CurrentGameVersion.PlayerPortraitBaseUrl + PlayerId + ".png"; }
		}
	}
}
