/*
 * Binds leaderboard users to list rows and asks for more data as the user nears the end. Rows are
 * recycled through a ViewHolder kept in each view's Tag, colored alternately, and filled from the
 * current list. The owning fragment swaps the list and platform through Update. Drawing the row
 * ten from the end queues GetNextLeaderboard for that platform, with NotifyDataSetChanged passed
 * as its callback.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Common;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android
{
    public class NexusListAdapter : BaseAdapter<NexusUser>
    {
        private Activity _context;
        private List<NexusUser> _users;
        private NexusPlatform _platform;
        private int _adapterCount = 99;

        public NexusListAdapter(Activity context, List<NexusUser> users, NexusPlatform selectedPlatform)
            : base()
        {
            this._context = context;
            this._users = users;
            this._platform = selectedPlatform;
        }

        public List<NexusUser> Users { get { return _users; } }

        public override NexusUser this[int position]
        {
            get { return Users[position]; }
        }

        /// <summary>
        /// A null list is reported as zero rows, so the ListView draws nothing instead of indexing
        /// into null.
        /// </summary>
        public override int Count { get { return Users == null ? 0 : Users.Count; } }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Holds the caller's list reference, so later changes to that list show after the next
        /// NotifyDataSetChanged.
        /// </summary>
        public void Update(List<NexusUser> users, NexusPlatform platform)
        {
            _users = users;
            _platform = platform;
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            ViewHolder holder;
            if (view == null)
            {
                view = _context.LayoutInflater.Inflate(Resource.Layout.NexusListRow, parent, false);
                holder = new ViewHolder
                {
                    Username = view.FindViewById<TextView>(Resource.Id.nexusUsernameText),
                    Rank = view.FindViewById<TextView>(Resource.Id.rank_text),
                    Rating = view.FindViewById<TextView>(Resource.Id.rating_text),
                };
                view.Tag = holder;
            }
            else
            {
                holder = view.Tag as ViewHolder;
            }

            var user = Users[position];
            // Odd rows get cool_blue and even rows light gray, so row 0 is gray and row 1 is blue.
            if (position % 2 == 1)
            {
                view.SetBackgroundColor(_context.Resources.GetColor(Resource.Drawable.cool_blue));
            }
            else
            {
                view.SetBackgroundColor(_context.Resources.GetColor(Resource.Drawable.nexus_lightgray));
            }
            holder.Username.Text = user.Name;
            holder.Rank.Text = user.NexusRank.ToString() + GetOrdinalSuffix(user.NexusRank);
            // The rank text is still filled in, but its view is hidden.
            holder.Rank.Visibility = ViewStates.Gone;
            holder.Rating.Text = user.NexusRating.ToString();

            // With 50 users, drawing row 40 queues the next page. The check runs on every draw, so
            // scrolling back to that row queues it again, and lists with fewer than ten users
            // never reach it.
            if (position == Count - 10)
            {
                ThreadPool.QueueUserWorkItem(async o =>
                {
                    NexusManager.GetNextLeaderboard(_platform, NotifyDataSetChanged);
                });
            }

            return view;
        }

        /// <summary>
        /// The teens are checked first so that 11, 12, 13 and 111 get "th" before the last-digit
        /// rules apply: 21 gives "st", 112 gives "th" and 23 gives "rd".
        /// </summary>
        private static string GetOrdinalSuffix(int num)
        {
            if (num.ToString().EndsWith("11")) return "th";
            if (num.ToString().EndsWith("12")) return "th";
            if (num.ToString().EndsWith("13")) return "th";
            if (num.ToString().EndsWith("1")) return "st";
            if (num.ToString().EndsWith("2")) return "nd";
            if (num.ToString().EndsWith("3")) return "rd";
            return "th";
        }

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView Username { get; set; }

            public TextView Rank { get; set; }

            public TextView Rating { get; set; }
        }
    }
}
