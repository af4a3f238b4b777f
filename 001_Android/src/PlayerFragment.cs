/*
 * Shows one player card as a header, a three-tab content area (skills, info, comments) and a row
 * of the player's other revisions, with options-menu actions for voting and commenting. The
 * constructor finds the card in DataManager.Players by Id and builds its comments fragment once.
 * OnCreateView wires the tab buttons and calls LoadData, which puts the header and the skills
 * content in place through the activity's support fragment manager. Tapping a revision square
 * makes that revision the current card, reloads the screen, rebuilds the menu and replaces the
 * comments fragment. Voting and commenting need a signed-in user; otherwise a sign-in dialog is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common;
using Android.Graphics;
using Android.Gms.Analytics;
using Android.Views.InputMethods;
using Android.Gms.Ads;
using Android.Gms.Ads.Doubleclick;
using Android.Support.V4.App;
using Android.Text;
using Android.Util;

namespace Android
{
	public class PlayerFragment : BaseFragment
	{
		enum Tabs { Skills, Info, Comments }

		private Button _infoButton;
		private Button _skillsButton;
		private Button _commentsButton;

		private View _infoLine;
		private View _skillsLine;
		private View _commentsLine;

		private LinearLayout _revisionsLayout;

		private int _playerId;
		private Player _player = null;

		/// <summary>
		/// Defaults to Skills, the first enum member, which matches LoadData putting the skills
		/// fragment in the container.
		/// </summary>
		private Tabs _currentTab;
		/// <summary>
		/// Reused on every Comments tab tap instead of being rebuilt; it is replaced only when a
		/// revision tap changes _player.
		/// </summary>
		private CommentsFragment _commentsFragment;

		/// <summary>
		/// Used when the system recreates the fragment: _player stays null, so LoadData and
		/// GetVotes do nothing.
		/// </summary>
		public PlayerFragment() { }

		public PlayerFragment(int playerId)
		{
			_playerId = playerId;

			// Id picks a single revision; PlayerId, used in LoadData, groups the revisions of one
			// player.
			_player = DataManager.Players.FirstOrDefault(x => x.Id == _playerId);

			_commentsFragment = new CommentsFragment(_player.Id, ConfigurationManager.CurrentGameVersion.PlayerContentTypeId);
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.PlayerFragment, container, false);

			_skillsButton = view.FindViewById<Button>(Resource.Id.skillsTab);
			_skillsLine = view.FindViewById<View>(Resource.Id.skillsTabLine);
			_skillsButton.Click += (object sender, EventArgs e) => { TabClicked(Tabs.Skills); };


			_infoButton = view.FindViewById<Button>(Resource.Id.infoTab);
			_infoLine = view.FindViewById<View>(Resource.Id.infoTabLine);
			_infoButton.Click += (object sender, EventArgs e) => { TabClicked(Tabs.Info); };

			_commentsButton = view.FindViewById<Button>(Resource.Id.commentsTab);
			_commentsLine = view.FindViewById<View>(Resource.Id.commentsTabLine);
			_commentsButton.Click += (object sender, EventArgs e) => { TabClicked(Tabs.Comments); };

			_revisionsLayout = view.FindViewById<LinearLayout>(Resource.Id.revisionsLayout);

			// Dismisses any soft keyboard still open for the focused view when this screen is
			// built.
			var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			// CurrentFocus is null when nothing has focus.
			if(inputManager != null && Activity.CurrentFocus != null)
				inputManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);

			LoadData();

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.PlayerFragmentMenu, menu);

			var voteAmount = menu.FindItem(Resource.Id.vote_amount);

			GetVotes(voteAmount);
		}

		/// <summary>
		/// Skips the request when there is no card or the activity reports no connection. Activity
		/// is checked again after the await because the fragment may have been detached while the
		/// request was pending.
		/// </summary>
		private async void GetVotes(IMenuItem voteAmount)
		{
			if (_player != null && (Activity as BaseActivity).IsConnected)
			{
				int voteSum = await VoteService.GetVoteSum(ConfigurationManager.CurrentGameVersion.PlayerContentTypeId, _player.Id);

				if(Activity != null)
					Activity.RunOnUiThread(() => voteAmount.SetTitle(Humanize.GetPlusMinusDisplay(voteSum)));
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if(UserService.IsLoggedIn)
			{
				switch (item.ItemId)
				{
					case Resource.Id.upvote_button:
						// Activity is read at the start of the task, before the save is awaited,
						// so the response handler still gets it if the fragment is detached while
						// the save runs.
						Task.Run(async () =>
						{
							var activity = Activity;

							var result = await VoteService.Save(ConfigurationManager.CurrentGameVersion.PlayerContentTypeId, _player.Id, VoteService.Directions.Up);

							VoteService.HandleResponseAndroid(activity, result);
						});

						break;
					case Resource.Id.downvote_button:
						Task.Run(async () =>
						{
							var activity = Activity;

							var result = await VoteService.Save(ConfigurationManager.CurrentGameVersion.PlayerContentTypeId, _player.Id, VoteService.Directions.Down);

							VoteService.HandleResponseAndroid(activity, result);
						});

                        break;
					// Opens the comment editor for this revision's Id on the activity's back
					// stack.
					case Resource.Id.add_comment_button:
						(Activity as BaseActivity).AddFragmentToStack(new AddCommentFragment(_player.FullName, 
						                                                                     ConfigurationManager.CurrentGameVersion.PlayerContentTypeId,
						                                                                     _player.Id));
						break;
					default:
						// Only this path returns the base result; every other case reports the
						// item as consumed.
						return base.OnOptionsItemSelected(item);
				}
			}
			else
			{
				// Shown for any menu item selected while logged out, including ones the base class
				// would handle.
				var alertDialog = new AlertDialog.Builder(Activity)
					.SetMessage(Resources.GetString(Resource.String.must_sign_in_to_comment))
					.SetNegativeButton(Resources.GetString(Resource.String.ok), 
					                   delegate
						{ 
						})
					.SetTitle(Resources.GetString(Resource.String.sign_in_requred));
				alertDialog.Create();

				alertDialog.Show();

			}

			return true;
		}

		/// <summary>
		/// Rebuilds the header, resets the content area to Skills and refills the revision row for
		/// the current _player; it does nothing if the fragment is not attached, or was recreated
		/// by the system without a player.
		/// </summary>
		private void LoadData()
		{
            if (Activity == null || _player == null) return;

            var parentActivity = Activity as BaseActivity;

            // A failed header transaction is reported as a warning and loading carries on; the
            // container transaction below is not guarded.
            try
            {
                parentActivity.SupportFragmentManager.BeginTransaction()
                      .Replace(Resource.Id.playerHeader, new PlayerHeaderFragment(_player)).Commit();
            }
            catch(Exception ex)
            {
                Xamarin.Insights.Report(ex, Xamarin.Insights.Severity.Warning);
            }

			parentActivity.SupportFragmentManager.BeginTransaction()
			              .Replace(Resource.Id.playerContainer, new PlayerSkillsFragment(_player)).Commit();

			// Same PlayerId but a different Id, highest rating first; ratings 85, 92 and 88 come
			// out as 92, 88, 85.
			List<Player> otherRevisions = DataManager.Players.Where(p => p.PlayerId == _player.PlayerId && p.Id != _player.Id)
				.OrderByDescending(p => p.Rating).ToList();

			if (otherRevisions.Count == 0)
			{
				_revisionsLayout.Visibility = ViewStates.Gone;
			}
			else
			{
				LoadRevisions(otherRevisions);
			}
		}

		private void TabClicked(Tabs selectedTab)
		{
			_currentTab = selectedTab;
            
            // The selected tab gets yellow text and underline; the other two get dark gray text
            // and a gray underline.
            Android.Graphics.Color selectedColor = Resources.GetColor(Resource.Color.alvenixYellow);
            Android.Graphics.Color deselectedColor = Resources.GetColor(Resource.Color.darkgray_header);
            Android.Graphics.Color gray = Resources.GetColor(Resource.Color.gray_line);

            _skillsButton.SetTextColor(_currentTab == Tabs.Skills ? selectedColor : deselectedColor);
			_skillsLine.SetBackgroundColor(_currentTab == Tabs.Skills ? selectedColor : gray);

			_infoButton.SetTextColor(_currentTab == Tabs.Info ? selectedColor : deselectedColor);
			_infoLine.SetBackgroundColor(_currentTab == Tabs.Info ? selectedColor : gray);

			_commentsButton.SetTextColor(_currentTab == Tabs.Comments ? selectedColor : deselectedColor);
			_commentsLine.SetBackgroundColor(_currentTab == Tabs.Comments ? selectedColor : gray);
            
			// Skills and Info get a new fragment on every tap, while Comments shows the stored
			// _commentsFragment.
			switch (_currentTab)
			{
				case Tabs.Skills:
					Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.playerContainer, new PlayerSkillsFragment(_player)).Commit();

					break;
				case Tabs.Info:
					Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.playerContainer, new PlayerInfoFragment(_player)).Commit();

					break;
				case Tabs.Comments:
					Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.playerContainer, _commentsFragment).Commit();

					break;
			}
		}

		private void LoadRevisions(List<Player> otherRevisions)
		{
			// Cleared first so that reloading after a revision tap does not add the squares a
			// second time.
			_revisionsLayout.RemoveAllViews();

			foreach (var playerRevision in otherRevisions)
			{
				// An 80 by 80 square showing the revision's rating, with background and text
				// colors taken from RevisionColor Item1 and Item2.
				var tv = new TextView(Activity)
				{
					LayoutParameters = new LinearLayout.LayoutParams(80, 80),
					Text = playerRevision.Rating.ToString(),
					TextSize = 16
				};

				tv.Gravity = GravityFlags.Center;
				tv.SetBackgroundColor(playerRevision.RevisionColor.Item1);
				tv.SetTextColor(playerRevision.RevisionColor.Item2);

				tv.Clickable = true;
				tv.Click += (object sender, EventArgs e) =>
				{
					// The tapped revision becomes the current card, so the next LoadData leaves it
					// out of the row and lists the previous card instead.
					_player = playerRevision; 
					_skillsButton.SetTextColor(Resources.GetColor(Resource.Color.alvenixBlue));
					_infoButton.SetTextColor(Resources.GetColor(Resource.Color.darkgray));
					_commentsButton.SetTextColor(Resources.GetColor(Resource.Color.darkgray));

					LoadData();
					// The menu is built again, so its vote sum is the new card's.
					Activity.InvalidateOptionsMenu();

					// Comments is mapped to Skills because _commentsFragment still belongs to the
					// previous card until it is rebuilt below.
					_currentTab = _currentTab == Tabs.Comments ? Tabs.Skills : _currentTab;
					TabClicked(_currentTab);
                    
					// Rebuilt for the new Id so that the next Comments tap shows this revision's
					// comments.
					_commentsFragment = new CommentsFragment(_player.Id, ConfigurationManager.CurrentGameVersion.PlayerContentTypeId);
				};

				// An empty 15 by 15 view that puts a gap after each square.
				var spacer = new TextView(Activity)
				{
					LayoutParameters = new LinearLayout.LayoutParams(15, 15)
				};

				_revisionsLayout.AddView(tv);
				_revisionsLayout.AddView(spacer);
			}
		}
	}
}
