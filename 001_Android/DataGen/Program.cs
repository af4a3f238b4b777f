/*
 * Reads players.txt, builds one Player per data line from its rating, position group and id, and
 * writes three files into Assets. Players split at rating 80 into two protobuf databases, and only
 * the top one carries the club, league and nation lists. Cards rated 65 or more also get pack
 * weights, saved with BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Common;
using ProtoBuf;

// Builds database_top.bin, database_bottom.bin and player_weights.bin from players.txt. The
// stats are worked out from each card's rating and position, the same way on every run.
var here = Path.GetDirectoryName(Path.GetFullPath("001_Android/DataGen/players.txt"));
// here is resolved against the working directory, so the tool has to run from the folder that
// holds 001_Android.
var assets = Path.Combine(here, "..", "Assets");

var nations = new[] { "Avaland", "Borvia", "Corland", "Dunmark", "Estoria" }
	.Select((name, i) => new Nation { Id = i + 1, Name = name }).ToList();
var leagues = new[] { "Premier Division", "Liga Borvia", "Corland Serie" }
	.Select((name, i) => new League { Id = i + 1, Name = name }).ToList();
// Ids are the 1-based array positions; players get LeagueId (club + 1) / 2, so clubs 1–2 fall in
// league 1, 3–4 in 2 and 5–6 in 3.
var clubs = new[] { "Northbridge FC", "Eastport United", "Real Montaro", "Atletico Vessa", "Corvale AC", "Sporting Lume" }
	.Select((name, i) => new Club { Id = i + 1, Name = name }).ToList();

var attackers = new[] { "ST", "LF", "CF", "RF", "LW", "RW" };
var midfielders = new[] { "CM", "CAM", "CDM", "LM", "RM" };
var players = new List<Player>();
// Fields, split on single spaces: 0 id, 1 player id, 2 revision id, 3 revision type or "-", 4–6
// names, 7 nation, 8 club, 9 rating, 10 position, 11 rare flag "1"; fewer than 12 fields throws.
foreach (var line in File.ReadAllLines(Path.Combine(here, "players.txt")).Where(l => l.Length > 0 && l[0] != '#')) {
	var f = line.Split(' ');
	int id = int.Parse(f[0]), rating = int.Parse(f[9]), club = int.Parse(f[8]);
	string position = f[10];
	// Any position not GK and in neither list, such as CB or LB, counts as a defender.
	string kind = position == "GK" ? "G" : attackers.Contains(position) ? "A" : midfielders.Contains(position) ? "M" : "D";
	// A stat is the rating moved by the position's strength in it and a small fixed jitter.
	Func<int, int, int> stat = (seed, bias) => Math.Max(20, Math.Min(99, rating + bias + (id * 31 + seed * 17) % 11 - 5));
	// Example: attacker with id 10, rating 80, Finishing seed 5 gives jitter 395 % 11 - 5 = +5, so
	// 80 + 4 + 5 = 89, then kept within 20..99.
	int att = kind == "A" ? 4 : kind == "M" ? 0 : -20, mid = kind == "M" ? 4 : -4, def = kind == "D" ? 4 : kind == "M" ? -10 : -35;
	// Level is 0 from 75, 1 from 65, else 2; rating 80 prices at 100 * 1000 = 100,000 PS and
	// 90,000 Xbox; work rates stay 0..2 and the day 28 or below.
	var p = new Player {
		Id = id, PlayerId = int.Parse(f[1]), RevisionId = int.Parse(f[2]), RevisionType = f[3] == "-" ? null : f[3],
		FirstName = f[4], LastName = f[5], FullName = f[4] + " " + f[5], ShortName = f[6],
		NationId = int.Parse(f[7]), ClubId = club, LeagueId = (club + 1) / 2, Rating = rating, Position = position,
		Rare = f[11] == "1", Level = rating >= 75 ? 0 : rating >= 65 ? 1 : 2, ItemType = "Player" + kind,
		AttackingWorkRate = id % 3, DefendingWorkRate = (id + 1) % 3, SkillMoves = 1 + id % 5, WeakFoot = 1 + id * 7 % 5,
		Birthdate = new DateTime(1984 + id % 14, 1 + id % 12, 1 + id % 28, 0, 0, 0, DateTimeKind.Utc), Height = 168 + id * 7 % 27,
		BallControl = stat(1, mid), Crossing = stat(2, mid - 2), Curve = stat(3, mid - 4), Dribbling = stat(4, att),
		Finishing = stat(5, att), FreeKickAccuracy = stat(6, mid - 8), HeadingAccuracy = stat(7, def / 2),
		LongPassing = stat(8, mid - 2), LongShots = stat(9, att - 2), Marking = stat(10, def), Penalties = stat(11, att - 6),
		ShortPassing = stat(12, mid), ShotPower = stat(13, att), SlidingTackle = stat(14, def), StandingTackle = stat(15, def),
		Volleys = stat(16, att - 4), Acceleration = stat(17, 0), Agility = stat(18, 0), Balance = stat(19, -2),
		Jumping = stat(20, -4), Reactions = stat(21, 0), Sprintspeed = stat(22, 0), Stamina = stat(23, -2),
		Strength = stat(24, -2), Aggression = stat(25, def / 3), Positioning = stat(26, att), Interceptions = stat(27, def),
		Vision = stat(28, mid), VoteSum = id * 13 % 50,
		PSPrice = rating >= 75 ? (rating - 70) * (rating - 70) * 1000 : 250, XBPrice = rating >= 75 ? (rating - 70) * (rating - 70) * 900 : 200
	};
	// The six summaries average stats set in the initializer, so they follow it; integer division
	// truncates, e.g. 81 and 84 give 82.
	p.Attr1 = (p.Acceleration + p.Sprintspeed) / 2;
	p.Attr2 = (p.Finishing + p.ShotPower + p.LongShots) / 3;
	p.Attr3 = (p.ShortPassing + p.LongPassing + p.Vision) / 3;
	p.Attr4 = (p.Dribbling + p.BallControl + p.Agility) / 3;
	p.Attr5 = (p.Marking + p.StandingTackle + p.SlidingTackle) / 3;
	p.Attr6 = (p.Strength + p.Stamina + p.Jumping) / 3;
	players.Add(p);
}

// Non-team files store null club, league and nation lists; File.Create overwrites an existing
// file.
void Write(string name, List<Player> cards, bool withTeams)
{
	using (var file = File.Create(Path.Combine(assets, name)))
		Serializer.Serialize(file, new ConfigurationManager.Database {
			Players = cards, Clubs = withTeams ? clubs : null, Leagues = withTeams ? leagues : null, Nations = withTeams ? nations : null
		});
}
Write("database_top.bin", players.Where(p => p.Rating >= 80).ToList(), true);
Write("database_bottom.bin", players.Where(p => p.Rating < 80).ToList(), false);

// Pack weights for every card a pack can hold (silver and gold): rarer and better cards weigh less.
var cards = players.Where(p => p.Rating >= 65).Select(p => new PlayerCard { CardDBID = p.Id, Weight = Math.Max(5, 200 - (p.Rating - 65) * 8) }).ToList();
// Weight 200 - (rating - 65) * 8, at least 5: rating 65 weighs 200, 80 weighs 80, 90 and above 5.
using (var file = File.Create(Path.Combine(assets, "player_weights.bin")))
#pragma warning disable SYSLIB0011
	new BinaryFormatter().Serialize(file, cards);
#pragma warning restore SYSLIB0011
// The first count covers both databases together.
Console.WriteLine("Wrote " + players.Count + " players and " + cards.Count + " pack weights to " + Path.GetFullPath(assets));
