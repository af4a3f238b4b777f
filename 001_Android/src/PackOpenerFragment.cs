/*
 * Opens a random pack of players, either from the button or by shaking the device, and pushes a
 * fragment listing them. While player data is still loading, a progress dialog covers the screen.
 * OnResume hooks up the shake action and the load-finished handler, and OnPause removes them. When
 * Drafted is set, opening a pack pops the top back stack entry and passes the players to that
 * callback before the list fragment is shown.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

using Common;

using Android.Extensions;

using Fragment = Android.Support.V4.App.Fragment;

namespace Android
{
    public class PackOpenerFragment : BaseFragment
    {
        private BaseActivity _baseActivity;
        private Button _openPack;
        private ProgressDialog _progressDialog;

        public DraftModeDelegate Drafted;

        public PackOpenerFragment ()
        {
        }

        public override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            _baseActivity = Activity as BaseActivity;
            HasOptionsMenu = true;
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate (Resource.Layout.PackOpenerFragmentLayout, container, false);
            _openPack = v.FindViewById<Button> (Resource.Id.OpenButton);
            _openPack.Click += (sender, e) => {
                CreatePack ();
            };

            if (!DataManager.IsBottomLoaded) {
                // The dialog exists only when loading was unfinished at view creation; OnResume
                // uses its presence to decide whether to wait for the load event.
                _progressDialog = ProgressDialog.Show(Activity,"Please wait...", "Still loading Players...",true);
            }

            ImageView background = v.FindViewById<ImageView> (Resource.Id.PackBackground);
            background.Fit (Resource.Drawable.packs_background);
            // Both sizes scale with screen width only. At 1080 pixels the background is 864 by 378
            // and the pack image below is a 540 pixel square.
            background.LayoutParameters.Height = Convert.ToInt32 (Resources.DisplayMetrics.WidthPixels * 0.35);
            background.LayoutParameters.Width = Convert.ToInt32 (Resources.DisplayMetrics.WidthPixels * 0.8);

            ImageView packImage = v.FindViewById<ImageView> (Resource.Id.PackImage);
            packImage.Fit (Resource.Drawable.gold_pack);
            packImage.LayoutParameters.Height = Convert.ToInt32 (Resources.DisplayMetrics.WidthPixels * 0.5);
            packImage.LayoutParameters.Width = Convert.ToInt32 (Resources.DisplayMetrics.WidthPixels * 0.5);
            return v;
        }

        public override void OnResume ()
        {
            base.OnResume ();
            // Shaking the device opens a pack too, and the load handler hides the dialog; both
            // are removed again in OnPause so a paused fragment does not react.
            _baseActivity.ShakeAction += CreatePack;
            if (_progressDialog != null) {
                DataManager.DatabaseBottomLoaded += FinishedLoadingPlayers;
                // Players that loaded while paused hide the dialog now.
                if (DataManager.IsBottomLoaded)
                    FinishedLoadingPlayers (this, EventArgs.Empty);
            }
        }

        public override void OnPause ()
        {
            base.OnPause ();
            _baseActivity.ShakeAction -= CreatePack;
            DataManager.DatabaseBottomLoaded -= FinishedLoadingPlayers;
        }

        private void FinishedLoadingPlayers (object sender, EventArgs e)
        {
            // Activity is null once the fragment is detached, and in that case the dialog is left
            // alone.
            if (Activity != null) {
                // The dismiss is posted to the UI thread so it works whatever thread raises the
                // load event.
                _baseActivity.RunOnUiThread (() => {
                    _progressDialog.Dismiss ();
                });
            }
        }

        private void CreatePack ()
        {
            // The pack is generated before the attachment check, so a call while detached still
            // produces players that are never shown.
            var players = Packs.GeneratePack ();

            if (Activity == null)
                return;

            var baseActivity = Activity as BaseActivity;

            // In draft mode the top back stack entry is popped before the callback runs, and the
            // list is pushed after it.
            if (Drafted != null) {
                baseActivity.SupportFragmentManager.PopBackStack ();
                Drafted (players);
                baseActivity.AddFragmentToStack (new PackOpenerPlayerListFragment (players, false), "Pack Opener");
            } else {
                baseActivity.AddFragmentToStack (new PackOpenerPlayerListFragment (players, true), "Pack Opener");
            }
        }

        public delegate void DraftModeDelegate (List<Player> players);
    }
}
