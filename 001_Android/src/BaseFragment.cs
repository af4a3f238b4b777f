namespace Android
{
    /// <summary>
    /// Base of the app's screens: a support fragment hosted by BaseActivity.
    /// </summary>
    public class BaseFragment : Android.Support.V4.App.Fragment
    {
        public BaseFragment()
        {
        }
    }
}
