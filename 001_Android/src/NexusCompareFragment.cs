/*
 * Shows a screen where the user enters two usernames and sees their scores compared side by side.
 * Pressing the compare button, or the Go key in the second field, copies both field texts into
 * fields and checks that the hosting BaseActivity reports a connection. It then awaits
 * NexusService.GetComparison on a thread-pool worker. The result is marshalled back to the UI
 * thread, which re-enables the button and either shows an alert or rebuilds one row per
 * NexusComparison in the detail layout. Each row is a title cell plus two score cells, and the
 * winning score is tinted green.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android
{
    public class NexusCompareFragment : BaseFragment
    {
        /// <summary>
        /// Compare reads the two usernames from these fields, not from the views; ComparePlayers
        /// copies the views into them, and LoadData copies them back into the views.
        /// </summary>
        string _username1;
        string _username2;
        TextView _username1TextView;
        TextView _username2TextView;
        ImageButton _username1ClearButton;
        ImageButton _username2ClearButton;
        Button _compareButton;

        /// <summary>
        /// Holds the generated comparison rows and is emptied at the start of every rebuild.
        /// </summary>
        LinearLayout _detailLayout;

        public NexusCompareFragment()
        {
        }

        /// <summary>
        /// Prefills only the first username; _username2 stays null, so LoadData leaves the second
        /// field empty.
        /// </summary>
        public NexusCompareFragment(string firstName)
        {
            _username1 = firstName;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.NexusCompare, container, false);

            _username1TextView = view.FindViewById<TextView>(Resource.Id.etUsername1);
            _username2TextView = view.FindViewById<TextView>(Resource.Id.etUsername2);
            // Only the second field reacts to the IME Go action, so finishing input there starts
            // the comparison.
            _username2TextView.EditorAction += OnUsername2EditorAction;

            _username1ClearButton = view.FindViewById<ImageButton>(Resource.Id.btClearUsername1);
            // Each clear button is visible only while its own field has focus and is hidden again
            // when focus leaves.
            _username1ClearButton.Click += (sender, args) => _username1TextView.Text = string.Empty;
            _username1TextView.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                    _username1ClearButton.Visibility = ViewStates.Visible;
                else
                    _username1ClearButton.Visibility = ViewStates.Gone;
            };
            _username2ClearButton = view.FindViewById<ImageButton>(Resource.Id.btClearUsername2);
            _username2ClearButton.Click += (sender, args) => _username2TextView.Text = string.Empty;
            _username2TextView.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                    _username2ClearButton.Visibility = ViewStates.Visible;
                else
                    _username2ClearButton.Visibility = ViewStates.Gone;
            };

            _compareButton = view.FindViewById<Button>(Resource.Id.btCompare);
            _compareButton.Click += (sender, e) => ComparePlayers();

            _detailLayout = view.FindViewById<LinearLayout>(Resource.Id.llCompareDetail);

            // LoadData writes into the text views, so it must run after they have been looked up
            // above.
            LoadData();

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            // If the first name was prefilled, focus goes to the second field; otherwise to the
            // first. Either way the soft keyboard is requested implicitly.
            if (string.IsNullOrWhiteSpace(_username1TextView.Text))
            {
                _username1TextView.RequestFocus();
                inputMethodManager.ShowSoftInput(_username1TextView, ShowFlags.Implicit);
            }
            else
            {
                _username2TextView.RequestFocus();
                inputMethodManager.ShowSoftInput(_username2TextView, ShowFlags.Implicit);
            }
        }

        void LoadData()
        {
            _username1TextView.Text = _username1;
            _username2TextView.Text = _username2;
        }

        void OnUsername2EditorAction(object sender, TextView.EditorActionEventArgs args)
        {
            // Handled is set true only for Go; other editor actions are left to default handling.
            var handled = false;
            if (args.ActionId == ImeAction.Go)
            {
                ComparePlayers();

                handled = true;
            }
            args.Handled = handled;
        }

        void ComparePlayers()
        {
            // The texts are captured here on the UI thread because the worker below reads only the
            // fields, never the views.
            _username1 = _username1TextView.Text;
            _username2 = _username2TextView.Text;
            // When there is no activity or no connection, the method returns without feedback.
            if (Activity != null && (Activity as BaseActivity).IsConnected)
            {
                HideKeyboard();
                // The button stays disabled until the UI-thread callback below re-enables it, so a
                // second request cannot start while one is in flight.
                _compareButton.Enabled = false;
                ThreadPool.QueueUserWorkItem(async o =>
                {

                    var comparable = await NexusService.GetComparison(_username1, _username2);

                    // Activity is checked again after the await because the fragment may have been
                    // detached meanwhile; in that case the result is dropped.
                    if (Activity != null)
                    {
                        // View changes must happen on the UI thread, so the whole result handling
                        // is posted there.
                        Activity.RunOnUiThread(() =>
                        {
                            _compareButton.Enabled = true;
                            // A null result is the only failure signal; the alert's single OK
                            // button just dismisses it.
                            if (comparable == null)
                            {
                                var title = "Failed to Build Comparison";
                                var message = "We couldn't find a comparison between the two players. This could mean either one doesn't exist, or the internet's down, or martians are attacking Brightleaf headquarters. Either way you should try again.";
                                new AlertDialog.Builder(Activity)
                                    .SetMessage(message)
                                    .SetPositiveButton("OK", (sender, args) => { })
                                    .SetTitle(title)
                                    .Create()
                                    .Show();
                            }
                            else
                            {
                                var comparisons = comparable.GetComparisons();
                                BuildComparables(comparisons);
                            }
                        });
                    }
                });
            }
        }

        void BuildComparables(List<NexusComparison> comparisons)
        {
            // Old rows are removed first, so repeated comparisons replace the list rather than
            // append to it.
            _detailLayout.RemoveAllViews();

            foreach (var comparison in comparisons)
            {
                var layout = ComparableView(comparison);
                _detailLayout.AddView(layout);
            }
        }

        /// <summary>
        /// Builds one row whose cells split the screen width 40/30/30; on a 1080 px wide screen
        /// that gives a 432 px title and two 324 px score cells.
        /// </summary>
        LinearLayout ComparableView(NexusComparison comparison)
        {
            var parentLayout = new LinearLayout(Activity);
            parentLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            parentLayout.SetPadding(0, 0, 0, 0);
            parentLayout.SetBackgroundColor(Resources.GetColor(Resource.Color.DarkPrimaryColor));

            var titleWidth = Convert.ToInt32((Resources.DisplayMetrics.WidthPixels) * 0.40);
            var scoreWidth = Convert.ToInt32((Resources.DisplayMetrics.WidthPixels) * 0.30);
            var titleView = CreateTextLayout(titleWidth, GravityFlags.Right, comparison.Title, false);
            parentLayout.AddView(titleView);
            // Exactly one score cell is highlighted: player 1's when Player1Wins is true,
            // otherwise player 2's, ties included.
            var scoreView1 = CreateTextLayout(scoreWidth, GravityFlags.Center, comparison.Score1.ToString(comparison.Format), comparison.Player1Wins);
            parentLayout.AddView(scoreView1);
            var scoreView2 = CreateTextLayout(scoreWidth, GravityFlags.Center, comparison.Score2.ToString(comparison.Format), !comparison.Player1Wins);
            parentLayout.AddView(scoreView2);

            return parentLayout;
        }

        /// <summary>
        /// Wraps a fixed-width TextView in a layout whose background is a 1 px black stroked
        /// rectangle, giving each cell a border.
        /// </summary>
        LinearLayout CreateTextLayout(int width, GravityFlags gravity, string text, bool winningValue)
        {
            // Components are red, green, blue and then alpha 80 of 255, so the winner tint is a
            // translucent green over the row color.
            var won = new Android.Graphics.Color(51, 204, 51, 80);
            var parameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            
            var layout = new LinearLayout(Activity);
            layout.SetPadding(0, 0, 0, 0);
            layout.LayoutParameters = parameters;
            var borderDrawable = new Android.Graphics.Drawables.ShapeDrawable(new Android.Graphics.Drawables.Shapes.RectShape());
            borderDrawable.Paint.Color = Android.Graphics.Color.Black;
            borderDrawable.Paint.StrokeWidth = 1;
            borderDrawable.Paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
            layout.SetBackgroundDrawable(borderDrawable);

            var textView = new TextView(Activity);
            textView.Gravity = gravity;
            textView.Text = text;
            textView.TextSize = 18;
            textView.LayoutParameters = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.WrapContent);
            textView.SetTextColor(Resources.GetColor(Resource.Color.PrimaryTextColor));
            if (winningValue)
                textView.SetBackgroundColor(won);
            textView.SetPadding(10, 10, 10, 10);

            layout.AddView(textView);

            return layout;
        }

        /// <summary>
        /// Uses the window token of whichever view currently holds focus.
        /// </summary>
        void HideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            // CurrentFocus is null when no view has focus.
            if (Activity.CurrentFocus != null)
                inputMethodManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
        }
    }
}
