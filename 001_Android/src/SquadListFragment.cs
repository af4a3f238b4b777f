/*
 * Lists top squads for four time ranges (today, week, month, all time) under matching tabs, with
 * pull-to-refresh. Each range keeps its own list, and the Squads property reads and writes
 * whichever list belongs to _currentTab. FetchSquads downloads on the thread pool and sorts by
 * vote sum. It applies the result on the UI thread only if that tab is still selected. A one-time
 * introductory dialog is shown on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Util;
using Android.Text;
using Android.Graphics;
using Android.Support.V4.Widget;

using Settings = Common.SettingsManager;
using Common;
using Newtonsoft.Json;
using System.Net.Http;

namespace Android
{
	public class SquadListFragment : BaseFragment
	{
		public enum Tabs { Today, ThisWeek, ThisMonth, AllTime };
		
		private SwipeRefreshLayout _swipeRefreshLayout;
		private ListView _listView;
		
		private View _todayLine;
		private View _weekLine;
		private View _monthLine;
		private View _allLine;
		
		/// <summary>
		/// Reset to Today on each OnCreateView through TabClicked.
		/// </summary>
		private Tabs _currentTab = Tabs.Today;

		private FontedButton _todayButton;
		private FontedButton _weekButton;
		private FontedButton _monthButton;
		private FontedButton _allButton;
		
		/// <summary>
		/// One cache per tab. Switching back to a tab shows its last fetched list at once while a
		/// fresh fetch runs.
		/// </summary>
		private List<Squad> _todaySquads = new List<Squad>();
		private List<Squad> _weekSquads = new List<Squad>();
		private List<Squad> _monthSquads = new List<Squad>();
		private List<Squad> _allSquads = new List<Squad>();
		
		public SquadListFragment ()
		{
		}

		/// <summary>
		/// Routes to the list of the selected tab. The getter returns null, and the setter does
		/// nothing, only for a value outside the four tabs.
		/// </summary>
		private List<Squad> Squads
		{
			get
			{
				switch(_currentTab)
				{
					case Tabs.Today:
						return _todaySquads;
					case Tabs.ThisWeek:
						return _weekSquads;
					case Tabs.ThisMonth:
						return _monthSquads;
					case Tabs.AllTime:
						return _allSquads;
				}
				return null;
			}
			set
			{
				switch(_currentTab)
				{
				case Tabs.Today:
					_todaySquads = value;
					break;
				case Tabs.ThisWeek:
					_weekSquads = value;
					break;
				case Tabs.ThisMonth:
					_monthSquads = value;
					break;
				case Tabs.AllTime:
					_allSquads = value;
					break;
				}
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.SquadListLayout, container, false);
			
			_swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
			// Pulling down refetches only the tab currently shown.
			_swipeRefreshLayout.Refresh += (object sender, EventArgs e) => {
				FetchSquads(_currentTab);
			};
			_swipeRefreshLayout.SetColorScheme(Resource.Color.red, Resource.Color.orange, Resource.Color.blue, Resource.Color.green);
			
			_todayButton = view.FindViewById<FontedButton>(Resource.Id.squadTodayButton);
			_weekButton = view.FindViewById<FontedButton>(Resource.Id.squadWeekButton);
			_monthButton = view.FindViewById<FontedButton>(Resource.Id.squadMonthButton);
			_allButton = view.FindViewById<FontedButton>(Resource.Id.squadAllButton);
			_todayButton.Click += (object sender, EventArgs e) => {
				TabClicked(Tabs.Today);
			};
			_weekButton.Click += (object sender, EventArgs e) => {
				TabClicked(Tabs.ThisWeek);
			};
			_monthButton.Click += (object sender, EventArgs e) => {
				TabClicked(Tabs.ThisMonth);
			};
			_allButton.Click += (object sender, EventArgs e) => {
				TabClicked(Tabs.AllTime);
			};
			
			_todayLine = view.FindViewById<View>(Resource.Id.todayLine);
			_weekLine = view.FindViewById<View>(Resource.Id.weekLine);
			_monthLine = view.FindViewById<View>(Resource.Id.monthLine);
			_allLine = view.FindViewById<View>(Resource.Id.allLine);
			
			_listView = view.FindViewById<ListView>(Resource.Id.squadListView);		
			_listView.ItemClick += OnClickListItem;
			// The adapter starts with the current tab's list. Later its contents are swapped
			// through Update rather than by creating a new adapter.
			_listView.Adapter = new SquadListAdapter(Activity, Squads);

			(Activity as BaseActivity).SupportActionBar.Title = "Squads";

			// Colors the tabs and starts the first download.
			TabClicked(Tabs.Today);

			// The "firstRunSquadList" flag defaults to true and is set to false right after the
			// dialog is shown. The dialog therefore appears once for as long as the preferences
			// are kept.
			var userPrefs = PreferenceManager.GetDefaultSharedPreferences(this.Activity);
			var firstRun = userPrefs.GetBoolean("firstRunSquadList", true);
			if(firstRun)
			{
				var dialog = new Dialog(this.Activity, Resource.Style.FilterDetailDialogTheme);
				dialog.SetContentView(Resource.Layout.FirstRunSquadList);
				var image = dialog.FindViewById<ImageView>(Resource.Id.firstRunSquadListImage);
				image.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.squadcompare));
				var ok = (LinearLayout)dialog.FindViewById(Resource.Id.firstRunSquadListOk);
				ok.Click += (sender, e) => {
					dialog.Dismiss();
				};
				dialog.Show();
				
				var editor = userPrefs.Edit();
				editor.PutBoolean("firstRunSquadList", false);
				editor.Commit();
			}

			return view;
		}

		/// <summary>
		/// Downloads the squads for one interval. The interval is captured so a late reply can be
		/// matched against the tab that is current when it arrives.
		/// </summary>
		public void FetchSquads(Tabs interval)
		{
			ThreadPool.QueueUserWorkItem(o =>
			{
				List<Squad> squads = new List<Squad>();
				try
				{
					// Fetch!
					using var client = new System.Net.Http.HttpClient();
					// Requests time out after 30 seconds. A timeout ends up in the catch block
					// like any other failure.
					client.Timeout = new TimeSpan(0, 0, 30);
					client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
					// .Result blocks the pool thread, not the UI thread. The interval segment of
					// the path comes from GetIntervalString.
					var response = client.GetStringAsync("http://www.squadsite.example/15/squads/any/any/any/any/any/any/any/any/include_position_changes/not_unique/not_full/any/any/" + GetIntervalString(interval) + "/vote_sum/").Result;
					// The server returns a bare JSON array. Wrapping it, for example "[{...}]"
					// into {"squads": [{...}]}, lets it deserialize into SquadResponse.
					response = "{\"squads\": " + response + "}";
					SquadResponse squadData = JsonConvert.DeserializeObject<SquadResponse>(response);
					// Highest vote sum first, so list position 0 is the top squad.
					squads = squadData.Squads.OrderByDescending(s => s.VoteSum).ToList();
					// User is converted to an int for the username lookup. ForEach does not await
					// these async lambdas, so the list is handed on without waiting for them.
					squads.ForEach(async x => {
						if(x.User != null)
						{
							// Now call to get username
							await UserService.GetUsername(Convert.ToInt32(x.User));
						}
					});
				}
				catch(Exception ex) 
				{
					// On failure the spinner is stopped here and the tab keeps the squads it had.
					if(Activity != null) Activity.RunOnUiThread(() => { System.Console.WriteLine(ex); _swipeRefreshLayout.Refreshing = false; });
					return;
				}

				// A reply for a tab that is no longer selected is dropped. For example, if Today
				// is requested and the user then picks ThisWeek, the Today result is discarded.
				if(Activity != null) Activity.RunOnUiThread(() => {
					if(interval == _currentTab)
					{
						Squads = squads;
						(_listView.Adapter as SquadListAdapter).Update(Squads);
						_swipeRefreshLayout.Refreshing = false;
					}
				});
			});
		}

		/// <summary>
		/// The position indexes the current tab's list, which is the list the adapter was last
		/// given.
		/// </summary>
		private void OnClickListItem(object sender, AdapterView.ItemClickEventArgs args)
		{
			var baseActivity = Activity as BaseActivity;
			var squad = Squads[args.Position];
			baseActivity.AddFragmentToStack(new SquadFragment(squad), "Squad");
		}

		/// <summary>
		/// Shows the cached list immediately. After 250 ms, if that list is still empty, the
		/// refresh spinner appears. The fetch starts right away either way.
		/// </summary>
		private void TabClicked(Tabs selectedInterval)
		{
			_currentTab = selectedInterval;
			SetTabColors ();
			(_listView.Adapter as SquadListAdapter).Update(Squads);
			new Handler().PostDelayed(() => {
				if(_listView.Adapter.Count == 0)
					_swipeRefreshLayout.Refreshing = true;
			}, 250);
			FetchSquads(selectedInterval);
		}

		/// <summary>
		/// The selected tab gets orange text and an orange underline. The others get the inactive
		/// text color and a light underline.
		/// </summary>
		private void SetTabColors()
		{
			var activeColor = Resources.GetColor(Resource.Color.orange);
			var inactiveColor = Resources.GetColor(Resource.Color.inactive_text);
			var inactiveLine = Resources.GetColor(Resource.Color.light_background);

			_todayButton.SetTextColor(_currentTab == Tabs.Today ? activeColor : inactiveColor);
			_todayLine.SetBackgroundColor(_currentTab == Tabs.Today ? activeColor : inactiveLine);
			
			_weekButton.SetTextColor(_currentTab == Tabs.ThisWeek ? activeColor : inactiveColor);
			_weekLine.SetBackgroundColor(_currentTab == Tabs.ThisWeek ? activeColor : inactiveLine);
			
			_monthButton.SetTextColor(_currentTab == Tabs.ThisMonth ? activeColor : inactiveColor);
			_monthLine.SetBackgroundColor(_currentTab == Tabs.ThisMonth ? activeColor : inactiveLine);
			
			_allButton.SetTextColor(_currentTab == Tabs.AllTime ? activeColor : inactiveColor);
			_allLine.SetBackgroundColor(_currentTab == Tabs.AllTime ? activeColor : inactiveLine);
		}
		
		/// <summary>
		/// Builds the interval path segment for the download URL. Anything outside the four tabs
		/// falls back to "today".
		/// </summary>
		public string GetIntervalString(Tabs interval)
		{
			switch(interval)
			{
				case Tabs.Today:
				return "today";
				case Tabs.ThisWeek:
				return "this_week";
				case Tabs.ThisMonth:
				return "this_month";
				case Tabs.AllTime:
				return "all_time";
			}
			return "today";
		}
	}
}
