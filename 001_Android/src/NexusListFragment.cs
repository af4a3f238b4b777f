/*
 * Shows the Nexus leaderboard for one platform at a time, with tabs to switch platform, a name
 * search and a menu entry for comparison. Each platform keeps its own list, and the Users property
 * routes reads and writes to the list for _currentPlatform. A tab press fetches that platform's
 * leaderboard from NexusManager, hands it to the shared NexusListAdapter and recolors the tabs. A
 * row tap or a successful search opens a NexusPlayerFragment. Searches run on a pool thread and
 * switch back to the UI thread for dialogs and navigation.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android
{
    public class NexusListFragment : BaseFragment
    {
        /// <summary>
        /// Holds the enum's default value until a tab is chosen; OnCreateView loads whichever
        /// platform it holds.
        /// </summary>
        private NexusPlatform _currentPlatform;

        private ListView _listView;
        private ProgressDialog _progressDialog;
        private List<NexusUser> _xbliveLeaderboards = new List<NexusUser>();
        private List<NexusUser> _psnLeaderboards = new List<NexusUser>();
        private List<NexusUser> _originLeaderboards = new List<NexusUser>();
        private List<NexusUser> _allLeaderboards = new List<NexusUser>();

        private View _xbliveLine;
        private View _psnLine;
        private View _originLine;
        private View _allLine;
        private Button _searchButton;
        private FontedButton _psnButton;
        private FontedButton _xbliveButton;
        private FontedButton _originButton;
        private FontedButton _allButton;
        private EditText _username;

        public NexusListFragment()
        {
            // Without this flag Android never calls OnCreateOptionsMenu, so the Nexus menu would
            // not be shown.
            this.HasOptionsMenu = true;
        }

        private List<NexusUser> Users
        {
            get
            {
                // Any platform not listed here yields null, which the adapter counts as zero rows.
                switch (_currentPlatform)
                {
                    case NexusPlatform.XBL:
                        return _xbliveLeaderboards;
                    case NexusPlatform.PSN:
                        return _psnLeaderboards;
                    case NexusPlatform.PC:
                        return _originLeaderboards;
                    case NexusPlatform.All:
                        return _allLeaderboards;
                }
                return null;
            }

            set
            {
                // Assigning while an unlisted platform is selected discards the value.
                switch (_currentPlatform)
                {
                    case NexusPlatform.XBL:
                        _xbliveLeaderboards = value;
                        break;
                    case NexusPlatform.PSN:
                        _psnLeaderboards = value;
                        break;
                    case NexusPlatform.PC:
                        _originLeaderboards = value;
                        break;
                    case NexusPlatform.All:
                        _allLeaderboards = value;
                        break;
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.NexusListView, container, false);

            _xbliveButton = view.FindViewById<FontedButton>(Resource.Id.xblive_tab);
            _psnButton = view.FindViewById<FontedButton>(Resource.Id.ps_tab);
            _originButton = view.FindViewById<FontedButton>(Resource.Id.origin_tab);
            _allButton = view.FindViewById<FontedButton>(Resource.Id.all_tab);
            _xbliveButton.Click += (sender, e) => TabClicked(NexusPlatform.XBL);
            _psnButton.Click += (sender, e) => TabClicked(NexusPlatform.PSN);
            _originButton.Click += (sender, e) => TabClicked(NexusPlatform.PC);
            _allButton.Click += (sender, e) => TabClicked(NexusPlatform.All);

            _xbliveLine = view.FindViewById<View>(Resource.Id.xblive_line); 
            _psnLine = view.FindViewById<View>(Resource.Id.ps_line); 
            _originLine = view.FindViewById<View>(Resource.Id.origin_line); 
            _allLine = view.FindViewById<View>(Resource.Id.all_line); 

            (Activity as BaseActivity).SupportActionBar.Title = "Nexus";
            this._listView = view.FindViewById<ListView>(Resource.Id.nexus_list);
            this._listView.ItemClick += this.OnClickListItem;
            this._listView.ScrollStateChanged += (sender, e) => HideKeyboard();
            // The adapter must exist before the TabClicked call at the end, which casts
            // _listView.Adapter to NexusListAdapter.
            this._listView.Adapter = new NexusListAdapter(base.Activity, Users, _currentPlatform);
            this._username = view.FindViewById<EditText>(Resource.Id.username_input);
            this._username.EditorAction += OnUserNameEditorAction;
            this._searchButton = view.FindViewById<Button>(Resource.Id.search_button);
            this._searchButton.Click += (sender, e) => this.PerformSearch();
            // Runs last because it needs the adapter, tab buttons and underline views found above.
            // It refetches the leaderboard and sets the tab colors for the starting platform.
            TabClicked(_currentPlatform);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.NexusMenu, menu);
        }

        /// <summary>
        /// Only global_lookup is handled here, by opening NexusCompareFragment; any other item goes
        /// to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            HideKeyboard();
            var activity = Activity as BaseActivity;
            switch (item.ItemId)
            {
                case Resource.Id.global_lookup:
                    activity.AddFragmentToStack(new NexusCompareFragment(), null);
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        void OnUserNameEditorAction(object sender, TextView.EditorActionEventArgs args)
        {
            var handled = false;
            // Only the Go key starts a search; other actions stay unhandled so the EditText does
            // its default processing.
            if (args.ActionId == Android.Views.InputMethods.ImeAction.Go)
            {
                PerformSearch();
                handled = true;
            }
            args.Handled = handled;
        }

        /// <summary>
        /// The platform must change before the Users assignment, because the setter picks its
        /// target list from _currentPlatform.
        /// </summary>
        private void TabClicked(NexusPlatform selectedPlatform)
        {
            HideKeyboard();
            this._currentPlatform = selectedPlatform;
            // Replaces the cached list for that platform with a fresh result on every tab press,
            // including a press on the tab already shown.
            Users = Common.NexusManager.GetLeaderboard(_currentPlatform);
            (_listView.Adapter as NexusListAdapter).Update(Users, _currentPlatform);
            SetTabColors();
        }

        void SetTabColors()
        {
            // The active tab uses button_text for both its label and its underline; the others get
            // dark gray labels and cool_blue underlines.
            var selectedColor = Resources.GetColor(Resource.Drawable.button_text);
            var defaultColor = Resources.GetColor(Resource.Drawable.nexus_darkgray);
            var lineUnselect = Resources.GetColor(Resource.Drawable.cool_blue);

            _xbliveButton.SetTextColor(_currentPlatform == NexusPlatform.XBL ? selectedColor : defaultColor);
            _xbliveLine.SetBackgroundColor(_currentPlatform == NexusPlatform.XBL ? selectedColor : lineUnselect);

            _psnButton.SetTextColor(_currentPlatform == NexusPlatform.PSN ? selectedColor : defaultColor);
            _psnLine.SetBackgroundColor(_currentPlatform == NexusPlatform.PSN ? selectedColor : lineUnselect);

            _originButton.SetTextColor(_currentPlatform == NexusPlatform.PC ? selectedColor : defaultColor);
            _originLine.SetBackgroundColor(_currentPlatform == NexusPlatform.PC ? selectedColor : lineUnselect);

            _allButton.SetTextColor(_currentPlatform == NexusPlatform.All ? selectedColor : defaultColor);
            _allLine.SetBackgroundColor(_currentPlatform == NexusPlatform.All ? selectedColor : lineUnselect);
        }

        private void OnClickListItem(object sender, AdapterView.ItemClickEventArgs args)
        {
            HideKeyboard();
            var activity = Activity as BaseActivity;
            // Reads from the same list reference the adapter received in TabClicked, so the
            // position matches the tapped row.
            var user = Users[args.Position];
            activity.AddFragmentToStack(new NexusPlayerFragment(user), user.Name);
        }

        private void PerformSearch()
        {
            // Blank or whitespace-only names are ignored without showing any dialog.
            if(string.IsNullOrWhiteSpace(_username.Text)) { return; }
            // The final true makes the dialog indeterminate; it stays up until one of the dismiss
            // calls below runs on the UI thread.
            _progressDialog = ProgressDialog.Show(Activity, "Loading Player...", "If this is the first time we've seen this player, we'll create a Nexus record and begin updating stats daily.", true);
            ThreadPool.QueueUserWorkItem(async o =>
            {
                // Bails out when detached or offline, hiding the progress dialog shown above.
                if (Activity == null || !(Activity as BaseActivity).IsConnected)
                {
                    Activity?.RunOnUiThread(() => _progressDialog.Dismiss());
                    return;
                }
                // Lower-cases the name before the lookup, so "Foo" and "foo" send the same query.
                var players = await Common.NexusService.GetPlayer(_username.Text.ToLower());

                // The fragment may have left its activity while the request ran.
                if (Activity == null)
                    return;
                // Dialogs and fragment changes are made on the UI thread, not on the pool thread
                // that awaited the lookup.
                Activity.RunOnUiThread(() =>
                {
                    _progressDialog.Dismiss();
                    // When several players come back, only the first is opened; a null or empty
                    // result shows the failure alert instead.
                    if (players != null && players.Count > 0)
                    {
                        var activity = Activity as BaseActivity;
                        var user = players[0];
                        activity.AddFragmentToStack(new NexusPlayerFragment(user), user.Name);
                    }
                    else
                    {
                        var message = "The player name you entered did not provide any results. Please try again.";
                        var title = "Failed to load Player";
                        var builder = new AlertDialog.Builder(Activity).
                            SetMessage(message).
                            SetPositiveButton("OK", delegate { }).
                            SetTitle(title);
                        builder.Create();
                        builder.Show();
                    }
                });
            });
        }

        /// <summary>
        /// Called before each tab change, menu action, row tap and list scroll, so any soft
        /// keyboard open for the focused view is closed first.
        /// </summary>
        void HideKeyboard()
        {
            var imm = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
            // CurrentFocus is null when no view has focus.
            if (Activity.CurrentFocus != null)
                imm.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
        }
    }
}
