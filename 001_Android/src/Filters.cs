/*
 * Fixed choice lists for the player filter pickers, held as static data. The sort, position and
 * level main lists each pair with a dictionary whose keys are the main entries that act as
 * headings, so those keys must match the main entries' text exactly. The nation and league lists
 * are rebuilt from DataManager on every read, and their detail dictionaries stay empty. The
 * remaining filters are flat lists with no details.
 */
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Android
{
	/// <summary>
	/// The choices of PlayerFilterFragment's pickers. Each list holds the filter's default; an
	/// entry of a main list that has details is a heading, and only its details are stored.
	/// </summary>
	public static class Filters
	{
		/// <summary>
		/// "Rating" has no key in SortSubFilter, so it is picked directly; each other entry here is
		/// a heading.
		/// </summary>
		public static readonly string[] SortMainFilter = { "Rating", "Card Stats", "Skill", "Physical", "Mental", "Other" };

		public static readonly Dictionary<string, string[]> SortSubFilter = new Dictionary<string, string[]> {
			{ "Card Stats", new[] { "Pace", "Shooting", "Passing", "Dribbling", "Defending", "Physical", "Total Stats" } },
			{ "Skill", new[] { "Ball Control", "Crossing", "Curve", "Finishing", "Free Kick Accuracy", "Heading Accuracy", "Long Passing", "Long Shots", "Marking", "Penalties", "Short Passing", "Shot Power", "Sliding Tackle", "Standing Tackle", "Volleys" } },
			{ "Physical", new[] { "Acceleration", "Agility", "Balance", "Jumping", "Reaction Speed", "Sprint Speed", "Stamina", "Strength" } },
			{ "Mental", new[] { "Aggression", "Positioning", "Interceptions", "Vision" } },
			{ "Other", new[] { "Total In-Game Stats", "Likes", "PS3/PS4", "XBox 360/XBox One", "Age", "Height" } }
		};

		/// <summary>
		/// "Groups" and "Positions" are the headings; a group joins its positions with "/".
		/// </summary>
		public static readonly string[] PositionMainFilter = { "Any", "Attackers", "Midfielders", "Defenders", "Goalkeepers", "Groups", "Positions" };

		public static readonly Dictionary<string, string[]> PositionSubFilter = new Dictionary<string, string[]> {
			{ "Groups", new[] { "ST/CF", "CAM/CM/CDM", "LF/LW/LM", "RF/RW/RM", "LB/RB" } },
			{ "Positions", new[] { "ST", "CF", "LF", "RF", "LW", "RW", "CAM", "CM", "CDM", "LM", "RM", "LWB", "RWB", "LB", "RB", "CB", "GK" } }
		};

		/// <summary>
		/// Only "In-Form", "Non In-Form" and "Non-Rare" are headings, each split into gold, silver
		/// and bronze.
		/// </summary>
		public static readonly string[] LevelMainFilter = { "Any", "Gold", "Silver", "Bronze", "Legends", "All IFs", "In-Form", "Non In-Form", "Non-Rare" };

		public static readonly Dictionary<string, string[]> LevelSubFilter = new Dictionary<string, string[]> {
			{ "In-Form", new[] { "IF Gold", "IF Silver", "IF Bronze" } },
			{ "Non In-Form", new[] { "Gold Non In-Form", "Silver Non In-Form", "Bronze Non In-Form" } },
			{ "Non-Rare", new[] { "Gold Non-Rare", "Silver Non-Rare", "Bronze Non-Rare" } }
		};

		/// <summary>"Any" and the nations of the loaded database, by name.</summary>
		public static string[] NationMainFilter {
			// Needs DataManager.Nations loaded; a new array on each read, "Any" first and names in
			// default string order.
			get { return new[] { "Any" }.Concat(DataManager.Nations.Select(n => n.Name).OrderBy(n => n)).ToArray(); }
		}

		/// <summary>
		/// Left empty, so no nation entry opens details.
		/// </summary>
		public static readonly Dictionary<string, string[]> NationSubFilter = new Dictionary<string, string[]>();

		/// <summary>"Any" and the leagues of the loaded database, by name.</summary>
		public static string[] LeagueMainFilter {
			get { return new[] { "Any" }.Concat(DataManager.Leagues.Select(l => l.Name).OrderBy(l => l)).ToArray(); }
		}

		public static readonly Dictionary<string, string[]> LeagueSubFilter = new Dictionary<string, string[]>();

		/// <summary>
		/// After "Any", all nine pairs of High, Medium and Low, in the same "first / second" form
		/// PlayerInfoFragment shows.
		/// </summary>
		public static readonly string[] WorkrateFilter = {
			"Any", "High / High", "High / Medium", "High / Low", "Medium / High", "Medium / Medium", "Medium / Low", "Low / High", "Low / Medium", "Low / Low"
		};

		/// <summary>
		/// Star counts run 5 down to 1, the range the data generator gives skill moves and weak
		/// foot.
		/// </summary>
		public static readonly string[] SkillsFilter = { "Any", "5 Star", "4 Star", "3 Star", "2 Star", "1 Star" };

		public static readonly string[] WeakfootFilter = { "Any", "5 Star", "4 Star", "3 Star", "2 Star", "1 Star" };

		/// <summary>
		/// The last band has no upper bound.
		/// </summary>
		public static readonly string[] PSPriceFilter = { "Any", "0 - 1,000", "1,000 - 5,000", "5,000 - 10,000", "10,000 - 50,000", "50,000 - 100,000", ">100,000" };

		public static readonly string[] XboxPriceFilter = { "Any", "0 - 1,000", "1,000 - 5,000", "5,000 - 10,000", "10,000 - 50,000", "50,000 - 100,000", ">100,000" };
	}
}
