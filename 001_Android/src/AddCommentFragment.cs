/*
 * Shows a form for writing a comment on one object, with the given description as its title. The
 * object is identified by a content type id and an object id. OnCreateView finds the title, the
 * submit button and the text box, and PopulateData wires the button to SubmitClicked.
 * SubmitClicked shows a progress dialog, hides the keyboard and saves the text on a pool thread.
 * It then returns to the UI thread to dismiss the dialog and either show the response message or
 * pop this fragment off the back stack.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common;

namespace Android
{
    public class AddCommentFragment : BaseFragment
    {
        private readonly string _objectDescription;
        private int _contentTypeId;
        private int _objectId;
        private TextView _title;
        private Button _submit;
        private EditText _comment;

        /// <summary>
        /// Leaves the description null and both ids zero; only the other constructor sets the
        /// values that the title and the save use.
        /// </summary>
        public AddCommentFragment() { }

        public AddCommentFragment(string objectDescription, int contentTypeId, int objectId)
        {
            _objectDescription = objectDescription;
            _contentTypeId = contentTypeId;
            _objectId = objectId;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.add_comment_layout, container, false);
            _title = view.FindViewById<TextView>(Resource.Id.title);
            _submit = view.FindViewById<Button>(Resource.Id.submitButton);
            _comment = view.FindViewById<EditText>(Resource.Id.contentText);
            PopulateData();
            return view;
        }

        private void PopulateData()
        {
            _title.Text = _objectDescription;
            _submit.Click += (sender, e) =>
            {
                SubmitClicked();
            };
        }

        private void SubmitClicked()
        {
            // The last argument makes the dialog indeterminate; it stays up until the save
            // callback dismisses it on the UI thread.
            var progressDialog = ProgressDialog.Show(Activity, "Please wait...", "Submitting...", true);

            // Hides the keyboard only when a view has focus, since the window token comes from
            // that view.
            var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            if (Activity.CurrentFocus != null)
            {
                inputManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
            }
            // The save runs off the UI thread; dialogs and the back stack are touched only inside
            // RunOnUiThread below.
            ThreadPool.QueueUserWorkItem(
                async (o) => {
                    var response = await CommentService.Save(_comment.Text, _contentTypeId, _objectId);
                    // A fragment that left its activity while the save ran drops the result.
                    if (Activity == null)
                        return;
                    Activity.RunOnUiThread(() =>
                    {
                        progressDialog.Dismiss();
                        var messageBox = new AlertDialog.Builder(this.Activity)
                            .SetMessage(response.Message)
                            .SetPositiveButton("OK", (sender, args) => {});
                        // Error and Info both show the server message with a matching title.
                        // Success shows nothing and pops this fragment, which returns to the
                        // previous screen. Any other response type leaves only the dismissed
                        // progress dialog.
                        if (response.Type == AlvenixJsonResponse.ResponseTypes.Error)
                        {
                            messageBox.SetTitle("Error");
                            messageBox.Show();
                        }
                        else if (response.Type == AlvenixJsonResponse.ResponseTypes.Info)
                        {
                            messageBox.SetTitle("Info");
                            messageBox.Show();
                        }
                        else if (response.Type == AlvenixJsonResponse.ResponseTypes.Success)
                        {
                            base.Activity.SupportFragmentManager.PopBackStack();
                        }
                    });
                });
        }
    }
}
