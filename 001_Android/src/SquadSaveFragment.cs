/*
 * Screen for naming and saving a squad. It embeds a SquadInfoFragment for the squad, and the save
 * button sends the squad with the entered name to SquadService on a pool thread. The result comes
 * back on the UI thread: an error shows an alert, and any other response closes the screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Common;
using System.Threading;

namespace Android
{
	public class SquadSaveFragment : BaseFragment
	{
		private Squad _squad;
		private Button _save;
		private EditText _name;

		public SquadSaveFragment(Squad squad)
		{
			_squad = squad;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.SquadSaveFragment, container, false);
			// Fills the SquadInfoLayout container of the inflated layout with the info view for
			// this squad.
			Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.SquadInfoLayout, new SquadInfoFragment(_squad)).Commit();

			_name = view.FindViewById<EditText>(Resource.Id.etSquadSaveName);
			_save = view.FindViewById<FontedButton>(Resource.Id.btnSquadSave);

            _save.Click += (sender, e) => SaveClicked();

			return view;
		}

		void SaveClicked()
		{
			var progressDialog = ProgressDialog.Show(Activity, "Please wait...", "Saving Squad...", true);

		    ThreadPool.QueueUserWorkItem(async o =>
		    {
                _squad.Name = _name.Text;
                var response = await SquadService.Save(_squad);
                // The fragment may have been detached while the save ran; then Activity is null
                // and the result is not shown.
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        progressDialog.Dismiss();
                        if (response == SquadService.SaveResponse.Error)
                        {
                            var dialog = new AlertDialog.Builder(Activity)
                            .SetPositiveButton("OK", (sender, args) => { });
                            dialog.SetMessage(
                                "There was an error saving your squad. Please try again.");
                            dialog.SetTitle("Error");
                            dialog.Show();
                        }
                        else
                        {
                            // On success the screen is popped and the activity's BuilderSquad is
                            // cleared; the cast requires the host activity to be a BaseActivity.
                            Activity.SupportFragmentManager.PopBackStack();
                            ((BaseActivity)Activity).BuilderSquad = null;
                        }
                    });
                }
		    });
		}
	}
}
