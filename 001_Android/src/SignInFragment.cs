/*
 * Runs a sign-in screen with username and password fields, a clear button for each, a
 * forgot-password link, and cancel and sign-in buttons. Sign-in starts from the button or from the
 * keyboard's Go action, shows a progress dialog, calls UserService.LogIn on a thread-pool thread
 * and applies the result on the UI thread. On success it refreshes the activity's drawer, saves
 * the credentials through AccountStore and pops this fragment off the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Common;
using System;
using System.Threading;
using Xamarin.Auth;

namespace Android
{
	public class SignInFragment : BaseFragment
	{
		private EditText _username;
		private EditText _password;
		private TextView _forgotPassword;
		private TextView _status;
		private Button _cancel;
		private Button _signIn;
		private ImageButton _usernameClearButton;
		private ImageButton _passwordClearButton;

		public SignInFragment()
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.SignInFragment, container, false);

			_username = view.FindViewById<EditText>(Resource.Id.username);
			_password = view.FindViewById<EditText>(Resource.Id.password);
			_forgotPassword = view.FindViewById<TextView>(Resource.Id.forgotPassword);
			_status = view.FindViewById<TextView>(Resource.Id.status);
			_cancel = view.FindViewById<Button>(Resource.Id.cancel);
			_signIn = view.FindViewById<Button>(Resource.Id.signIn);

			_forgotPassword.Click += (object sender, EventArgs e) =>
			{
				// Opens the reset page in whatever app handles a view intent for that link.
				var uri = Android.Net.Uri.Parse("http://www.fanportal.example/reset-password/");
			var intent = new Intent(Intent.ActionView, uri);
				StartActivity(intent);
			};

			_usernameClearButton = view.FindViewById<ImageButton>(Resource.Id.usernameClearButton);
			_usernameClearButton.Click += (object sender, EventArgs args) =>
			{
				_username.Text = string.Empty;
			};

			// The clear button is visible only while its field has focus.
			_username.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if (e.HasFocus)
					_usernameClearButton.Visibility = ViewStates.Visible;
				else
					_usernameClearButton.Visibility = ViewStates.Gone;
			};

			_passwordClearButton = view.FindViewById<ImageButton>(Resource.Id.passwordClearButton);
			_passwordClearButton.Click += (object sender, EventArgs args) =>
			{
				_password.Text = string.Empty;
			};

			_password.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if (e.HasFocus)
					_passwordClearButton.Visibility = ViewStates.Visible;
				else
					_passwordClearButton.Visibility = ViewStates.Gone;
			};

			_password.EditorAction += OnPasswordEditorAction;

			// The keyboard is hidden before popping so that it does not stay open over the
			// previous screen.
			_cancel.Click += (object sender, EventArgs e) =>
			{
				HideKeyboard();
                
				var parentActivity = Activity as BaseActivity;

				parentActivity.SupportFragmentManager.PopBackStack();
			};

			_signIn.Click += (object sender, EventArgs e) =>
			{
				SignInClicked();
			};

			return view;
		}

		void OnPasswordEditorAction(object sender, TextView.EditorActionEventArgs args)
		{
			var handled = false;
			// If the action is a keyboard go button.
			if (args.ActionId == Android.Views.InputMethods.ImeAction.Go)
			{
				SignInClicked();
				handled = true;
			}
			// Returning false for any other action leaves it to the system's default handling.
			args.Handled = handled;
		}

		private void SignInClicked()
		{
			// The indeterminate dialog is captured by the callback and is dismissed whatever the
			// response.
			var progressDialog = ProgressDialog.Show(Activity, "Please wait...", "Checking account info...", true);

			HideKeyboard();

			// The field texts are read when the work item runs, and every UI change is posted back
			// with RunOnUiThread.
			ThreadPool.QueueUserWorkItem(async o =>
			{
				var response = await UserService.LogIn(_username.Text, _password.Text);

				// Activity is read after the await; if the fragment has been detached by then, it
				// is null and the result is dropped.
				if (Activity == null)
					return;
				Activity.RunOnUiThread(() =>
				{
					progressDialog.Dismiss();

					// Any response other than the three handled ones leaves the status text
					// unchanged, but the progress dialog is still dismissed.
					if (response == UserService.LoginResponses.Error)
						_status.Text = "There was an error with Alvenix. Please try again in a few minutes.";
					else if (response == UserService.LoginResponses.IncorrectUsernameOrPassword)
						_status.Text = "Your username or password was incorrect";
					else if (response == UserService.LoginResponses.Success)
					{
						var parentActivity = Activity as BaseActivity;

						parentActivity.UpdateDrawer();

						// The account is keyed by the username, with the password kept in its "pw"
						// property under the given service id.
						var account = new Account(_username.Text);
						account.Properties.Add("pw", _password.Text);
						AccountStore.Create(Activity).Save(account, "AlveNix");

						// Returns to the screen that opened sign-in.
						parentActivity.SupportFragmentManager.PopBackStack();
					}
				});
			});
		}

		private void HideKeyboard()
		{
			// Hides the keyboard for whichever view currently has focus.
			var inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			// CurrentFocus is null when no view has focus.
			if (Activity.CurrentFocus != null)
				inputManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
		}
	}
}
