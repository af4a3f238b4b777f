using System;

namespace Common
{
	public static class XamarinHelper
	{
		/// <summary>
		/// Runs the action and swallows whatever it throws; used around Insights calls, which throw
		/// when Insights was never initialised.
		/// </summary>
		public static void IgnoreExceptions(Action action)
		{
			try
			{
				action();
			}
			catch
			{
			}
		}
	}
}
