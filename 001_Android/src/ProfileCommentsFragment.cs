/*
 * Fragment that shows a user's comments as a vertical stack of inflated rows inside the Card_List
 * layout. OnCreateView keeps the inflater and container, then LoadData hands each comment to
 * DisplayComment. DisplayComment inflates a small comment row and colors its background by a
 * running count. It fills the content and vote total, hides the squad name and date, and appends
 * the row to the card layout.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Common;

namespace Android
{
	public class ProfileCommentsFragment : BaseFragment
	{
		User _user;
		LinearLayout _detailLayout;
		int _commentCount;
		/// <summary>
		/// Kept from OnCreateView because DisplayComment, run during LoadData, inflates each row
		/// with them.
		/// </summary>
		LayoutInflater _inflater;
		ViewGroup _container;

		public ProfileCommentsFragment ()
		{
		}

		public ProfileCommentsFragment (User user)
		{
			_user = user;
		}

		public override Android.Views.View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			View view = inflater.Inflate(Resource.Layout.Card_List, container, false);
			_detailLayout = view.FindViewById<LinearLayout>(Resource.Id.main_list_card_layout);
			_inflater = inflater;
			_container = container;
			// Rows are built synchronously here, before the view is returned.
			LoadData ();

			return view;
		}

		void LoadData()
		{
			// Comments must be non-null; null entries are skipped in DisplayComment. A fragment
			// recreated by the system has no user and shows no rows.
			if (_user != null)
				_user.Comments.ForEach (DisplayComment);
		}

		void DisplayComment(Comment comment)
		{
			if (comment == null)
				return;
			
			// The count rises only for non-null comments, so skipped entries do not break the
			// alternation: the first shown row (count 1) is card_darker, the second card.
			_commentCount++;
			// The container is only the layout-parameter parent; attachToRoot is false, and the
			// row is added to _detailLayout instead.
			View view = _inflater.Inflate (Resource.Layout.Comment_List_Item_Small, _container, false);
			RelativeLayout detailLayout = view.FindViewById<RelativeLayout> (Resource.Id.pitch_card_detail_view);

			if (_commentCount % 2 == 0) 
			{
				detailLayout.SetBackgroundColor (Resources.GetColor (Resource.Color.card));
			} 
			else 
			{
				detailLayout.SetBackgroundColor (Resources.GetColor (Resource.Color.card_darker));
			}

			FontedTextView totalVotes = view.FindViewById<FontedTextView> (Resource.Id.comment_list_item_total_votes);
			FontedTextView commentContent = view.FindViewById<FontedTextView> (Resource.Id.comment_list_item_comment);
			FontedTextView squadName = view.FindViewById<FontedTextView> (Resource.Id.comment_list_item_squad_name);
			FontedTextView dateCreated = view.FindViewById<FontedTextView> (Resource.Id.comment_list_item_date);

			commentContent.Text = comment.Content;
			// The vote text and its color both come from Humanize, keyed on the same vote sum.
			totalVotes.Text = Humanize.GetPlusMinusDisplay(comment.VoteSum);
			totalVotes.SetTextColor (Humanize.GetPlusMinusColor (comment.VoteSum));
			squadName.Visibility = ViewStates.Gone;
			dateCreated.Visibility = ViewStates.Gone;

			_detailLayout.AddView (view);
		}
	}
}
