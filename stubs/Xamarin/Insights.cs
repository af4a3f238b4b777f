// Stand-in for Xamarin.Insights, the crash and event reporting service: writes what it is given
// to standard error and never throws.
using System;
using System.Collections;
using System.Linq;
using Android.Content;

namespace Xamarin
{
	/// <summary>
	/// Writes identify and report calls to standard error; Initialize does nothing, where Xamarin
	/// Insights starts sending reports to its service.
	/// </summary>
	public static class Insights
	{
		public enum Severity { Warning, Error, Critical }

		public static class Traits
		{
			public const string Name = "name";
		}

		public static void Initialize(string apiKey, Context context)
		{
		}

		public static void Identify(string uid, string key, string value)
		{
			Console.Error.WriteLine("insights: identify " + uid + " " + key + "=" + value);
		}

		public static void Report(Exception exception = null, IDictionary extraData = null, Severity warningLevel = Severity.Warning)
		{
			var extra = extraData == null ? "" : " " + string.Join(", ", extraData.Keys.Cast<object>().Select(k => k + "=" + extraData[k]));
			Console.Error.WriteLine("insights: " + warningLevel + extra + " " + (exception == null ? "" : exception.GetType().Name + ": " + exception.Message));
		}

		public static void Report(Exception exception, string key, string value, Severity warningLevel = Severity.Warning)
		{
			Report(exception, new Hashtable { { key, value } }, warningLevel);
		}

		public static void Report(Exception exception, Severity warningLevel)
		{
			Report(exception, null, warningLevel);
		}
	}
}
