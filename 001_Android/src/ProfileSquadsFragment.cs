/*
 * Fragment that fetches a user's squads and lists them as rows inside the Card_List layout.
 * OnCreateView keeps the inflater and container and starts the async LoadData. LoadData awaits
 * SquadService.GetSquads for the user's name and passes each squad to DisplaySquad. Each row
 * alternates its background color and shows the squad's name, relative creation time, comment sum
 * and vote sum, and a tap opens a SquadFragment.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Common;
using System;
using Android.App;
using Android.Extensions;

namespace Android
{
	public class ProfileSquadsFragment : BaseFragment
	{
		User _user;
		LinearLayout _detailLayout;
		int _squadCount;
		LayoutInflater _inflater;
		ViewGroup _container;

		public ProfileSquadsFragment ()
		{
		}

		public ProfileSquadsFragment (User user)
		{
			_user = user;
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			View view = inflater.Inflate(Resource.Layout.Card_List, container, false);
			_detailLayout = view.FindViewById<LinearLayout>(Resource.Id.main_list_card_layout);
			_inflater = inflater;
			_container = container;
			// LoadData is async void, so the view is returned before any squad rows exist; rows
			// are appended when the request completes.
			LoadData ();

			return view;
		}

		async void LoadData()
		{
			// Needs a non-null _user; a fragment rebuilt through the parameterless constructor has
			// none.
			var squads = await SquadService.GetSquads (_user.Username);

			// A fragment left for the other tab while the request ran has no resources for rows.
			if (Activity == null)
				return;
			// squads must be non-null; entries reach DisplaySquad in list order.
			squads.ForEach (DisplaySquad);
		}

		void DisplaySquad(Squad squad)
		{
			// The running count sets the alternation: rows 1, 3, 5 are card_darker, rows 2, 4
			// card.
			_squadCount++;
			View view = _inflater.Inflate (Resource.Layout.Squad_List_Item, _container, false);
			RelativeLayout detailLayout = view.FindViewById<RelativeLayout> (Resource.Id.squad_list_layout);
			FontedTextView squadName = view.FindViewById<FontedTextView> (Resource.Id.squad_list_name);
			FontedTextView squadDateCreated = view.FindViewById<FontedTextView> (Resource.Id.squad_list_date_created);
			FontedTextView squadCommentsCount = view.FindViewById<FontedTextView> (Resource.Id.squad_list_comments_count);
			FontedTextView squadVotesCount = view.FindViewById<FontedTextView> (Resource.Id.squad_list_votes_count);
			ImageView squadCommentImage = view.FindViewById<ImageView> (Resource.Id.squad_list_comment_image);
			ImageView squadVoteImage = view.FindViewById<ImageView> (Resource.Id.squad_list_vote_image);

			if (_squadCount % 2 == 0) 
			{
				detailLayout.SetBackgroundColor (Resources.GetColor (Resource.Color.card));
			} 
			else 
			{
				detailLayout.SetBackgroundColor (Resources.GetColor (Resource.Color.card_darker));
			}

			// The creation time is shown relative to now, through Humanize, instead of as a date.
			squadDateCreated.Text = Humanize.GetRelativeTime (squad.Created);
			squadName.Text = squad.Name;
			squadCommentsCount.Text = squad.CommentSum.ToString ();
			squadVotesCount.Text = squad.VoteSum.ToString ();

			// The comment and vote icons are fixed drawables, the same on every row.
			squadCommentImage.Fit (Resource.Drawable.card_info);
			squadVoteImage.Fit (Resource.Drawable.voteButtonImage);

			detailLayout.Clickable = true;
			// The handler captures this row's squad, so each row opens its own SquadFragment on
			// the activity's back stack under the title "Squad".
			detailLayout.Click += delegate 
			{
				var activity = Activity as BaseActivity;
				activity.AddFragmentToStack (new SquadFragment (squad), "Squad");
			};

			_detailLayout.AddView (view);
		}
	}
}
