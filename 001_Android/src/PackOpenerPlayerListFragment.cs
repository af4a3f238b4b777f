/*
 * Fragment that lists the given players in a ListView through a PlayerListAdapter. Tapping a row
 * pushes a PlayerFragment for that player onto MainActivity's back stack. An options menu is
 * requested only when the constructor's showOptions flag is true, and its Home action pops the
 * back stack.
 */
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using System.Timers;
using Android.Views;
using Common;

namespace Android
{
	public class PackOpenerPlayerListFragment : BaseFragment
	{
		ListView _listView;
		SearchView _searchView;
		List<Player> _players;
		PlayerListAdapter _playerListAdapter;
		bool _showOptions;

		public PackOpenerPlayerListFragment()
		{
		}

		public PackOpenerPlayerListFragment(List<Player> players, bool showOptions)
		{
			_players = players;
			// With the parameterless constructor, _players stays null and no options menu is
			// requested.
			HasOptionsMenu = showOptions;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.Main_List, container, false);
			_listView = view.FindViewById<ListView> (Resource.Id.main_list);
			_listView.ItemClick += OnClickListItem;

			_playerListAdapter = new PlayerListAdapter (Activity, _players);
			_listView.Adapter = _playerListAdapter;
			_searchView = new SearchView (Activity);
			_searchView.Visibility = ViewStates.Gone;

			return view;
		}
			
		public override void OnCreateOptionsMenu (Android.Views.IMenu menu, MenuInflater inflater) 
		{
			inflater.Inflate(Resource.Menu.player_list_menu, menu);
		}

		void OnClickListItem (object sender, AdapterView.ItemClickEventArgs args)
		{
			// The tapped position indexes _players directly, so the adapter must show the players
			// in this list's order.
			var player = _players[args.Position];
			(Activity as MainActivity).AddFragmentToStack (new PlayerFragment (player.Id), "Player Info");
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			var activity = Activity as BaseActivity;
			switch (item.ItemId) 
			{
			// The Home (up) action pops the top fragment off the activity's back stack.
			case global::Android.Resource.Id.Home:
				activity.SupportFragmentManager.PopBackStack ();
				return true;
			}

			return base.OnOptionsItemSelected (item);
		}
	}
}
