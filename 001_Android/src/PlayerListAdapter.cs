/*
 * Shows a list of Player objects as rows with name, portrait, club, nation, rating, position and
 * two level images. GetView inflates a row only when none is recycled and keeps the row's child
 * views in a ViewHolder stored in the view's Tag. It then fills the row from the player at that
 * position. UpdatePlayers swaps in a new list and tells the list view the data changed.
 */
using System;
using Common;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Extensions;

namespace Android
{
	public class PlayerListAdapter : BaseAdapter<Player>
	{
		private Activity _context;
		private List<Player> _players;

		public PlayerListAdapter(Activity context, List<Player> players)
		{
			_context = context;
			_players = players;
		}

		/// <summary>
		/// The list is held by reference, not copied, and Count reports 0 when it is null.
		/// </summary>
		public List<Player> Players { get { return _players; } }

		public override Player this[int position] { get { return (Players[position]); } }

		public override int Count { get { return (Players == null) ? 0 : Players.Count; } }

		public override long GetItemId(int position)
		{
			// Ids are row positions, not player identities.
			return position;
		}

		public void UpdatePlayers(List<Player> players)
		{
			_players = players;
			NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView;
			ViewHolder holder;
			if (view == null)
			{
				view = _context.LayoutInflater.Inflate(Resource.Layout.PlayerListItemLayout, parent, false);
                holder = new ViewHolder
				{
					Name = view.FindViewById<TextView>(Resource.Id.tvPlayerName),
					Portrait = view.FindViewById<ImageView>(Resource.Id.ivPlayerPortrait),
					LeftLevel = view.FindViewById<ImageView>(Resource.Id.tvPlayerLeft),
					RightLevel = view.FindViewById<ImageView>(Resource.Id.tvPlayerRight),
					Club = view.FindViewById<TextView>(Resource.Id.tvPlayerClub),
					ClubImage = view.FindViewById<ImageView>(Resource.Id.ivPlayerClubImage),
					Nation = view.FindViewById<TextView>(Resource.Id.tvPlayerNation),
					NationImage = view.FindViewById<ImageView>(Resource.Id.ivPlayerNation),
					Rating = view.FindViewById<TextView>(Resource.Id.tvPlayerRating),
					Position = view.FindViewById<TextView>(Resource.Id.tvPlayerPosition)
				};
				view.Tag = holder;
			}
			else
			{
				// A recycled row carries the holder it was given when this adapter first inflated
				// it.
				holder = view.Tag as ViewHolder;
			}

			var player = Players[position];

			// Odd positions are Silver and even ones are White, so row 3 is Silver and row 4 is
			// White. The colour is set on every bind because recycled rows keep their old colour.
			view.SetBackgroundColor(position % 2 == 1 ? _context.Resources.GetColor(Resource.Color.Silver) : _context.Resources.GetColor(Resource.Color.White));
            
			holder.Name.Text = player.FullName;
			// Club and nation may be missing, as in the player header.
			holder.Club.Text = player.Club == null ? string.Empty : player.Club.Name;
            holder.Nation.Text = player.Nation == null ? string.Empty : player.Nation.Name;
            holder.Rating.Text = player.Rating.ToString();
            holder.Position.Text = player.Position;

            holder.Portrait.Fit(player.PortraitImageURL, Resource.Drawable.character);
            if (player.Nation != null)
                holder.NationImage.Fit(player.Nation.FlagUrl);
            if (player.Club != null)
                holder.ClubImage.Fit(player.Club.CrestUrl);

			// Looks up a bundled level_left_ drawable named after the player's level. When the
			// lookup returns the generic gold fallback id, the image is loaded by name through
			// FileManager.GetImage instead.
			var left = FileManager.GetImageResource(_context,"level_left_" + player.LevelImageName, Resource.Drawable.level_left_generic_gold);
			if (left != Resource.Drawable.level_left_generic_gold) { holder.LeftLevel.Fit(left); }
			else
			{
				holder.LeftLevel.Fit(FileManager.GetImage(_context, "level_left_" + player.LevelImageName));
			}

			// The right-hand level image makes the same choice.
			var right = FileManager.GetImageResource(_context, "level_right_" + player.LevelImageName, Resource.Drawable.level_right_generic_gold);
			if (right != Resource.Drawable.level_right_generic_gold) { holder.RightLevel.Fit(right); }
			else
			{
				holder.RightLevel.Fit(FileManager.GetImage(_context, "level_right_" + player.LevelImageName));
			}
			return view;
		}

		/// <summary>
		/// Derives from Java.Lang.Object so it can be stored in View.Tag, which takes a Java
		/// object.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{
			public ImageView LeftLevel { get; set; }
			public ImageView Portrait { get; set; }
			public TextView Name { get; set; }
			public TextView Club { get; set; }
			public ImageView ClubImage { get; set; }
			public TextView Nation { get; set; }
			public ImageView NationImage { get; set; }
			public TextView Rating { get; set; }
			public TextView Position { get; set; }
			public ImageView RightLevel { get; set; }
		}
	}
}
