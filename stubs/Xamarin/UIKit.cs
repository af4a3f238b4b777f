// Stand-in for UIKit's UIAlertView, an iOS API that the shared code keeps in an iOS-only method;
// nothing on Android shows it.
namespace UIKit
{
	public class UIAlertView
	{
		public UIAlertView(string title, string message, object del, string cancelButtonTitle)
		{
		}

		public void Show()
		{
		}
	}
}
