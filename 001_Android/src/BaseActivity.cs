using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Norsarex.Customviews.AnimatedExpandableListView;
using Common;
using Xamarin.Auth;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace Android
{
	/// <summary>
	/// The app's main shell: a content frame for the screens and the side menu. It also starts
	/// what runs behind the screens: the configuration check, push registration, the saved
	/// sign-in and shake detection.
	/// </summary>
	public class BaseActivity : Android.Support.V7.App.AppCompatActivity, View.IOnClickListener, ISensorEventListener
	{
		const string AccountService = "AlveNix";
		const float ShakeThreshold = 2.7f;
		static bool _started;

		DrawerLayout _drawerLayout;
		AnimatedExpandableListView _drawerList;
		DrawerExpandableListAdapter _drawerAdapter;
		long _lastShake;
		string _stackTitle;

		public List<string> SignedInMenuTitles = new List<string> {
			"My Account", "Sign Out", "Players", "Squads", "Squad Builder", "Nexus", "News", "Pack Opener",
			"Tax Calculator", "Help & Support", "About"
		};

		public List<string> SignedOutMenuTitles = new List<string> {
			"Sign In", "Players", "Squads", "Squad Builder", "Nexus", "News", "Pack Opener", "Tax Calculator",
			"Help & Support", "About"
		};

		/// <summary>The squad builder's squad, kept between its fragment instances.</summary>
		public Squad BuilderSquad { get; set; }

		public event Action ShakeAction;

		public bool IsConnected {
			get {
				var networkInfo = ((ConnectivityManager)GetSystemService(ConnectivityService)).ActiveNetworkInfo;
				return networkInfo != null && networkInfo.IsConnected;
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.Main);

			_drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			_drawerList = FindViewById<AnimatedExpandableListView>(Resource.Id.left_drawer);
			_drawerAdapter = new DrawerExpandableListAdapter(this, this);
			_drawerList.SetAdapter(_drawerAdapter);
			_drawerList.GroupClick += (sender, e) => SelectGroupItem(e.GroupPosition);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportFragmentManager.BackStackChanged += OnBackStackChanged;

			UserService.UserLoggedIn += OnUserChanged;
			UserService.UserLoggedOut += OnUserChanged;

			if (!_started) {
				_started = true;
				AdManager.Initialize();
				PushService.Register(Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId));
				SignInWithSavedAccount();
			}
		}

		protected override void OnDestroy()
		{
			UserService.UserLoggedIn -= OnUserChanged;
			UserService.UserLoggedOut -= OnUserChanged;
			base.OnDestroy();
		}

		protected override void OnResume()
		{
			base.OnResume();
			ConfigurationManager.StartCheckForNewConfiguration(message => RunOnUiThread(() => Toast.MakeText(this, message, ToastLength.Long).Show()));
			var sensorManager = (SensorManager)GetSystemService(SensorService);
			sensorManager.RegisterListener(this, sensorManager.GetDefaultSensor(SensorType.Accelerometer), SensorDelay.Ui);
		}

		protected override void OnPause()
		{
			ConfigurationManager.StopCheckForNewConfiguration();
			((SensorManager)GetSystemService(SensorService)).UnregisterListener(this);
			base.OnPause();
		}

		/// <summary>Signs in again with the account that SignInFragment saved.</summary>
		async void SignInWithSavedAccount()
		{
			var account = AccountStore.Create(this).FindAccountsForService(AccountService).FirstOrDefault();
			if (account != null && !UserService.IsLoggedIn)
				await UserService.LogIn(account.Username, account.Properties["pw"]);
		}

		/// <summary>
		/// When the back stack changes, the title is the name that the top entry was added under,
		/// unless the screen on top has put up its own title since the last change (the root
		/// screens, the squad builder's chemistry).
		/// </summary>
		void OnBackStackChanged(object sender, EventArgs e)
		{
			int count = SupportFragmentManager.BackStackEntryCount;
			var name = count > 0 ? SupportFragmentManager.GetBackStackEntryAt(count - 1).Name : null;
			if (name != null && SupportActionBar.Title == _stackTitle)
				SupportActionBar.Title = name;
			_stackTitle = SupportActionBar.Title;
		}

		void OnUserChanged(object sender, EventArgs e)
		{
			RunOnUiThread(UpdateDrawer);
		}

		public void UpdateDrawer()
		{
			_drawerAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Opens the screen of a side menu entry; entries start at 1, after the header.
		/// </summary>
		public void SelectGroupItem(int groupPosition)
		{
			var titles = UserService.IsLoggedIn ? SignedInMenuTitles : SignedOutMenuTitles;
			if (groupPosition < 1 || groupPosition > titles.Count)
				return;
			var title = titles[groupPosition - 1];
			_drawerLayout.CloseDrawers();

			Fragment fragment;
			switch (title) {
			case "Sign In":
				fragment = new SignInFragment();
				break;
			case "My Account":
				fragment = new ProfileFragment(UserService.CurrentUser.Username);
				break;
			case "Sign Out":
				SignOut();
				return;
			case "Players":
				fragment = new PlayerListFragment();
				break;
			case "Squads":
				fragment = new SquadListFragment();
				break;
			case "Squad Builder":
				fragment = new SquadBuilderFragment();
				break;
			case "Nexus":
				fragment = new NexusListFragment();
				break;
			case "News":
				fragment = new NewsListFragment();
				break;
			case "Pack Opener":
				fragment = new PackOpenerFragment();
				break;
			case "Tax Calculator":
				fragment = new TaxCalculatorFragment();
				break;
			case "Help & Support":
				fragment = new HelpSupportFragment();
				break;
			default:
				fragment = new AboutFragment();
				break;
			}

			// The first screen is the root; the others open over it, so that back, and the
			// screens that close themselves, return to it. The stack is popped in one step.
			bool root = SupportFragmentManager.Fragments.Count == 0;
			SupportFragmentManager.PopBackStack(null, FragmentManager.PopBackStackInclusive);
			if (root) {
				SupportActionBar.Title = title;
				SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).Commit();
			} else {
				AddFragmentToStack(fragment, title);
			}
		}

		/// <summary>The saved account is forgotten only when the session has ended.</summary>
		async void SignOut()
		{
			if (await UserService.LogOut() != UserService.LogOutResponses.Success)
				return;
			var store = AccountStore.Create(this);
			foreach (var account in store.FindAccountsForService(AccountService).ToList())
				store.Delete(account, AccountService);
		}

		public void AddFragmentToStack(Fragment fragment, string title = null)
		{
			if (title != null)
				SupportActionBar.Title = title;
			SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).AddToBackStack(title).Commit();
		}

		/// <summary>The action bar's home button opens the side menu when no screen uses it.</summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (base.OnOptionsItemSelected(item))
				return true;
			if (item.ItemId == Resource.Id.Home) {
				_drawerLayout.OpenDrawer(_drawerList);
				return true;
			}
			return false;
		}

		public void OnClick(View v)
		{
		}

		public void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy)
		{
		}

		/// <summary>A reading over 2.7 g, at most one every half second, is a shake.</summary>
		public void OnSensorChanged(SensorEvent e)
		{
			var gForce = (float)Math.Sqrt(e.Values.Sum(v => (v / SensorManager.StandardGravity) * (v / SensorManager.StandardGravity)));
			if (gForce > ShakeThreshold && e.Timestamp - _lastShake > 500000000L) {
				_lastShake = e.Timestamp;
				if (ShakeAction != null)
					ShakeAction();
			}
		}
	}
}
