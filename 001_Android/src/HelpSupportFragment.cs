using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// Help and support page whose link opens the support site in whatever app handles an
    /// ActionView intent for the URI.
    /// </summary>
    public class HelpSupportFragment : BaseFragment
    {
        public HelpSupportFragment ()
        {
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate (Resource.Layout.HelpSupportLayout, container, false);

            v.FindViewById (Resource.Id.SupportLink).Click += delegate {
                Android.Net.Uri uri = Android.Net.Uri.Parse ("http://www.appmaker.example/support");
                StartActivity (new Intent (Intent.ActionView, uri));
            };

            return v;
        }
    }
}
