using Android.App;
using Android.Net;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// Has no base class or members, so it cannot be shown as a fragment as it stands.
    /// </summary>
    public class HelpSupportFragment
    {
        public HelpSupportFragment ()
        {
        }
    }
}
