/*
 * Launcher screen that shows a splash image, starts app setup, and then either goes straight to
 * MainActivity or reveals the terms screen. The Agree button writes a file to record acceptance,
 * and that file's presence with non-blank text decides which path runs. Both paths run through a
 * System.Timers.Timer whose callback fires off the UI thread, so view changes and activity starts
 * go through RunOnUiThread.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Common;
using Android.Views;
using Android.Widget;
using Xamarin;
using System.IO;
using Android.Net;
using System.Threading;
using Android.Extensions;

namespace Android
{
    /// <summary>
    /// NoHistory keeps this screen out of the back stack, so Back from MainActivity does not return
    /// here.
    /// </summary>
    [Activity(Label = "Alvenix", MainLauncher = true, Icon = "@drawable/icon", NoHistory = true, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize, Theme = "@style/Theme.Curse", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SplashActivity : Android.Support.V7.App.AppCompatActivity
    {
        private Button _agreeButton;
        private Button _tosButton;
        private View _splash;
        private View _mainLayout;
	    private View _termsLayout;
        private ImageView _splashImage;
	    private System.Timers.Timer _timer;

        protected override void OnCreate(Bundle bundle)
        {
			XamarinHelper.IgnoreExceptions(() => Xamarin.Insights.Initialize("YOUR_INSIGHTS_API_KEY", this));
            // RequestWindowFeature has to come before SetContentView, or Android throws.
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.StartLayout);

            _mainLayout = FindViewById(Resource.Id.llStartMain);
            _mainLayout.SetBackgroundColor(Resources.GetColor(Resource.Color.Primary));
            _splash = FindViewById(Resource.Id.iStartSplash);
            _termsLayout = FindViewById(Resource.Id.iStartTerms);
            _termsLayout.Visibility = ViewStates.Gone;
            _splashImage = FindViewById<ImageView>(Resource.Id.ivStartSplashImage);
            _splashImage.Fit(Resource.Drawable.SplashAlvenix);
            _agreeButton = FindViewById<Button>(Resource.Id.btnTermsAgree);
            _tosButton = FindViewById<Button>(Resource.Id.btnTermsTOS);

            _agreeButton.Click +=
                (sender, e) =>
                    {
						FileManager.SetFileText(FileManager.TosAcceptedPath, "1");
                        StartMainActivity();
                    };

            _tosButton.Click +=
                (sender, e) =>
                    {
						var uri = Android.Net.Uri.Parse("http://www.termsportal.example/terms");
						var intent = new Intent(Intent.ActionView, uri);
						StartActivity(intent);
                    };

            // Configuration and data setup run synchronously here before a timer starts, while
            // NexusManager setup is handed to a pool thread.
            ConfigurationManager.LoadConfiguration();
            DataManager.Initialize();

            ThreadPool.QueueUserWorkItem(async o =>
                                                {
                                                        NexusManager.Initialize();
                                                });

			var accepted = File.Exists(FileManager.TosAcceptedPath);
	        // The file must exist and contain non-blank text, and the Agree button writes "1" to
	        // it; an empty file counts as not accepted.
	        if (accepted && !string.IsNullOrWhiteSpace(FileManager.GetFileText(FileManager.TosAcceptedPath)))
	        {
				// Returning users wait about a third of a second. The timer is stopped in its
				// handler because a System.Timers.Timer keeps firing every interval by default.
				_timer = new System.Timers.Timer(333);
				_timer.Elapsed += (sender, e) => { _timer.Stop(); StartMainActivity(); };
				_timer.Start();
	        }
	        else
	        {
				// Users who have not accepted see the splash for 2 seconds before HideSplash swaps
				// in the terms screen.
				_timer = new System.Timers.Timer(2000);
				_timer.Elapsed += new System.Timers.ElapsedEventHandler(HideSplash);
				_timer.Start();
	        }
        }

		void HideSplash(object sender, System.Timers.ElapsedEventArgs e)
		{
			_timer.Stop();
			RunOnUiThread(() =>
			                  {
                                  _mainLayout.SetBackgroundColor(Resources.GetColor(Resource.Color.Silver));
			                      _termsLayout.Visibility = ViewStates.Visible;
								  _splash.Visibility = ViewStates.Gone;
								  _splashImage.Visibility = ViewStates.Gone;
							  });
		}

		private void StartMainActivity()
		{
			RunOnUiThread(() =>
			                  {
				var intent = new Intent(this, typeof(MainActivity));
				StartActivity(intent);
							  });
		}
    }
}
