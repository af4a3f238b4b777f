/*
 * Shows the player database as a list that is filtered, sorted and capped at 125 rows, and either
 * opens a detail screen for a tapped player or hands it back to a caller. The chosen filter labels
 * live in _filterState; UpdatePlayerList reads them on a thread-pool thread and builds a lazy LINQ
 * query. It materializes the result and then swaps _players and the adapter's rows together on the
 * UI thread. Refreshes come from resuming, swipe-to-refresh, a 250 ms pause after typing, the
 * DataManager.DatabaseBottomLoaded event, setting LimitedPlayerList and tapping past the end of
 * the list. The filter button opens PlayerFilterFragment, whose event writes a new state
 * dictionary back here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Preferences;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;

using Xamarin;
using System.Timers;
using Android.Util;

using Common;
using Android.Support.V4.App;

namespace Android
{
	public class PlayerListFragment : BaseFragment
	{
		/// <summary>
		/// Keys for the filter dictionaries; each key maps to the label text chosen for that
		/// filter.
		/// </summary>
		public enum Filters
		{
			Sort,
			Position,
			Level,
			Nation,
			League,
			Workrate,
			Skills,
			Weakfoot,
			PlaystationPrice,
			XboxPrice
		}
		/// <summary>
		/// Used in OnCreateView to decide whether every filter is at its default, which picks the
		/// filter icon. UpdatePlayerList compares Skills and Weakfoot with "All" rather than "Any",
		/// but "Any" still filters nothing there because no case matches it.
		/// </summary>
		public static Dictionary<Filters, string> DefaultFilterValues = new Dictionary<Filters, string>()
		{
			{Filters.Sort, "Rating"},
			{Filters.Position, "Any"},
			{Filters.Level, "Any"},
			{Filters.Nation, "Any"},
			{Filters.League, "Any"},
			{Filters.Workrate, "Any"},
			{Filters.Skills , "Any"},
			{Filters.Weakfoot, "Any"},
			{Filters.PlaystationPrice, "Any"},
			{Filters.XboxPrice, "Any"}
		};

		private Android.Widget.ListView _listView;
		private Android.Support.V4.Widget.SwipeRefreshLayout _swipeRefreshLayout;
		/// <summary>
		/// Rows currently shown. OnClickListItem indexes this list, so it is replaced only on the
		/// UI thread, in the same step that hands the rows to the adapter.
		/// </summary>
		private List<Player> _players;
		/// <summary>
		/// When non-null, this list replaces DataManager.Players as the source that filters start
		/// from.
		/// </summary>
		private List<Player> _limitedPlayerList;
		private PlayerListAdapter _playerListAdapter;

		/// <summary>
		/// When set, choosing a row returns the player through this callback instead of opening a
		/// PlayerFragment.
		/// </summary>
		public Action<Common.Player> PlayerSelectedAction;
		private EditText _filterText;
		private ImageButton _filterButton;
		private ImageButton _filterClearButton;

		/// <summary>
		/// Debounces the search box. Its Elapsed handler runs off the UI thread, and
		/// UpdatePlayerList posts all view changes through RunOnUiThread.
		/// </summary>
		System.Timers.Timer _typingTimer;

		bool _firstRun = true;

		/// <summary>
		/// Starts as its own copy of the defaults. FilterClicked's handler replaces it with the
		/// dictionary that PlayerFilterFragment returns.
		/// </summary>
		Dictionary<Filters, string> _filterState = new Dictionary<Filters, string>
		{
			{Filters.Sort, "Rating"},
			{Filters.Position, "Any"},
			{Filters.Level, "Any"},
			{Filters.Nation, "Any"},
			{Filters.League, "Any"},
			{Filters.Workrate, "Any"},
			{Filters.Skills , "Any"},
			{Filters.Weakfoot, "Any"},
			{Filters.PlaystationPrice, "Any"},
			{Filters.XboxPrice, "Any"}
		};

		public PlayerListFragment()
		{
		}

		/// <summary>
		/// Setting a selection callback turns the fragment into a picker; see OnClickListItem.
		/// </summary>
		public PlayerListFragment(Action<Common.Player> playerSelectedAction, List<Player> players = null)
		{
			PlayerSelectedAction = playerSelectedAction;
		}

		public List<Player> LimitedPlayerList
		{
			get { return _limitedPlayerList; }
			// Setting the list, including setting it to null to go back to the full database,
			// immediately starts a refresh.
			set
			{
				_limitedPlayerList = value;
				UpdatePlayerList();
			}
		}

		/// <summary>
		/// Starts _players empty, so the adapter made in OnCreateView shows nothing until the first
		/// UpdatePlayerList completes.
		/// </summary>
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			HasOptionsMenu = true;

			_players = new List<Player>();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			((BaseActivity)Activity).SupportActionBar.Title = "Player List";

			var view = inflater.Inflate(Resource.Layout.fragment_playerlist, container, false);
			_swipeRefreshLayout = view.FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.player_list_swipe_refresh);
			_swipeRefreshLayout.SetColorScheme(Resource.Color.default_green, Resource.Color.primary, Resource.Color.accent, Resource.Color.gray_light);
			// Pulling down reruns the whole filter and sort; the spinner is cleared when that work
			// finishes or fails.
			_swipeRefreshLayout.Refresh += (_, args) => UpdatePlayerList();

			_listView = view.FindViewById<Android.Widget.ListView>(Resource.Id.player_list);
			_listView.ItemClick += OnClickListItem;

			_typingTimer = new System.Timers.Timer();
			_typingTimer.Interval = 250;
			// Stopping the timer inside the handler makes it fire once per pause in typing instead
			// of repeating every 250 ms.
			_typingTimer.Elapsed += delegate
			{
				Log.Debug("aaaalvenix", "Search timer elapsed.");
				_typingTimer.Stop();
				UpdatePlayerList();
			};


			_filterText = view.FindViewById<EditText>(Resource.Id.filter_text);
			// Each keystroke restarts the 250 ms countdown. Typing "mes" quickly therefore gives
			// one refresh, 250 ms after the last key, instead of three. The clear button is shown
			// only while the box holds non-blank text.
			_filterText.TextChanged += delegate
			{
				Log.Debug("aaaalvenix", "Text changed; resetting timer");
				_typingTimer.Stop();
				_typingTimer.Start();

				if (!string.IsNullOrWhiteSpace(_filterText.Text))
					_filterClearButton.Visibility = ViewStates.Visible;
				else
					_filterClearButton.Visibility = ViewStates.Gone;
			};

			_filterButton = view.FindViewById<ImageButton>(Resource.Id.filter_button);
			_filterButton.Click += FilterClicked;

			_filterClearButton = view.FindViewById<ImageButton>(Resource.Id.filter_clear_button);
			_filterClearButton.Click += delegate
			{
				// Clearing the text raises TextChanged, which hides this button and schedules a
				// refresh with no name filter.
				_filterText.Text = string.Empty;
			};

			// The adapter starts with the empty _players list; later refreshes pass it new lists
			// through UpdatePlayers.
			_playerListAdapter = new PlayerListAdapter(Activity, _players);
			_listView.Adapter = _playerListAdapter;


			// The plain icon is used only when all ten filters equal their defaults; any single
			// change, such as Sort set to "Pace", selects the in-use icon. The check runs only
			// when the view is created.
			if (_filterState[Filters.Sort] == DefaultFilterValues[Filters.Sort] &&
				_filterState[Filters.Position] == DefaultFilterValues[Filters.Position] &&
				_filterState[Filters.Level] == DefaultFilterValues[Filters.Level] &&
				_filterState[Filters.Nation] == DefaultFilterValues[Filters.Nation] &&
				_filterState[Filters.League] == DefaultFilterValues[Filters.League] &&
				_filterState[Filters.Workrate] == DefaultFilterValues[Filters.Workrate] &&
				_filterState[Filters.Skills] == DefaultFilterValues[Filters.Skills] &&
				_filterState[Filters.Weakfoot] == DefaultFilterValues[Filters.Weakfoot] &&
				_filterState[Filters.PlaystationPrice] == DefaultFilterValues[Filters.PlaystationPrice] &&
				_filterState[Filters.XboxPrice] == DefaultFilterValues[Filters.XboxPrice])
			{
				_filterButton.SetImageResource(Resource.Drawable.ic_action_filter_navigation);
			}
			else
			{
				_filterButton.SetImageResource(Resource.Drawable.ic_action_filter_inuse);
			}

			var headerBackground = view.FindViewById<LinearLayout>(Resource.Id.player_list_top_left);

			// The "firstRunPlayerList" flag defaults to true, so the help dialog appears the first
			// time the view is created. The flag is then written as false right after Show, so the
			// dialog does not appear again even if the user leaves before dismissing it.
			using (var prefs = PreferenceManager.GetDefaultSharedPreferences(Activity)) {
				var firstRun = prefs.GetBoolean("firstRunPlayerList", true);

				if (firstRun)
				{
					var helpDialog = new Dialog(Activity, Resource.Style.HelpDialogStyle);
					helpDialog.SetContentView(Resource.Layout.help);

					var image = helpDialog.FindViewById<ImageView>(Resource.Id.helpImage);
					image.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.help));
					var layout = (LinearLayout) helpDialog.FindViewById(Resource.Id.helpLayout);
					// Tapping anywhere on the help layout closes the dialog.
					layout.Click += delegate {
						helpDialog.Dismiss();
					};
					helpDialog.Show();

					prefs.Edit().PutBoolean ("firstRunPlayerList", false).Commit ();
				}
			}

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			Log.Debug("aaaalvenix", "PlayerListFragment => OnResume()");

			// Subscribing here and unsubscribing in OnPause keeps exactly one handler attached
			// while the fragment is visible. Each resume also refreshes, which picks up a filter
			// state that changed while the fragment was hidden.
			DataManager.DatabaseBottomLoaded += AddToAdapter;
			UpdatePlayerList();
		}

		public override void OnPause()
		{
			base.OnPause();

			Log.Debug("aaaalvenix", "PlayerListFragment => OnPause()");
			// Without this removal, the next OnResume would add a second handler and each database
			// event would start two refreshes.
			DataManager.DatabaseBottomLoaded -= AddToAdapter;
			// A pending search refresh is dropped; OnResume refreshes the list anyway.
			_typingTimer.Stop();

		}

		void AddToAdapter(object sender, EventArgs e)
		{
			UpdatePlayerList();
		}

		/// <summary>
		/// A position at or past _players.Count has no player behind it, so the list is refreshed
		/// instead of indexing out of range.
		/// </summary>
		void OnClickListItem(object sender, Android.Widget.AdapterView.ItemClickEventArgs args)
		{
			if (args.Position >= _players.Count)
			{
				UpdatePlayerList();
				return;
			}

			var player = _players[args.Position];

			if (PlayerSelectedAction != null)
			{
				// In picker mode this fragment is popped off the back stack before the callback
				// runs, so the caller receives the player after returning to its own screen.
				var activity = Activity as BaseActivity;
				activity.SupportFragmentManager.PopBackStack();
				PlayerSelectedAction(player);
			}
			else
				((MainActivity)Activity).AddFragmentToStack(new PlayerFragment(player.Id), "Player Info");
		}

		void FilterClicked(object sender, EventArgs e)
		{
			var activity = Activity as BaseActivity;
			// The filter screen starts from the current dictionary. The new state takes effect on
			// the next UpdatePlayerList, such as the one OnResume runs.
			var fragment = new PlayerFilterFragment(_filterState);
			fragment.FilterStateUpdated += delegate(object filterSender, PlayerFilterFragment.FilterStateUpdatedEventArgs filterArgs)
			{
				_filterState = filterArgs.FilterState;
			};

			activity.AddFragmentToStack(fragment, "Filter");
		}

		void UpdatePlayerList()
		{
			// The spinner is only switched on if the fragment is still attached to an activity;
			// without one there is no UI thread to post to.
			if (Activity != null)
			{
				Activity.RunOnUiThread(() =>
				{
					_swipeRefreshLayout.Refreshing = true;
				});
			}
				
			// All filtering runs on a pool thread. Each step below only wraps the query in another
			// Where or OrderBy, and nothing is evaluated until ToList near the end.
			ThreadPool.QueueUserWorkItem(o =>
			{
				try
				{
					// Where(p => true) turns the database collection into the lazy sequence that
					// the later steps extend.
					IEnumerable<Player> players = LimitedPlayerList ?? DataManager.Players.Where(p => true);

					// Group labels map to ItemType codes or to sets of positions. Goalkeepers go
					// through IsGoalKeeper. Any other label must equal Position exactly, so "CB"
					// keeps only players whose Position is "CB".
					if (_filterState[Filters.Position] != "Any")
					{
						switch (_filterState[Filters.Position])
						{
							case "Attackers":
								players = players.Where(p => p.ItemType == "PlayerA");
								break;
							case "Midfielders":
								players = players.Where(p => p.ItemType == "PlayerM");
								break;
							case "Defenders":
								players = players.Where(p => p.ItemType == "PlayerD");
								break;
							case "Goalkeepers":
								players = players.Where(p => p.IsGoalKeeper());
								break;
							case "ST/CF":
								players = players.Where(p => p.Position == "ST" || p.Position == "CF");
								break;
							case "CAM/CM/CDM":
								players = players.Where(p => p.Position == "CAM" || p.Position == "CM" || p.Position == "CDM");
								break;
							case "LF/LW/LM":
								players = players.Where(p => p.Position == "LF" || p.Position == "LW" || p.Position == "LM");
								break;
							case "RF/RW/RM":
								players = players.Where(p => p.Position == "RF" || p.Position == "RW" || p.Position == "RM");
								break;
							case "LB/RB":
								players = players.Where(p => p.Position == "LB" || p.Position == "RB");
								break;
							default:
								players = players.Where(p => p.Position == _filterState[Filters.Position]);
								break;
						}
					}

					// Level codes follow the labels: 0 is gold, 1 is silver and 2 is bronze.
					// "Non-Rare" labels also require Rare to be false and RevisionId to be 1. A
					// label with no case here leaves the level unfiltered.
					if (_filterState[Filters.Level] != "Any")
					{
						switch (_filterState[Filters.Level])
						{
							case "Gold":
								players = players.Where(p => p.Level == 0);
								break;
							case "Silver":
								players = players.Where(p => p.Level == 1);
								break;
							case "Bronze":
								players = players.Where(p => p.Level == 2);
								break;
							case "Legends":
								players = players.Where(p => p.RevisionType == "Legend");
								break;
							case "All IFs":
								players = players.Where(p => p.RevisionType == "IF");
								break;
							case "IF Gold":
								players = players.Where(p => p.Level == 0 && p.RevisionType == "IF");
								break;
							case "IF Silver":
								players = players.Where(p => p.Level == 1 && p.RevisionType == "IF");
								break;
							case "IF Bronze":
								players = players.Where(p => p.Level == 2 && p.RevisionType == "IF");
								break;
							case "Gold Non In-Form":
								players = players.Where(p => p.Level == 0 && p.RevisionType != "IF");
								break;
							case "Silver Non In-Form":
								players = players.Where(p => p.Level == 1 && p.RevisionType != "IF");
								break;
							case "Bronze Non In-Form":
								players = players.Where(p => p.Level == 2 && p.RevisionType != "IF");
								break;
							case "Gold Non-Rare":
								players = players.Where(p => p.Level == 0 && !p.Rare && p.RevisionId == 1);
								break;
							case "Silver Non-Rare":
								players = players.Where(p => p.Level == 1 && !p.Rare && p.RevisionId == 1);
								break;
							case "Bronze Non-Rare":
								players = players.Where(p => p.Level == 2 && !p.Rare && p.RevisionId == 1);
								break;
						}
					}

					// Players without a nation are dropped. The name match ignores case, so
					// "england" keeps a nation named "England".
					if (_filterState[Filters.Nation] != "Any")
						players = players.Where(p =>
						{
							return p.Nation != null && string.Compare(p.Nation.Name, _filterState[Filters.Nation], true) == 0;
						});

					// League uses the same rule as nation: null leagues are excluded, and names
					// are matched ignoring case.
					if (_filterState[Filters.League] != "Any")
						players = players.Where(p =>
						{
							return p.League != null && string.Compare(p.League.Name, _filterState[Filters.League], true) == 0;
						});

					// Attacking rate comes first in the label, and 0 means High, 1 Medium and 2
					// Low. For example, "Medium / Low" keeps AttackingWorkRate 1 with
					// DefendingWorkRate 2.
					if (_filterState[Filters.Workrate] != "Any")
					{
						switch (_filterState[Filters.Workrate])
						{
							case "High / High":
								players = players.Where(p => p.AttackingWorkRate == 0 && p.DefendingWorkRate == 0);
								break;
							case "High / Medium":
								players = players.Where(p => p.AttackingWorkRate == 0 && p.DefendingWorkRate == 1);
								break;
							case "High / Low":
								players = players.Where(p => p.AttackingWorkRate == 0 && p.DefendingWorkRate == 2);
								break;
							case "Medium / High":
								players = players.Where(p => p.AttackingWorkRate == 1 && p.DefendingWorkRate == 0);
								break;
							case "Medium / Medium":
								players = players.Where(p => p.AttackingWorkRate == 1 && p.DefendingWorkRate == 1);
								break;
							case "Medium / Low":
								players = players.Where(p => p.AttackingWorkRate == 1 && p.DefendingWorkRate == 2);
								break;
							case "Low / High":
								players = players.Where(p => p.AttackingWorkRate == 2 && p.DefendingWorkRate == 0);
								break;
							case "Low / Medium":
								players = players.Where(p => p.AttackingWorkRate == 2 && p.DefendingWorkRate == 1);
								break;
							case "Low / Low":
								players = players.Where(p => p.AttackingWorkRate == 2 && p.DefendingWorkRate == 2);
								break;
						}
					}

					// Only star labels from "1 Star" to "5 Star" filter, by exact SkillMoves;
					// other labels keep every player.
					if (_filterState[Filters.Skills] != "All")
					{
						switch (_filterState[Filters.Skills])
						{
							case "5 Star":
								players = players.Where(p => p.SkillMoves == 5);
								break;
							case "4 Star":
								players = players.Where(p => p.SkillMoves == 4);
								break;
							case "3 Star":
								players = players.Where(p => p.SkillMoves == 3);
								break;
							case "2 Star":
								players = players.Where(p => p.SkillMoves == 2);
								break;
							case "1 Star":
								players = players.Where(p => p.SkillMoves == 1);
								break;
						}
					}

					// Weak foot follows the same star mapping as skill moves, matched against
					// WeakFoot.
					if (_filterState[Filters.Weakfoot] != "All")
					{
						switch (_filterState[Filters.Weakfoot])
						{
							case "5 Star":
								players = players.Where(p => p.WeakFoot == 5);
								break;
							case "4 Star":
								players = players.Where(p => p.WeakFoot == 4);
								break;
							case "3 Star":
								players = players.Where(p => p.WeakFoot == 3);
								break;
							case "2 Star":
								players = players.Where(p => p.WeakFoot == 2);
								break;
							case "1 Star":
								players = players.Where(p => p.WeakFoot == 1);
								break;
						}
					}

					// "a - b" is an inclusive range and ">a" is a lower bound; commas are stripped
					// before parsing. For example, "10,000 - 50,000" keeps XBPrice from 10000 to
					// 50000. The bounds are parsed inside the lambda for each player during
					// ToList, so text that does not parse throws there and reaches the outer
					// catch. A label with neither form leaves the price unfiltered.
					if (_filterState[Filters.XboxPrice] != "Any")
					{
						var priceRange = _filterState[Filters.XboxPrice];
						if (priceRange.Contains("-"))
						{
							var parts = _filterState[Filters.XboxPrice].Split('-');
							players = players.Where(p => p.XBPrice >= Convert.ToInt32(parts[0].Trim().Replace(",", String.Empty)) && p.XBPrice <= Convert.ToInt32(parts[1].Trim().Replace(",", String.Empty)));
						}
						else if (priceRange.StartsWith(">"))
							players = players.Where(p => p.XBPrice >= Convert.ToInt32(priceRange.Substring(1).Trim().Replace(",", String.Empty)));
					}

					// Same range parsing as the Xbox price, applied to PSPrice.
					if (_filterState[Filters.PlaystationPrice] != "Any")
					{
						var priceRange = _filterState[Filters.PlaystationPrice];
						if (priceRange.Contains("-"))
						{
							var parts = _filterState[Filters.PlaystationPrice].Split('-');
							players = players.Where(p => p.PSPrice >= Convert.ToInt32(parts[0].Trim().Replace(",", String.Empty)) && p.PSPrice <= Convert.ToInt32(parts[1].Trim().Replace(",", String.Empty)));
						}
						else if (priceRange.StartsWith(">"))
							players = players.Where(p => p.PSPrice >= Convert.ToInt32(priceRange.Substring(1).Trim().Replace(",", String.Empty)));
					}

					try
					{
						// The text must be a prefix of either normalized name, compared ordinally
						// and ignoring case. For example "mes" matches a name starting "Mes".
						// The text is read once, so every player is matched against the same text.
						var filterText = _filterText == null ? null : _filterText.Text;
						if (!String.IsNullOrWhiteSpace(filterText))
							players = players.Where(p => p.NormalizedShortName.StartsWith(filterText, StringComparison.OrdinalIgnoreCase) || p.NormalizedFullName.StartsWith(filterText, StringComparison.OrdinalIgnoreCase));
					}
					catch (Exception ex)
					{
						// Because the Where is lazy, only a failure while reading the text is
						// caught here. A failure in StartsWith would happen later, in ToList, and
						// reach the outer catch.
						Insights.Report(ex, "FilterText", _filterText.Text, Insights.Severity.Error);
					}
					
					// Every sort puts the highest of the chosen stat first (oldest first for Age).
					// A label with no case here leaves the order unsorted.
					switch (_filterState[Filters.Sort])
					{
						case "Rating":
							players = players.OrderByDescending(p => p.Rating);
							break;
						case "Ball Control":
							players = players.OrderByDescending(p => p.BallControl);
							break;
						case "Crossing":
							players = players.OrderByDescending(p => p.Crossing);
							break;
						case "Curve":
							players = players.OrderByDescending(p => p.Curve);
							break;
						case "Finishing":
							players = players.OrderByDescending(p => p.Finishing);
							break;
						case "Free Kick Accuracy":
							players = players.OrderByDescending(p => p.FreeKickAccuracy);
							break;
						case "Heading Accuracy":
							players = players.OrderByDescending(p => p.HeadingAccuracy);
							break;
						case "Long Passing":
							players = players.OrderByDescending(p => p.LongPassing);
							break;
						case "Long Shots":
							players = players.OrderByDescending(p => p.LongShots);
							break;
						case "Marking":
							players = players.OrderByDescending(p => p.Marking);
							break;
						case "Penalties":
							players = players.OrderByDescending(p => p.Penalties);
							break;
						case "Short Passing":
							players = players.OrderByDescending(p => p.ShortPassing);
							break;
						case "Shot Power":
							players = players.OrderByDescending(p => p.ShotPower);
							break;
						case "Sliding Tackle":
							players = players.OrderByDescending(p => p.SlidingTackle);
							break;
						case "Standing Tackle":
							players = players.OrderByDescending(p => p.StandingTackle);
							break;
						case "Volleys":
							players = players.OrderByDescending(p => p.Volleys);
							break;
						case "Acceleration":
							players = players.OrderByDescending(p => p.Acceleration);
							break;
						case "Agility":
							players = players.OrderByDescending(p => p.Agility);
							break;
						case "Balance":
							players = players.OrderByDescending(p => p.Balance);
							break;
						case "Jumping":
							players = players.OrderByDescending(p => p.Jumping);
							break;
						case "Reaction Speed":
							players = players.OrderByDescending(p => p.Reactions);
							break;
						case "Sprint Speed":
							players = players.OrderByDescending(p => p.Sprintspeed);
							break;
						case "Stamina":
							players = players.OrderByDescending(p => p.Stamina);
							break;
						case "Strength":
							players = players.OrderByDescending(p => p.Strength);
							break;
						case "Aggression":
							players = players.OrderByDescending(p => p.Aggression);
							break;
						case "Positioning":
							players = players.OrderByDescending(p => p.Positioning);
							break;
						case "Interceptions":
							players = players.OrderByDescending(p => p.Interceptions);
							break;
						case "Vision":
							players = players.OrderByDescending(p => p.Vision);
							break;
						case "Likes":
							players = players.OrderByDescending(p => p.VoteSum);
							break;
						case "PS3/PS4":
							players = players.OrderByDescending(p => p.PSPrice);
							break;
						case "XBox 360/XBox One":
							players = players.OrderByDescending(p => p.XBPrice);
							break;
						case "Pace":
							players = players.OrderByDescending(p => p.Attr1);
							break;
						case "Shooting":
							players = players.OrderByDescending(p => p.Attr2);
							break;
						case "Passing":
							players = players.OrderByDescending(p => p.Attr3);
							break;
						case "Dribbling":
							players = players.OrderByDescending(p => p.Attr4);
							break;
						case "Defending":
							players = players.OrderByDescending(p => p.Attr5);
							break;
						case "Physical":
							players = players.OrderByDescending(p => p.Attr6);
							break;
						case "Total Stats":
							players = players.OrderByDescending(p => p.TotalCardStats);
							break;
						case "Total In-Game Stats":
							players = players.OrderByDescending(p => p.TotalInGameStats);
							break;
						// Ascending Birthdate means the earliest-born players come first.
						case "Age":
							players = players.OrderBy(p => p.Birthdate);
							break;
						case "Height":
							players = players.OrderByDescending(p => p.Height);
							break;
					}

					// Only the first 125 matches, after sorting, are kept and materialized. This
					// is the single point where the chained filters actually execute. The list
					// takes the place of _players on the UI thread with the adapter's rows, so a
					// tap always indexes the rows on screen.
					var filtered = players.Take(125).ToList();
					// If the fragment was detached while the query ran, the result is discarded.
					if (Activity != null)
					{
						Activity.RunOnUiThread(() =>
						{
							Log.Debug("aaaalvenix", "Updating adapter with new filtered list");
							
							// Assigning _players before UpdatePlayers keeps the tapped index and
							// the displayed row referring to the same list.
							_players = filtered;
							_swipeRefreshLayout.Refreshing = false;
							_playerListAdapter.UpdatePlayers(_players);
						});
					}

				}
				catch (Exception ex)
				{
					// The report includes every filter value and the search text, so a failure can
					// be tied to the combination that caused it.
					Log.Error("aaaalvenix", "Failed to filter player list!");
					var data = new Dictionary<string,string>();
					foreach (var kvp in _filterState)
						data.Add(kvp.Key.ToString(), kvp.Value);

					data.Add("FilterText", _filterText.Text);
					Insights.Report(ex, data, Insights.Severity.Error);
					// Clearing the spinner here stops it from spinning indefinitely after a failed
					// refresh.
					if (Activity != null)
						Activity.RunOnUiThread(() => _swipeRefreshLayout.Refreshing = false);
				}
			});

		}
	}
}
