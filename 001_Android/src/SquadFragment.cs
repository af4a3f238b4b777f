/*
 * Shows one squad. A pitch fragment fills most of the screen, with Info and Comments tabs beneath
 * it that swap a child fragment in squadInfoLayout. Tapping a filled card on the pitch opens that
 * player's detail fragment. The options menu loads the squad's vote total in the background. Its
 * upvote, downvote and add-comment items require a logged-in user. Every call reads from the Squad
 * passed to the constructor.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Util;
using Android.Text;
using Android.Graphics;
using Android.Net;

using Settings = Common.SettingsManager;
using Common;

namespace Android
{
	public class SquadFragment : BaseFragment
	{
		/// <summary>
		/// The two panes under the pitch. _currentTab holds the last one picked through TabClicked.
		/// </summary>
		private enum Tabs { Info, Comments };
		private Squad _squad;

		private PitchFragment _pitchFragment;
		private FontedTextView _squadName;
		private FontedButton _infoButton;
		private FontedButton _commentsButton;
		private View _infoLine;
		private View _commentLine;
		/// <summary>
		/// Created once in LoadData and reused on every switch to the Comments tab. The Info tab,
		/// by contrast, gets a new SquadInfoFragment on each click.
		/// </summary>
		private CommentsFragment _commentsFragment;
		private Tabs _currentTab;
		
		public SquadFragment(Squad squad)
		{
			_squad = squad;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Without this flag, Android would not call OnCreateOptionsMenu or
			// OnOptionsItemSelected for this fragment.
			HasOptionsMenu = true;
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.SquadLayout, container, false);
			
			_pitchFragment = new PitchFragment(_squad);
			// Returns before the cast below can be used, so the transactions never run against a
			// null activity.
			if(Activity == null)
				return null;
			BaseActivity baseActivity = Activity as BaseActivity;
			// If committing the pitch fragment throws, the error is reported as a warning and the
			// back stack is popped instead of the exception reaching the caller.
			try{
				baseActivity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.squadLayout, _pitchFragment).Commit();
			}
			catch(Exception e)
			{
				Xamarin.Insights.Report(e, Xamarin.Insights.Severity.Warning);
				baseActivity.SupportFragmentManager.PopBackStack();
			}

			var frameLayout = view.FindViewById<FrameLayout>(Resource.Id.squadLayout);
			// The pitch area takes 88% of the screen height. For example, 1920 px × 0.88 = 1689.6,
			// which Convert.ToInt32 rounds to 1690.
			frameLayout.LayoutParameters.Height = Convert.ToInt32(Resources.DisplayMetrics.HeightPixels * 0.88);
			frameLayout.LayoutParameters.Width = Resources.DisplayMetrics.WidthPixels;

			// Tabs
			_infoButton = view.FindViewById<FontedButton>(Resource.Id.squadInfoButton);
			_infoLine = view.FindViewById<View>(Resource.Id.squadInfoLine);
			_commentsButton = view.FindViewById<FontedButton>(Resource.Id.squadCommentsButton);
			_commentLine = view.FindViewById<View>(Resource.Id.squadCommentsLine);
			_infoButton.Click += (sender, e) => {
				TabClicked (Tabs.Info);
			};
			_commentsButton.Click += (sender, e) => {
				TabClicked (Tabs.Comments);
			};
			
			_squadName = view.FindViewById<FontedTextView>(Resource.Id.squadName);
			// e.Slot indexes _squad.Field. Empty slots, where Player is null, ignore the tap.
			_pitchFragment.CardClicked += (sender, e) => 
			{
				Squad.FieldPlayer fieldPlayer = _squad.Field[e.Slot];
				if(fieldPlayer.Player != null)
				{
					baseActivity.AddFragmentToStack(new PlayerFragment(fieldPlayer.Player.Id), "Player Info");
				}
			};

			// Must run after the FindViewById calls, because LoadData writes into _squadName.
			LoadData();

			return view;
		}
		
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.SquadMenu, menu);
			// The menu item's title is filled in later by the background task below.
			var voteAmount = menu.FindItem(Resource.Id.skuadVoteAmount);
			if((Activity as BaseActivity).IsConnected)
			{
				// The vote total is fetched off the UI thread and posted back. The Activity check
				// skips the update if the fragment has been detached by then.
				ThreadPool.QueueUserWorkItem (async (o) => {
					int voteSum = await VoteService.GetVoteSum(ConfigurationManager.CurrentGameVersion.SquadContentTypeId, _squad.Id);
					if(Activity != null) Activity.RunOnUiThread(() => { voteAmount.SetTitle(Humanize.GetPlusMinusDisplay(voteSum)); });		
				});
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Every item needs login. Logged-out users get a dialog instead, and both of its
			// buttons simply close it.
			if(UserService.IsLoggedIn)
			{
				switch (item.ItemId)
				{
				case Resource.Id.squadUpvote:
					Task.Run( async() => {
						// Activity is captured before the await so the response handler gets the
						// activity as it was when the vote started.
						var act = Activity;
						var response = await VoteService.Save(ConfigurationManager.CurrentGameVersion.SquadContentTypeId, _squad.Id, VoteService.Directions.Up);
						VoteService.HandleResponseAndroid(act, response);
					});
					break;
				case Resource.Id.squadDownvote:
					Task.Run( async() => {
						var act = Activity;
						var response = await VoteService.Save(ConfigurationManager.CurrentGameVersion.SquadContentTypeId, _squad.Id, VoteService.Directions.Down);
						VoteService.HandleResponseAndroid(act, response);
					});
					break;
				case Resource.Id.squadAddComment:
					(Activity as BaseActivity).AddFragmentToStack(new AddCommentFragment(_squad.Name, ConfigurationManager.CurrentGameVersion.SquadContentTypeId, _squad.Id), null);
					break;
				default:
					return base.OnOptionsItemSelected(item);
				}
			}
			else
			{
				new AlertDialog.Builder(Activity).SetMessage(Resources.GetString(Resource.String.AndroidMustLogin)).SetPositiveButton(Resources.GetString(Resource.String.AndroidOkLogin), (sender, args) => {
				}).SetNegativeButton(Resources.GetString(Resource.String.Cancel), (sender, args) => { }).SetTitle(Resources.GetString(Resource.String.AndroidMustLoginTitle)).Create().Show();
			}
			// Returns true for handled items and for the logged-out case. Only unknown items fall
			// through to the base result.
			return true;
		}

		/// <summary>
		/// Shows the Info pane first and prepares the comments fragment without displaying it.
		/// </summary>
		private void LoadData()
		{
			Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.squadInfoLayout, new SquadInfoFragment(_squad)).Commit();
			_commentsFragment = new CommentsFragment(_squad.Id, ConfigurationManager.CurrentGameVersion.SquadContentTypeId);
			_squadName.Text = _squad.Name;
		}

		/// <summary>
		/// Recolors the two tab buttons and their underline bars, then replaces the contents of
		/// squadInfoLayout with the chosen pane.
		/// </summary>
		void TabClicked(Tabs selectedTab)
		{
			_currentTab = selectedTab;
			// Update Colors
			var activeColor = Resources.GetColor(Resource.Color.orange);
			var inactiveColor = Resources.GetColor(Resource.Color.inactive_text);
			var inactiveLine = Resources.GetColor(Resource.Color.light_background);
			if(_currentTab == Tabs.Info)
			{
				_infoButton.SetTextColor(activeColor);
				_infoLine.SetBackgroundColor(activeColor);
				_commentsButton.SetTextColor(inactiveColor);
				_commentLine.SetBackgroundColor(inactiveLine);
			}
			else
			{
				_commentsButton.SetTextColor(activeColor);
				_commentLine.SetBackgroundColor(activeColor);
				_infoButton.SetTextColor(inactiveColor);
				_infoLine.SetBackgroundColor(inactiveLine);
			}
			switch(_currentTab)
			{
				case Tabs.Info:
					Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.squadInfoLayout, new SquadInfoFragment(_squad)).Commit();
					break;
				case Tabs.Comments:
					Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.squadInfoLayout, _commentsFragment).Commit();
					break;
			}
		}
	}
}
