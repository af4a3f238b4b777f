// Stand-in for the smaller Mono.Android namespaces: Util, Net, Text, Preferences, Provider,
// Hardware (the accelerometer), Views.InputMethods, and the namespaces the code only imports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Android.Content;
using Newtonsoft.Json;

namespace Android.Util
{
	public interface IAttributeSet : Runtime.IJavaObject
	{
		string GetAttributeValue(string name);
	}

	public static class Log
	{
		/// <summary>
		/// Debug messages are dropped here, and errors go to standard error, where Android writes
		/// both to its log.
		/// </summary>
		public static int Debug(string tag, string msg)
		{
			return 0;
		}

		public static int Error(string tag, string msg)
		{
			Console.Error.WriteLine("log: " + tag + ": " + msg);
			return 0;
		}
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri(string text)
		{
			this.text = text;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// Connectivity: the device's offline and online commands switch Connected. Offline, the
	/// app's requests go to a port that never listens, and fail; online, to the proxy again.
	/// </summary>
	public class ConnectivityManager : Java.Lang.Object
	{
		static bool connected = true;
		static IWebProxy online;
		static readonly Socket closedPort = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

		public static bool Connected {
			get { return connected; }
			set {
				if (value == connected)
					return;
				if (!value) {
					online = HttpClient.DefaultProxy;
					if (!closedPort.IsBound)
						closedPort.Bind(new IPEndPoint(IPAddress.Loopback, 0));
				}
				HttpClient.DefaultProxy = value ? online : new WebProxy("http://" + closedPort.LocalEndPoint);
				connected = value;
			}
		}

		public NetworkInfo ActiveNetworkInfo { get { return Connected ? new NetworkInfo() : null; } }
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected { get { return ConnectivityManager.Connected; } }
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string text)
		{
			Text = text;
		}

		public string Text { get; }
	}
}

namespace Android.Text.Style
{
	class Placeholder
	{
	}
}

namespace Android.Preferences
{
	/// <summary>Default preferences, kept in shared_prefs.json in the app's personal folder.</summary>
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context)
		{
			return new SharedPreferences();
		}

		class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
		{
			static readonly object gate = new object();
			readonly Dictionary<string, bool> pending = new Dictionary<string, bool>();

			static string FilePath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "shared_prefs.json"); } }

			static Dictionary<string, bool> Read()
			{
				return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, bool>>(File.ReadAllText(FilePath)) : new Dictionary<string, bool>();
			}

			public bool GetBoolean(string key, bool defValue)
			{
				lock (gate) {
					bool value;
					return Read().TryGetValue(key, out value) ? value : defValue;
				}
			}

			public ISharedPreferencesEditor Edit()
			{
				// The preferences object is its own editor, so every editor got from it shares one
				// set of pending values; Android gives a fresh editor each time.
				return this;
			}

			public ISharedPreferencesEditor PutBoolean(string key, bool value)
			{
				pending[key] = value;
				return this;
			}

			public bool Commit()
			{
				lock (gate) {
					var all = Read();
					foreach (var entry in pending)
						all[entry.Key] = entry.Value;
					Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
					File.WriteAllText(FilePath, JsonConvert.SerializeObject(all));
				}
				pending.Clear();
				return true;
			}
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			/// <summary>The device's id: made once and kept in the app's personal folder.</summary>
			public static string GetString(ContentResolver resolver, string name)
			{
				// The name is ignored, so every setting gives this stored id, a random
				// 16-hex-digit value written on the first call, where Android returns the setting
				// that was asked for.
				var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "android_id");
				if (!File.Exists(path)) {
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
				}
				return File.ReadAllText(path);
			}
		}
	}
}

namespace Android.Hardware
{
	public enum SensorType { Accelerometer = 1 }
	public enum SensorDelay { Fastest = 0, Game = 1, Ui = 2, Normal = 3 }
	public enum SensorStatus { Unreliable = 0, AccuracyLow = 1, AccuracyMedium = 2, AccuracyHigh = 3 }

	public class Sensor : Java.Lang.Object
	{
		public SensorType Type { get; } = SensorType.Accelerometer;
	}

	public class SensorEvent : Java.Lang.Object
	{
		public Sensor Sensor { get; set; }
		public IList<float> Values { get; set; }
		public long Timestamp { get; set; }
	}

	public interface ISensorEventListener : Runtime.IJavaObject
	{
		void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
		void OnSensorChanged(SensorEvent e);
	}

	/// <summary>The accelerometer: the device's shake command sends its listeners a shake.</summary>
	public class SensorManager : Java.Lang.Object
	{
		public const float StandardGravity = 9.80665f;
		public static SensorManager Instance { get; } = new SensorManager();

		readonly Sensor accelerometer = new Sensor();
		readonly List<ISensorEventListener> listeners = new List<ISensorEventListener>();

		public Sensor GetDefaultSensor(SensorType type)
		{
			// Any type gives the accelerometer here; Android gives the sensor of that type, or
			// null when the device has none.
			return accelerometer;
		}

		public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rate)
		{
			if (!listeners.Contains(listener))
				listeners.Add(listener);
			return true;
		}

		public void UnregisterListener(ISensorEventListener listener)
		{
			listeners.Remove(listener);
		}

		/// <summary>One shake: a few strong readings in quick succession, stamped with the clock, then rest.</summary>
		public void Shake()
		{
			var readings = new[] { new[] { 25f, 3f, 9.8f }, new[] { -25f, -3f, 9.8f }, new[] { 0f, 0f, 9.8f } };
			foreach (var values in readings)
				foreach (var listener in listeners.ToList())
					listener.OnSensorChanged(new SensorEvent { Sensor = accelerometer, Values = values, Timestamp = DateTime.UtcNow.Ticks * 100 });
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
	[Flags]
	public enum ShowFlags { Implicit = 1, Forced = 2 }
	public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>
		/// The soft keyboard is not shown or hidden here; both calls only report success.
		/// </summary>
		public bool HideSoftInputFromWindow(OS.IBinder windowToken, HideSoftInputFlags flags)
		{
			return true;
		}

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			return true;
		}

		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
		{
		}
	}
}

namespace Android.OS
{
	public interface IBinder : Runtime.IJavaObject
	{
	}
}

namespace Android.Views.Animations
{
	class Placeholder
	{
	}
}

namespace Android.Animation
{
	class Placeholder
	{
	}
}

namespace Android.Gms.Analytics
{
	class Placeholder
	{
	}
}

namespace Android.Gms.Ads
{
	class Placeholder
	{
	}
}

namespace Android.Gms.Ads.Doubleclick
{
	class Placeholder
	{
	}
}

namespace Java.Net
{
	class Placeholder
	{
	}
}

namespace Java.Security
{
	class Placeholder
	{
	}
}

namespace Java.Util.Concurrent
{
	class Placeholder
	{
	}
}

namespace Java.Interop
{
	class Placeholder
	{
	}
}
