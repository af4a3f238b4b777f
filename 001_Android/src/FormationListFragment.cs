/*
 * Shows a fixed list of formations, lets the user pick one, passes the choice to an optional
 * callback and then pops the fragment back stack. The fragment hands its formation list to
 * FormationListAdapter, which draws each entry as a row with alternating background colors. The
 * click handler indexes that same list by the clicked position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Common;
using Java.Lang;

namespace Android
{
    public class FormationListFragment : BaseFragment
    {
        private ListView _listView;
        /// <summary>
        /// Set only by the one-argument constructor; when it is null, a click closes the list
        /// without reporting a choice.
        /// </summary>
        private Action<Formation> _formationClicked;

        /// <summary>
        /// This is the order shown on screen, and row positions index into this list, so reordering
        /// it changes which formation a row selects.
        /// </summary>
        private readonly List<Formation> Formations = new List<Formation>
        {
            new Formation3412(),
            new Formation3421(),
            new Formation343(),
            new Formation352(),
            new Formation41212(),
            new Formation41212Two(),
            new Formation4141(),
            new Formation4231(),
            new Formation4231Two(),
            new Formation4222(),
            new Formation4312(),
            new Formation4321(),
            new Formation433(),
            new Formation433Two(),
            new Formation433Three(),
            new Formation433Four(),
            new Formation433Five(),
            new Formation4411(),
            new Formation442(),
            new Formation442Two(),
            new Formation451(),
            new Formation451Two(),
            new Formation5212(),
            new Formation5221()
        };

        public FormationListFragment()
        { }


        public FormationListFragment(Action<Formation> formationClicked)
        {
            _formationClicked = formationClicked;
        }

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            var view = inflater.Inflate(Resource.Layout.formation_list, container, false);

            _listView = view.FindViewById<ListView>(Resource.Id.FormationListview);
            _listView.ItemClick += OnClickListItem;

            // The adapter gets this same list instance, so the position a click reports matches
            // the formation drawn in that row.
            var adapter = new FormationListAdapter(Activity, Formations);
            _listView.Adapter = adapter;
            adapter.NotifyDataSetChanged();

            return view;
		}

        /// <summary>
        /// Looks up the formation by position and passes it to the callback if there is one. It
        /// then pops the back stack whether or not a callback was given.
        /// </summary>
        private void OnClickListItem(object sender, AdapterView.ItemClickEventArgs args)
        {
            var activity = Activity as BaseActivity;

            var formation = Formations[args.Position];

            if (_formationClicked != null)
            {
                _formationClicked(formation);
            }

            // Uses the host activity, cast to BaseActivity, for its support fragment manager.
            activity.SupportFragmentManager.PopBackStack();
        }
    }

    public class FormationListAdapter : BaseAdapter<Formation>
    {
        private List<Formation> _formations;
        private Activity _context;

        /// <summary>
        /// Keeps the row's TextView in the view's Tag so that recycled rows skip FindViewById.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView Formation { get; set; }
        }

        public FormationListAdapter(Activity context, List<Formation> formations)
        {
            _context = context;
            _formations = formations;
        }

        public List<Formation> Formations
        {
            get { return _formations; }
        }


        public override Formation this[int position]
        {
            get { return Formations[position]; }
        }

        public override int Count
        {
            // A null list gives zero rows instead of throwing.
            get { return Formations == null ? 0 : Formations.Count; }
        }

        public override long GetItemId(int position)
        {
            // Ids are just positions, so they match a formation only while the list order stays
            // unchanged.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            ViewHolder holder;

            // convertView is null when the ListView has no recycled row to offer; only then is a
            // row inflated and its holder attached.
            if (view == null)
            {
                view = _context.LayoutInflater.Inflate(Resource.Layout.formation_row_item, parent, false);
                holder = new ViewHolder
                {
                    Formation = view.FindViewById<TextView>(Resource.Id.FormationText)
                };

                view.Tag = holder;
            }
            else
            {
                holder = view.Tag as ViewHolder;
            }

            var formation = Formations[position];

            // Stripes by position: 0 gets evenbackground, 1 gets oddbackground, 2 gets
            // evenbackground again. Every call sets the color, so recycled views never keep a
            // stale stripe.
            if (position % 2 == 1) view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.oddbackground));
            else view.SetBackgroundColor(_context.Resources.GetColor(Resource.Color.evenbackground));

            holder.Formation.Text = formation.Name;

            return view;
        }
    }

}
