// Server stand-in: the state of every site the app talks to, seeded from seed.json, and the
// answers computed from it and the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServerStandIn
{
	/// <summary>
	/// Keeps in memory the users, sessions, votes, comments, squads, ranked-player rows, news items
	/// and prices read once from a seed JSON file, and answers each Request by its host and path
	/// from that state. Handle holds one lock for the whole request, so the handlers share these
	/// lists without further locking, and while Failing is set every host answers 500 before any
	/// routing. Signing in by form post creates a random session id that later requests present as
	/// the sessionid cookie; posts that change votes, comments or squads need that session, while
	/// reads and report saves do not. Answers are compact JSON, plain text, an RSS document or file
	/// bytes from Files, and unknown paths get a JSON error with status 404.
	/// </summary>
	public class Site
	{
		class User { public int Id, Karma; public string Username, Password, Type; public DateTime Joined, LastLogin; }
		class Vote { public int User, ContentType, ObjectId, Direction; }
		class Squad { public int Pk, User, VoteBase, UpVotes; public string Name, Formation; public DateTime Created; public string[] Players = new string[11], Positions = new string[11]; }

		const int PageSize = 10;
		readonly object gate = new object();
		readonly List<User> users = new List<User>();
		readonly Dictionary<string, int> sessions = new Dictionary<string, int>();
		readonly List<Vote> votes = new List<Vote>();
		readonly List<JObject> comments = new List<JObject>();
		readonly List<Squad> squads = new List<Squad>();
		readonly List<JObject> nexus = new List<JObject>();
		readonly List<JObject> news = new List<JObject>();
		readonly Dictionary<int, int[]> prices = new Dictionary<int, int[]>();

		/// <summary>The folder the CDN and image hosts serve files from.</summary>
		public string Files { get; set; }
		/// <summary>While set, every request answers 500, as a server that is down.</summary>
		public bool Failing { get; set; }
		public List<string> PushRegistrations { get; } = new List<string>();

		public Site(string seedPath, string files)
		{
			Files = files;
			var seed = JObject.Parse(File.ReadAllText(seedPath));
			var now = DateTime.Now;
			foreach (var u in seed["users"])
				users.Add(new User { Id = (int)u["id"], Username = (string)u["username"], Password = (string)u["password"], Type = (string)u["type_display"], Joined = (DateTime)u["date_joined"], LastLogin = (DateTime)u["date_joined"], Karma = (int)u["karma"] });
			foreach (string line in seed["squads"]) {
				var f = line.Split(' ');
				var squad = new Squad { Pk = int.Parse(f[0]), User = int.Parse(f[1]), Name = f[2].Replace('_', ' '), Formation = f[3], Created = now.AddHours(-int.Parse(f[4])), VoteBase = int.Parse(f[5]), UpVotes = int.Parse(f[6]) };
				for (int i = 0; i < 11; i++) {
					var card = f[7 + i].Split(':');
					squad.Players[i] = card[0];
					squad.Positions[i] = card[1];
				}
				squads.Add(squad);
			}
			foreach (JObject c in seed["comments"]) {
				foreach (var key in new[] { "spam", "deleted", "moderated" })
					c[key] = false;
				c["parent"] = c["parent"] ?? JValue.CreateNull();
				c["moderated_by"] = JValue.CreateNull();
				comments.Add(c);
			}
			votes.AddRange(seed["votes"].ToObject<List<JObject>>().Select(v => new Vote { User = (int)v["user"], ContentType = (int)v["content_type"], ObjectId = (int)v["object_id"], Direction = (int)v["direction"] }));
			var columns = ((string)seed["nexus_columns"]).Split(' ');
			foreach (string line in seed["nexus"]) {
				var player = new JObject();
				var values = line.Split(' ');
				for (int i = 0; i < columns.Length; i++) {
					int number;
					if (columns[i] == "last_activity_hours")
						player["last_activity"] = int.Parse(values[i]) * 3600;
					else
						player[columns[i]] = int.TryParse(values[i], out number) ? (JToken)number : values[i];
				}
				nexus.Add(player);
			}
			news.AddRange(seed["news"].Cast<JObject>());
			foreach (var p in (JObject)seed["prices"])
				prices[int.Parse(p.Key)] = p.Value.ToObject<int[]>();
		}

		public Response Handle(Request request)
		{
			lock (gate) {
				if (Failing)
					return Error("The server is unavailable.", 500);
				switch (request.Host) {
				case "www.alvenix.com":
					return request.Path.StartsWith("/nexus/api/") ? Nexus(request) : Alvenix(request);
				case "www.squadsite.example":
					return SquadSite(request);
				case "news.newssite.example":
					return request.Path == "/posts.rss" ? Response.Text(Rss(), "application/rss+xml") : NotFound();
				case "prices.pricesite.example":
					return Price(request);
				case "push.service.example":
					if (request.Method != "POST" || !request.Path.EndsWith("/register_device/"))
						return NotFound();
					PushRegistrations.Add(request.Path + "?" + request.Query);
					return Response.Text("{\"registered\": true}");
				case "cdn.squadbase.example":
					return request.Path.StartsWith("/static/mobile/") ? FileAt(request.Path.Substring("/static/mobile/".Length)) : NotFound();
				case "images.squadbase.example":
					return FileAt("images" + request.Path);
				default:
					return NotFound();
				}
			}
		}

		User SignedIn(Request request)
		{
			int id;
			var session = request.Cookie("sessionid");
			return session != null && sessions.TryGetValue(session, out id) ? users.First(u => u.Id == id) : null;
		}

		Response Alvenix(Request request)
		{
			var path = request.Path;
			var query = request.QueryValues;
			var form = request.Form;
			var user = SignedIn(request);
			if (request.Method == "POST" && path == "/accounts/login/") {
				string name, password;
				var match = users.FirstOrDefault(u => form.TryGetValue("username", out name) && form.TryGetValue("password", out password) && u.Username.Equals(name, StringComparison.OrdinalIgnoreCase) && u.Password == password);
				if (match == null)
					return Response.Text("<html><body><form method=\"post\">Please enter a correct username and password.</form></body></html>", "text/html");
				var session = Guid.NewGuid().ToString("N");
				sessions[session] = match.Id;
				match.LastLogin = DateTime.Now;
				var redirect = new Response { Status = 302, ContentType = "text/html" };
				redirect.Headers.Add("Location: /");
				redirect.Headers.Add("Set-Cookie: sessionid=" + session + "; Path=/; HttpOnly");
				return redirect;
			}
			if (path == "/logout/") {
				string session;
				if (query.TryGetValue("sessionid", out session))
					sessions.Remove(session);
				var redirect = new Response { Status = 302, ContentType = "text/html" };
				redirect.Headers.Add("Location: /");
				return redirect;
			}
			if (path.StartsWith("/api/users/profile/")) {
				var profile = users.FirstOrDefault(u => u.Username.Equals(path.Substring("/api/users/profile/".Length).TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
				return profile == null ? NotFound() : Json(Profile(profile));
			}
			if (path == "/api/users/username/") {
				var named = users.FirstOrDefault(u => query.ContainsKey("id") && u.Id.ToString() == query["id"]);
				return named == null ? NotFound() : Json(new JObject { ["username"] = named.Username });
			}
			if (path == "/api/votes/sum/")
				return Response.Text(VoteSum(Number(query, "content_type_id"), Number(query, "object_id")).ToString(), "text/plain");
			if (path == "/api/comments/")
				return Json(new JArray(Thread(Number(query, "content_type_id"), Number(query, "object_id"), null)));
			if (request.Method != "POST")
				return NotFound();
			if (path == "/api/reports/save/") {
				int type = Number(form, "report_type");
				if (type < 0 || type > 2 || Number(form, "object_id") < 0)
					return Response.Text("false", status: 400);
				return Response.Text("true");
			}
			if (user == null)
				return Error("You must be signed in to do that.", 403);
			if (path == "/api/votes/vote/") {
				int direction = Number(form, "direction"), contentType = Number(form, "content_type_id"), objectId = Number(form, "object_id");
				if (direction != 0 && direction != 1)
					return Error("Unknown vote direction.", 400);
				votes.RemoveAll(v => v.User == user.Id && v.ContentType == contentType && v.ObjectId == objectId);
				votes.Add(new Vote { User = user.Id, ContentType = contentType, ObjectId = objectId, Direction = direction });
				return Success("Your vote has been saved.");
			}
			if (path == "/api/comments/save/") {
				string content;
				if (!form.TryGetValue("content", out content) || string.IsNullOrWhiteSpace(content))
					return Error("Your comment is empty.", 400);
				comments.Add(new JObject {
					["id"] = comments.Count == 0 ? 1 : comments.Max(c => (int)c["id"]) + 1, ["user"] = user.Id, ["content_type"] = Number(form, "content_type_id"),
					["object_id"] = Number(form, "object_id"), ["content"] = content.Trim(), ["vote_sum"] = 0, ["indent"] = 0, ["parent"] = JValue.CreateNull(),
					["spam"] = false, ["deleted"] = false, ["moderated"] = false, ["moderated_by"] = JValue.CreateNull()
				});
				return Success("Your comment has been posted.");
			}
			if (path == "/api/squads/save/") {
				string name, formation;
				if (!form.TryGetValue("name", out name) || string.IsNullOrWhiteSpace(name) || !form.TryGetValue("formation", out formation) || formation == "")
					return Error("A squad needs a name and a formation.", 400);
				var squad = new Squad { Pk = squads.Max(s => s.Pk) + 1, User = user.Id, Name = name.Trim(), Formation = formation, Created = DateTime.Now };
				for (int i = 0; i < 11; i++) {
					form.TryGetValue("field_" + (i + 1) + "_player", out squad.Players[i]);
					form.TryGetValue("field_" + (i + 1) + "_position", out squad.Positions[i]);
				}
				squads.Add(squad);
				return Success("Your squad has been saved.");
			}
			return NotFound();
		}

		JObject Profile(User user)
		{
			var own = comments.Where(c => (int)c["user"] == user.Id).ToList();
			int karma = own.Sum(c => (int)c["vote_sum"]);
			return new JObject {
				["id"] = user.Id, ["username"] = user.Username, ["type_display"] = user.Type, ["date_joined"] = user.Joined, ["last_login"] = user.LastLogin,
				["ut_fut15_squads_count"] = squads.Count(s => s.User == user.Id), ["ut_fut14_squads_count"] = 0, ["ut_fut13_squads_count"] = 0,
				["comments_count"] = own.Count, ["lifetime_karma"] = user.Karma + karma, ["current_karma"] = karma, ["comments"] = new JArray(own)
			};
		}

		/// <summary>The votes on an object; a squad (content type 12) also counts those it was seeded with.</summary>
		int VoteSum(int contentType, int objectId)
		{
			var squad = contentType == 12 ? squads.FirstOrDefault(s => s.Pk == objectId) : null;
			return (squad == null ? 0 : squad.VoteBase) + votes.Where(v => v.ContentType == contentType && v.ObjectId == objectId).Sum(v => v.Direction == 0 ? 1 : -1);
		}

		/// <summary>The comments on an object, each followed by its replies.</summary>
		IEnumerable<JObject> Thread(int contentType, int objectId, int? parent)
		{
			foreach (var c in comments.Where(c => (int)c["content_type"] == contentType && (int)c["object_id"] == objectId && (int?)c["parent"] == parent)) {
				yield return c;
				foreach (var reply in Thread(contentType, objectId, (int)c["id"]))
					yield return reply;
			}
		}

		Response SquadSite(Request request)
		{
			var segments = request.Path.Trim('/').Split('/');
			IEnumerable<Squad> chosen;
			if (segments.Length == 4 && segments[1] == "users" && segments[3] == "squads") {
				var owner = users.FirstOrDefault(u => u.Username.Equals(WebUtility.UrlDecode(segments[2]), StringComparison.OrdinalIgnoreCase));
				if (owner == null)
					return NotFound();
				chosen = squads.Where(s => s.User == owner.Id).OrderByDescending(s => s.Created);
			} else if (segments.Length > 3 && segments[1] == "squads" && segments[segments.Length - 1] == "vote_sum") {
				var days = new Dictionary<string, double> { { "today", 1 }, { "this_week", 7 }, { "this_month", 30 }, { "all_time", double.MaxValue } };
				double within;
				if (!days.TryGetValue(segments[segments.Length - 2], out within))
					return NotFound();
				chosen = squads.Where(s => (DateTime.Now - s.Created).TotalDays <= within).OrderByDescending(s => VoteSum(12, s.Pk));
			} else {
				return NotFound();
			}
			return Json(new JArray(chosen.Select(s => {
				var fields = new JObject {
					["name"] = s.Name, ["user"] = s.User, ["formation"] = s.Formation, ["created"] = s.Created.ToString("yyyy-MM-ddTHH:mm:ss"),
					["vote_sum"] = VoteSum(12, s.Pk), ["up_votes"] = s.UpVotes + votes.Count(v => v.ContentType == 12 && v.ObjectId == s.Pk && v.Direction == 0),
					["comment_sum"] = comments.Count(c => (int)c["content_type"] == 12 && (int)c["object_id"] == s.Pk)
				};
				for (int i = 0; i < 11; i++) {
					int id;
					fields["field_" + (i + 1) + "_player"] = int.TryParse(s.Players[i], out id) ? (JToken)id : JValue.CreateNull();
					fields["field_" + (i + 1) + "_position"] = s.Positions[i];
				}
				return new JObject { ["pk"] = s.Pk, ["model"] = "squads.squad", ["fields"] = fields };
			})));
		}

		/// <summary>A Nexus player with the ranks of the moment and the platform rank.</summary>
		JObject Ranked(JObject player)
		{
			var ranked = (JObject)player.DeepClone();
			int rating = (int)player["overall_rating"];
			ranked["overall_rank_ovr"] = nexus.Count(p => (int)p["overall_rating"] > rating) + 1;
			ranked["overall_rank_plt"] = nexus.Count(p => (string)p["player_platform"] == (string)player["player_platform"] && (int)p["overall_rating"] > rating) + 1;
			return ranked;
		}

		Response Nexus(Request request)
		{
			var query = request.QueryValues;
			var segments = request.Path.Trim('/').Split('/');
			if (segments.Length == 3 && segments[2] == "players") {
				string platform, name;
				var found = nexus.Where(p => !query.TryGetValue("player_platform", out platform) || (string)p["player_platform"] == platform)
					.Where(p => !query.TryGetValue("player_name", out name) || ((string)p["player_name"]).Equals(name, StringComparison.OrdinalIgnoreCase))
					.OrderByDescending(p => (int)p["overall_rating"]).ToList();
				int page = Math.Max(1, Number(query, "page"));
				JToken next = JValue.CreateNull();
				if (page * PageSize < found.Count) {
					query["page"] = (page + 1).ToString();
					next = "http://www.alvenix.com/nexus/api/players?" + string.Join("&", query.Select(q => Uri.EscapeDataString(q.Key) + "=" + Uri.EscapeDataString(q.Value)));
				}
				return Json(new JObject {
					["count"] = found.Count, ["next"] = next, ["previous"] = JValue.CreateNull(),
					["results"] = new JArray(found.Skip((page - 1) * PageSize).Take(PageSize).Select(Ranked))
				});
			}
			if (segments.Length == 5 && segments[2] == "compare") {
				var pair = new[] { segments[3], segments[4] }.Select(n => nexus.FirstOrDefault(p => ((string)p["player_name"]).Equals(WebUtility.UrlDecode(n), StringComparison.OrdinalIgnoreCase))).ToList();
				if (pair.Contains(null))
					return NotFound();
				return Json(new JObject { ["p1"] = Comparable(Ranked(pair[0])), ["p2"] = Comparable(Ranked(pair[1])) });
			}
			return NotFound();
		}

		static JObject Comparable(JObject p)
		{
			float wins = (int)p["wins"], losses = (int)p["losses"], draws = (int)p["draws"], games = Math.Max(1, wins + losses + draws);
			float scored = (int)p["goals_scored"], allowed = (int)p["goals_against"], seasons = Math.Max(1, (int)p["seasons_played"]);
			return new JObject {
				["overall_rating"] = p["overall_rating"], ["overall_rank_ovr"] = p["overall_rank_ovr"], ["overall_rank_plt"] = p["overall_rank_plt"],
				["wins"] = p["wins"], ["losses"] = p["losses"], ["draws"] = p["draws"], ["games_played"] = (int)(wins + losses + draws),
				["win_percent_100"] = wins / games * 100, ["avg_points"] = (3 * wins + draws) / games,
				["avg_goals_scored"] = scored / games, ["avg_goals_allowed"] = allowed / games, ["avg_goal_diff"] = (scored - allowed) / games,
				["goal_ratio"] = scored / Math.Max(1, allowed), ["pass_success"] = p["pass_success"], ["avg_possession"] = p["average_possession"],
				["seasons_played"] = p["seasons_played"], ["titles_won"] = p["titles_won"], ["title_percent_100"] = (int)p["titles_won"] / seasons * 100,
				["best_points"] = p["best_points"], ["best_division"] = p["best_division"]
			};
		}

		string Rss()
		{
			var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<rss version=\"2.0\"><channel><title>News</title>\n");
			foreach (var item in news)
				xml.AppendFormat("<item author=\"{0}\" image=\"{1}\"><title>{2}</title><link>{3}</link><pubDate>{4}</pubDate></item>\n",
					SecurityElement.Escape((string)item["author"]), SecurityElement.Escape((string)item["image"]), SecurityElement.Escape((string)item["title"]),
					SecurityElement.Escape((string)item["link"]), DateTime.UtcNow.AddHours(-(int)item["age_hours"]).ToString("r"));
			return xml.Append("</channel></rss>\n").ToString();
		}

		Response Price(Request request)
		{
			var segments = request.Path.Trim('/').Split('/');
			int id;
			int[] lowest;
			if (segments.Length != 3 || segments[1] != "players" || !int.TryParse(segments[2], out id) || !prices.TryGetValue(id, out lowest))
				return NotFound();
			// The price band runs from 70% to 150% of the lowest price, in steps of 50, in whole numbers.
			Func<int, int, int> band = (price, percent) => price * percent / 5000 * 50;
			return Json(new JObject { ["data"] = new JObject { ["live"] = new JObject { ["fifa_app"] = new JObject {
				["ps_lowest_price"] = lowest[0], ["xb_lowest_price"] = lowest[1],
				["ps_band_min"] = band(lowest[0], 70), ["ps_band_max"] = band(lowest[0], 150),
				["xb_band_min"] = band(lowest[1], 70), ["xb_band_max"] = band(lowest[1], 150)
			} } } });
		}

		Response FileAt(string relative)
		{
			var path = Path.GetFullPath(Path.Combine(Files, relative));
			if (!path.StartsWith(Path.GetFullPath(Files)) || !File.Exists(path))
				return NotFound();
			return new Response { ContentType = path.EndsWith(".json") ? "application/json" : path.EndsWith(".png") ? "image/png" : "application/octet-stream", Body = File.ReadAllBytes(path) };
		}

		static int Number(Dictionary<string, string> values, string key)
		{
			string text;
			int number;
			return values.TryGetValue(key, out text) && int.TryParse(text, out number) ? number : -1;
		}

		static Response Json(JToken body)
		{
			return Response.Text(body.ToString(Formatting.None));
		}

		static Response Success(string message)
		{
			return Json(new JObject { ["type"] = "success", ["message"] = message });
		}

		static Response Error(string message, int status)
		{
			return Response.Text(new JObject { ["type"] = "error", ["message"] = message }.ToString(Formatting.None), status: status);
		}

		static Response NotFound()
		{
			return Error("Not found.", 404);
		}
	}
}
