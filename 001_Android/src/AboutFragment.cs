/*
 * Shows the about screen. Its terms and privacy entries each open a fixed web address through an
 * ActionView intent, so whichever installed app handles that URI displays the page.
 */
using System;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android
{
    public class AboutFragment : BaseFragment
    {
        public AboutFragment ()
        {
        }

        public override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            // Asks the host to include this fragment when the options menu is built.
            HasOptionsMenu = true;
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.AboutLayout, container, false);

            v.FindViewById (Resource.Id.TermsAndDisclaimer).Click += delegate {
                Android.Net.Uri uri = Android.Net.Uri.Parse ("http://www.appmaker.example/terms");
                var i = new Intent (Intent.ActionView, uri);
                StartActivity (i);
            };

            v.FindViewById (Resource.Id.PrivacyPolicy).Click += delegate {
                Android.Net.Uri uri = Android.Net.Uri.Parse ("http://www.appmaker.example/privacy");
                var i = new Intent (Intent.ActionView, uri);
                StartActivity (i);
            };

            return v;
        }
    }
}
