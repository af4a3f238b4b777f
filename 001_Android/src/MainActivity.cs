/*
 * Opens the main activity on its "Players" menu entry. It looks the entry up in whichever menu
 * list matches the current sign-in state, because the two lists can order their entries
 * differently.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Common;

namespace Android
{
	[Activity (Label = "Alvenix", Icon = "@drawable/icon", Theme = "@style/Theme.Curse", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
	public class MainActivity : BaseActivity
    {
		public MainActivity()
		{
		}

		protected override void OnPostCreate(Bundle savedInstanceState)
		{
			base.OnPostCreate(savedInstanceState);
			// The position is the title's index plus one. For example, "Players" at index 2
			// selects item 3. If the title is absent, IndexOf gives -1, which becomes 0.
			SelectGroupItem(UserService.IsLoggedIn ? SignedInMenuTitles.IndexOf("Players") + 1 : SignedOutMenuTitles.IndexOf("Players") + 1);
		}
	}
}
