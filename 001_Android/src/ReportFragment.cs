/*
 * Lets a user file a report about a comment as spam, harassment or other, with accompanying text.
 * The three type buttons act as a single-choice selector through TabClicked, which records the
 * choice and recolors them. Submit checks that a type was chosen, then sends it with the text and
 * the two ids to ReportService.Save on a pool thread. The outcome is shown in an alert on the UI
 * thread, and confirming a success alert pops this fragment off the back stack.
 */
namespace Android
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Common;
    using System;
    using System.Threading;

    public class ReportFragment : BaseFragment
    {
        private int _commentId;
        private int _contentTypeId;

        /// <summary>
        /// Leaves both ids at zero; the two-argument constructor supplies the comment and content
        /// type ids sent with the report.
        /// </summary>
        public ReportFragment()
        {
        }

        public ReportFragment(int commentId, int contentTypeId)
        {
            this._commentId = commentId;
            this._contentTypeId = contentTypeId;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.report_layout, container, false);
            this._spamButton = view.FindViewById<FontedButton>(Resource.Id.reportSpamButton);
            this._harrassmentButton = view.FindViewById<FontedButton>(Resource.Id.reportHarrassmentButton);
            this._otherButton = view.FindViewById<FontedButton>(Resource.Id.reportOtherButton);
            this._submit = view.FindViewById<FontedButton>(Resource.Id.reportSubmitButton);
            this._comment = view.FindViewById<EditText>(Resource.Id.reportCommentText);
            this._spamButton.Click += (sender, e) => this.TabClicked(Tabs.Spam);
            this._harrassmentButton.Click += (sender, e) => this.TabClicked(Tabs.Harrassment);
            this._otherButton.Click += (sender, e) => this.TabClicked(Tabs.Other);
            this._submit.Click += (sender, e) => this.SubmitClicked();
            return view;
        }

        private void SubmitClicked()
        {
            if (base.Activity.CurrentFocus != null)
                ((InputMethodManager) base.Activity.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(base.Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
            // One builder serves every alert in this method; its no-op OK only closes the dialog
            // unless it is replaced below.
            var builder = new AlertDialog.Builder(this.Activity).
                    SetPositiveButton("OK", delegate
            {

            });
            // The flag is needed because _currentTab defaults to Spam, so it is the only way to
            // tell "nothing chosen" from a Spam choice.
            if (this._tabClicked == false)
            {
                builder.SetMessage("You Must Select a Report Type");
                builder.SetTitle("Error");
                builder.Show();
                return;
            }

            var progressDialog = ProgressDialog.Show(this.Activity, "Please wait...", "Submitting...", true);
            ThreadPool.QueueUserWorkItem(async o => 
            {
                // The enum's position is sent as the report type (Spam 0, Harrassment 1, Other 2),
                // so reordering Tabs changes the value Save receives.
                var response = await ReportService.Save((int)_currentTab, _comment.Text, _contentTypeId, _commentId);
                // If the fragment has left its activity by the time Save returns, nothing is run
                // on the UI thread.
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        progressDialog.Dismiss();

                        if (response)
                        {
                            builder.SetMessage("Report Successfully Submitted");
                            builder.SetTitle("Success");
                            // Replaces the no-op OK, so confirming success also leaves the report
                            // screen.
                            builder.SetPositiveButton("OK",
                                delegate
                                    {
                                        Activity.SupportFragmentManager.PopBackStack();
                                    });
                            builder.Show();
                        }
                        else
                        {
                            builder.SetMessage("There was an error submitting your report. Please try again.");
                            builder.SetTitle("Error");
                            builder.Show();
                        }
                    });
                }
            }); 
        }
        Button _submit;
        EditText _comment;
        Tabs _currentTab;
        /// <summary>
        /// Set once any type is chosen and never cleared here, so it stays true for the rest of
        /// this fragment's life.
        /// </summary>
        bool _tabClicked;
        FontedButton _spamButton;
        FontedButton _harrassmentButton;
        FontedButton _otherButton;

        private void TabClicked(Tabs selectedTab)
        {
            _tabClicked = true;
            _currentTab = selectedTab;

            // The chosen button swaps colors with the others: it shows button_text on cool_blue,
            // while unselected buttons show cool_blue on button_text.
            var selectedTextColor = Resources.GetColor(Resource.Drawable.button_text);
            var defaultTextColor = Resources.GetColor(Resource.Drawable.cool_blue);

            var selectedBackgroundColor = Resources.GetColor(Resource.Drawable.cool_blue);
            var defaultBackgroundColor = Resources.GetColor(Resource.Drawable.button_text);

            _spamButton.SetTextColor(_currentTab == Tabs.Spam ? selectedTextColor : defaultTextColor);
            _spamButton.SetBackgroundColor(_currentTab == Tabs.Spam ? selectedBackgroundColor : defaultBackgroundColor);

            _harrassmentButton.SetTextColor(_currentTab == Tabs.Harrassment ? selectedTextColor : defaultTextColor);
            _harrassmentButton.SetBackgroundColor(_currentTab == Tabs.Harrassment ? selectedBackgroundColor : defaultBackgroundColor);

            _otherButton.SetTextColor(_currentTab == Tabs.Other ? selectedTextColor : defaultTextColor);
            _otherButton.SetBackgroundColor(_currentTab == Tabs.Other ? selectedBackgroundColor : defaultBackgroundColor);
        }

        enum Tabs
        {
            Spam,
            Harrassment,
            Other
        }
    }
}
