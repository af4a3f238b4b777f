/*
 * Lists Squad objects with creation time, name, author, comment count and vote count. Rows reuse a
 * ViewHolder stored in the view's Tag. SetUsername fetches the author name asynchronously and
 * writes it into the holder only if that holder still shows the same squad. The constructor also
 * starts username requests for every squad on a pool thread.
 */
using System;
using System.Threading;
using Common;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Extensions;

namespace Android
{
	public class SquadListAdapter : BaseAdapter<Squad>
	{
		private Activity _context;
		private List<Squad> _squads;

		public SquadListAdapter(Activity context, List<Squad> squads)
		{
			_context = context;
			_squads = squads;

			// Starts a GetUsername request for each squad without waiting for the results, before
			// any row asks for them.
			ThreadPool.QueueUserWorkItem(o =>
			{
				_squads.ForEach(async x => { await UserService.GetUsername(Convert.ToInt32(x.User)); });
			});
		}

		public void Update(List<Squad> squads)
		{
			_squads = squads;
			NotifyDataSetChanged();
		}

		/// <summary>
		/// Empties the list in place, so the list the caller passed in is emptied too.
		/// </summary>
		public void Clear()
		{
			_squads.Clear();
			NotifyDataSetChanged();
		}

		public List<Squad> Squads { get { return _squads; } }

		public override Squad this[int position] { get { return (Squads[position]); } }

		public override int Count { get { return (Squads == null) ? 0 : Squads.Count; } }

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView;
			ViewHolder holder;
			if (view == null)
			{
				view = _context.LayoutInflater.Inflate(Resource.Layout.SquadListItemLayout, parent, false);
				holder = new ViewHolder
				{
				    Created = view.FindViewById<TextView>(Resource.Id.tvSquadCreated),
                    Name = view.FindViewById<TextView>(Resource.Id.tvSquadName),
					Username = view.FindViewById<TextView>(Resource.Id.tvSquadUsername),
					Comments = view.FindViewById<TextView>(Resource.Id.tvSquadCommentsCount),
					Upvotes = view.FindViewById<TextView>(Resource.Id.tvSquadUpvotesCount),
					By = view.FindViewById<TextView>(Resource.Id.tvSquadCreatedBy),
					UpvotesImage = view.FindViewById<ImageView>(Resource.Id.ivSquadUpvotes),
					CommentsImage = view.FindViewById<ImageView>(Resource.Id.ivSquadComments),
				};
				view.Tag = holder;
			}
			else
			{
				holder = view.Tag as ViewHolder;
			}

			var squad = Squads[position];
			// Odd positions are Silver and even ones are White; the colour is set on every bind
			// since rows are recycled.
			if (position % 2 == 1)  { view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.Silver)); }
			else { view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.White)); }

			holder.Created.Text = squad.Created.GetRelativeTime();
			holder.By.Text = _context.Resources.GetString(Resource.String.squads_recent_cell_by);
			holder.Name.Text = squad.Name;
			// Runs asynchronously, so the username can arrive after the row has been recycled for
			// another squad; the holder remembers its squad so a late name is dropped.
			holder.Squad = squad;
			SetUsername(squad, holder);
			holder.Comments.Text = squad.CommentSum.ToString();
			holder.Upvotes.Text = squad.VoteSum.ToString();

			holder.UpvotesImage.Fit(Resource.Drawable.icon_voted);
			holder.CommentsImage.Fit(Resource.Drawable.comments_icon);
			return view;
		}

		/// <summary>
		/// Derives from Java.Lang.Object so it fits in View.Tag, and Squad records which item the
		/// row currently shows.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{
            public TextView Created { get; set; }
            public TextView Name { get; set; }
			public TextView Username { get; set; }
			public TextView Comments { get; set; }
			public TextView Upvotes { get; set; }
			public TextView By { get; set; }
			public ImageView UpvotesImage { get; set; }
			public ImageView CommentsImage { get; set; }
			public Squad Squad { get; set; }
		}

		/// <summary>
		/// Callers don't wait for this method, so GetView returns before the name is set.
		/// </summary>
		private async void SetUsername(Squad squad, ViewHolder holder)
		{
			// Squads with no user skip the request and end up in the Anonymous case.
			var username = squad.User.HasValue ? await UserService.GetUsername(Convert.ToInt32(squad.User)) : string.Empty;
			if (holder.Squad != squad)
				return;
			// Blank names show as Anonymous in Ash, and real names use Primary. The colour is set
			// in both branches so a recycled row does not keep the other colour.
			if (string.IsNullOrWhiteSpace(username))
			{
				username = "Anonymous";
				holder.Username.SetTextColor(_context.Resources.GetColor(Resource.Color.Ash));
			}
			else
			{
				holder.Username.SetTextColor(_context.Resources.GetColor(Resource.Color.Primary));
			}
			holder.Username.Text = username;
		}
	}
}
