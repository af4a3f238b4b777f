/*
 * Runs a fixed number of pack openings and gathers the players from each one. Each open pushes a
 * PackOpenerFragment whose Drafted callback is PlayersDrafted. That callback appends the players,
 * decrements PacksRemaining and refreshes the view. Once the count reaches zero, the button
 * becomes a back action and DraftFinished receives the whole accumulated list.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common;
using System.Collections.Generic;

namespace Android
{
    public class DraftFragment : BaseFragment
    {
        public delegate void DraftFinishedDelegate(List<Player> players);
        public DraftFinishedDelegate DraftFinished;

        /// <summary>
        /// Public, so a caller can set a different pack count before the view is created; it starts
        /// at 10.
        /// </summary>
        public int PacksRemaining = 10;
        private Button _openButton;
        private TextView _packsLeft;

        private List<Player> _players = new List<Player>();

        public DraftFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.DraftView, container, false);
            this._openButton = view.FindViewById<Button>(Resource.Id.draft_button);
            this._openButton.Click += (sender, e) => OpenClicked();
            this._packsLeft = view.FindViewById<TextView>(Resource.Id.packs_text);

            (Activity as BaseActivity).SupportActionBar.Title = "Draft";
            UpdatePacks();
            return view;
        }

        private void UpdatePacks()
        {
            // This check runs on every refresh, including the one in OnCreateView, so
            // DraftFinished fires again whenever the view is rebuilt with no packs left.
            if (PacksRemaining <= 0)
            {
                _openButton.Text = "Back to Builder";
                if (DraftFinished != null) DraftFinished(_players);
            }
            _packsLeft.Text = string.Format("{0} Packs Left", PacksRemaining);
        }

        private void OpenClicked()
        {
            // With packs left, the button opens another pack; at zero it pops this fragment off
            // the back stack.
            if (PacksRemaining > 0)
            {
                ((BaseActivity)Activity).AddFragmentToStack(new PackOpenerFragment { Drafted = PlayersDrafted }, null);
            }
            else
            {
                Activity.SupportFragmentManager.PopBackStack();
            }
        }

        private void PlayersDrafted(List<Player> players)
        {
            _players.AddRange(players);
            PacksRemaining--;
            UpdatePacks();
        }
    }
}
