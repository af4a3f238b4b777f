/*
 * Fragment that loads a user profile by username and shows it as a header of alternating
 * label/value rows above a tab area. OnCreateView starts the async SetUser, which shows a progress
 * dialog and awaits UserService.GetProfile. It then fills the header through LoadData and reveals
 * the scroll view. Two buttons switch the content area between ProfileSquadsFragment and
 * ProfileCommentsFragment by matching the clicked button's text, and squads are shown first.
 * _userStatCount persists across DisplayUserStat calls and sets each row's color.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Common;
using System;
using Android.App;
using Android.Graphics;
using Android.Support.V4.App;

namespace Android
{
	public class ProfileFragment : BaseFragment 
	{
		string _usernameStr;
		User _user;
		FontedButton _commentsButton;
		FontedButton _squadsButton;
		TextView _username;
		TextView _usernameType;
		ScrollView _mainView;
		LinearLayout _headerLayout;
		int _userStatCount;
		ProgressDialog _progressDialog;

		public ProfileFragment ()
		{
		}

		public ProfileFragment (string username)
		{
			_usernameStr = username;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// The options menu is requested for every instance.
			HasOptionsMenu = true;
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			// SetUser is async void, so this call does not wait for the profile; LoadData relies
			// on the views assigned below being ready when the profile arrives.
			SetUser ();
			View view = inflater.Inflate(Resource.Layout.Profile_Fragment, container, false);
			_headerLayout = view.FindViewById<LinearLayout>(Resource.Id.profile_header_layout);
			_commentsButton = view.FindViewById<FontedButton> (Resource.Id.profile_comments_button);
			_squadsButton = view.FindViewById<FontedButton> (Resource.Id.profile_squads_button);
			_username = view.FindViewById<TextView> (Resource.Id.profile_username);
			_usernameType = view.FindViewById<TextView> (Resource.Id.profile_username_type);
			_mainView = view.FindViewById<ScrollView> (Resource.Id.main_scroll);
			// Hidden until SetUser has loaded the profile and filled the header.
			_mainView.Visibility = ViewStates.Gone;

			_commentsButton.Click += TabClicked;
			_squadsButton.Click += TabClicked;

			return view;
		}

		async void SetUser()
		{
			// The final true makes the dialog indeterminate, a spinner with no progress value.
			_progressDialog = ProgressDialog.Show(Activity, "Please wait...", "Loading Profile...", true);

			// A null result is treated by LoadData as a network failure.
			_user = await UserService.GetProfile (_usernameStr);

			// Dismissed before LoadData, so the dialog closes whether or not a user came back.
			_progressDialog.Dismiss ();

			LoadData ();
			_mainView.Visibility = ViewStates.Visible;
		}

		void LoadData()
		{
			if (_user != null) {
				_username.Text = _user.Username;
				_usernameType.Text = _user.TypeDisplay;
				DisplayUserStat ("Joined", _user.Joined.ToShortDateString ());
				DisplayUserStat ("User #", _user.Id.ToString ());
				DisplayUserStat ("Last Login", _user.LastLogin.ToShortDateString ());
				DisplayUserStat ("Fifa 15 Squads", _user.UtFut15SquadsCount.ToString ());
				DisplayUserStat ("Fifa 14 Squads", _user.UtFut14SquadsCount.ToString ());
				DisplayUserStat ("Fifa 13 Squads", _user.UtFut13SquadsCount.ToString ());
				DisplayUserStat ("Comments", _user.CommentsCount.ToString ());
				DisplayUserStat ("Lifetime Karma", _user.LifetimeKarma.ToString ());
				DisplayUserStat ("Current Karma", _user.CurrentKarma.ToString ());
				// Squads is the default tab; the same replace runs when the Squads button is
				// tapped.
				Activity.SupportFragmentManager.BeginTransaction ().Replace (Resource.Id.profile_content_layout, new ProfileSquadsFragment (_user)).Commit ();
			} else {
				// With no profile, the username field carries the error text, and no stats or tab
				// content are added.
				_username.Text = "Network unavailable, please try again";
			}
		}

		void TabClicked (object sender, EventArgs e)
		{
			// Without a loaded profile there is nothing to show under either tab.
			if (_user == null)
				return;
			var btn = sender as FontedButton;
			// The tab is chosen by the button's visible text, so the labels must read exactly
			// "Comments" and "Squads"; any other text turns both buttons gray and switches
			// nothing.
			string clickText = btn.Text;

			var whiteColor = Resources.GetColor (Resource.Color.white);
			var grayColor = Resources.GetColor (Resource.Color.body_bg);
			// The tapped tab turns white and the other turns gray (body_bg).
			_commentsButton.SetTextColor (clickText == "Comments" ? whiteColor : grayColor);
			_squadsButton.SetTextColor (clickText == "Squads" ? whiteColor : grayColor);

			switch (clickText) 
			{
				case "Squads":
					// Each tap builds a new fragment, which loads its data again.
					Activity.SupportFragmentManager.BeginTransaction ().Replace (Resource.Id.profile_content_layout, new ProfileSquadsFragment (_user)).Commit ();
					break;
				case "Comments":
					Activity.SupportFragmentManager.BeginTransaction ().Replace (Resource.Id.profile_content_layout, new ProfileCommentsFragment (_user)).Commit ();
					break;
			}
		}

		void DisplayUserStat (string label, string valueText)
		{
			// The count rises before the parity test, so the first stat row (count 1) is
			// card_darker, the second card, and so on through the nine rows LoadData adds.
			_userStatCount++;
			LinearLayout detailLayout = new LinearLayout (Activity);
			// The row spans the header's width, and its height follows its text.
			detailLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
			detailLayout.SetPadding (0, 15, 0, 15);

			if (_userStatCount % 2 == 0) 
			{
				detailLayout.SetBackgroundColor (Resources.GetColor (Resource.Color.card));
			} 
			else 
			{
				detailLayout.SetBackgroundColor (Resources.GetColor (Resource.Color.card_darker));
			}

			TextView labelTextView = new TextView (Activity);
			// Label and value both have weight 1f, so they share the row's width equally.
			labelTextView.LayoutParameters = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
			labelTextView.Text = label;
			labelTextView.TextSize = 16;
			labelTextView.SetPadding (25, 0, 0, 25);
			labelTextView.SetTextColor (Resources.GetColor (Resource.Color.body_bg));

			TextView valueTextView = new TextView (Activity);
			valueTextView.LayoutParameters = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1f);
			valueTextView.Text = valueText;
			valueTextView.TextSize = 16;
			valueTextView.Gravity = GravityFlags.Left;
			valueTextView.SetTextColor (Resources.GetColor (Resource.Color.blue));
			valueTextView.SetTypeface (null, TypefaceStyle.Bold);

			detailLayout.AddView (labelTextView);
			detailLayout.AddView (valueTextView);

			_headerLayout.AddView (detailLayout);
		}
	}
}
