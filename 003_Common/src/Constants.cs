using Android.Graphics;

namespace Common
{
	/// <summary>
	/// Both timeouts are in seconds and are passed to TimeSpan.FromSeconds.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Timeout used for regular tasks
		/// </summary>
		public static int HttpTimeout = 10;
		/// <summary>
		/// Timeout used for critical downloads
		/// </summary>
		public static int PriorityHttpTimeout = 30;
	}
}
