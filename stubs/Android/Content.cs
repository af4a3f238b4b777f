// Stand-in for Android.Content and Android.Content.Res (Mono.Android): the context, assets and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Path = System.IO.Path;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string ConnectivityService = "connectivity";
		public const string SensorService = "sensor";

		public virtual Res.AssetManager Assets { get { return Res.AssetManager.Instance; } }
		/// <summary>
		/// A fixed name here; on Android this is the package name of the app that is running.
		/// </summary>
		public virtual string PackageName { get { return "android.norsarex"; } }
		public virtual Res.Resources Resources { get { return Res.Resources.Instance; } }
		public ContentResolver ContentResolver { get; } = new ContentResolver();

		/// <summary>
		/// Only the three names above give a service here, with a new input or connectivity manager
		/// on each call; any other name gives null, where Android offers many more services.
		/// </summary>
		public Java.Lang.Object GetSystemService(string name)
		{
			switch (name) {
			case InputMethodService:
				return new Views.InputMethods.InputMethodManager();
			case ConnectivityService:
				return new Net.ConnectivityManager();
			case SensorService:
				return Hardware.SensorManager.Instance;
			default:
				return null;
			}
		}

		/// <summary>The values of the styleable's attributes (ids of Resource.Attribute) in the set.</summary>
		public Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs)
		{
			// Each value is the raw attribute string from the set, or null; Android would also
			// resolve references and take defaults from styles and the theme.
			return new Res.TypedArray(attrs.Select(a => set == null ? null : set.GetAttributeValue(Resources.GetResourceName(a, "Attribute"))).ToArray());
		}

		public virtual void StartActivity(Intent intent)
		{
			App.Activity.Start(this, intent);
		}
	}

	public class ContentResolver : Java.Lang.Object
	{
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent(string action, Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		public string Action { get; }
		public Net.Uri Data { get; }
		public Type Component { get; }
	}

	public class ClipData : Java.Lang.Object
	{
		public string Label { get; private set; }
		public string Text { get; private set; }

		public static ClipData NewPlainText(string label, string text)
		{
			return new ClipData { Label = label, Text = text };
		}
	}

	public interface ISharedPreferences : IDisposable
	{
		bool GetBoolean(string key, bool defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : IDisposable
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		bool Commit();
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Content.Res
{
	/// <summary>Opens the files of the app's Assets folder, which the build copies beside it.</summary>
	public class AssetManager : Java.Lang.Object
	{
		public static AssetManager Instance { get; } = new AssetManager();

		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(Root, fileName));
		}
	}
}

namespace Android.Content.Res
{
	/// <summary>
	/// The app's resources: ids are the constants of its Resource class; colours, strings,
	/// dimensions and colour drawables come from Resources/values/*.xml, drawables from
	/// Resources/drawable/NAME.png.
	/// </summary>
	public class Resources : Java.Lang.Object
	{
		public static Resources Instance { get; } = new Resources();

		static Type resourceClass;
		Dictionary<string, string> values;

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}

		/// <summary>The app's Android.Resource class, found among the loaded assemblies.</summary>
		public static Type ResourceClass {
			get {
				return resourceClass ?? (resourceClass = AppDomain.CurrentDomain.GetAssemblies()
					.Select(a => a.GetType("Android.Resource")).FirstOrDefault(t => t != null));
			}
			set { resourceClass = value; }
		}

		/// <summary>
		/// Fixed metrics of a 1080 by 1920 screen at density 3, whatever the host; Android reports
		/// the device's own.
		/// </summary>
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3 };

		static readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The constants of one kind of the Resource class ("Id", "drawable"…), read once.</summary>
		static Dictionary<string, int> Ids(string kind)
		{
			lock (ids) {
				Dictionary<string, int> found;
				if (!ids.TryGetValue(kind, out found)) {
					var type = ResourceClass == null ? null : ResourceClass.GetNestedTypes().FirstOrDefault(t => string.Equals(t.Name, kind, StringComparison.OrdinalIgnoreCase));
					ids[kind] = found = type == null ? new Dictionary<string, int>()
						: type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)).ToDictionary(f => f.Name, f => (int)f.GetValue(null));
				}
				return found;
			}
		}

		/// <summary>The id of the named resource of that type ("drawable", "id"…), or 0.</summary>
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			int id;
			// defPackage is ignored here, unlike Android, which looks in that package.
			return Ids(defType).TryGetValue(name, out id) ? id : 0;
		}

		/// <summary>The name of the resource with that id among the given kinds, e.g. "Layout".</summary>
		public string GetResourceName(int id, params string[] kinds)
		{
			var name = kinds.Select(kind => Ids(kind).FirstOrDefault(e => e.Value == id).Key).FirstOrDefault(n => n != null);
			if (name == null)
				throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			return name;
		}

		/// <summary>The name of an id, or null.</summary>
		public string IdName(int id)
		{
			return Ids("Id").FirstOrDefault(e => e.Value == id).Key;
		}

		string Value(string name)
		{
			if (values == null) {
				var read = new Dictionary<string, string>();
				var folder = Path.Combine(ResourceFiles.Root, "values");
				if (Directory.Exists(folder))
					foreach (var file in Directory.GetFiles(folder, "*.xml"))
						foreach (var element in XDocument.Load(file).Root.Elements())
							if (element.Attribute("name") != null)
								read[element.Name.LocalName + "/" + element.Attribute("name").Value] = element.Value;
				values = read;
			}
			string value;
			return values.TryGetValue(name, out value) ? value : null;
		}

		/// <summary>A colour value (#RGB, #RRGGBB, #AARRGGBB) of a color or drawable resource.</summary>
		public Color GetColor(int id)
		{
			var name = GetResourceName(id, "Color", "Drawable");
			var value = Value("color/" + name) ?? Value("drawable/" + name);
			if (value == null)
				throw new NotFoundException("No colour value for " + name);
			return ParseColor(value);
		}

		Color ParseColor(string value)
		{
			if (value.StartsWith("@"))
				return GetColor(GetIdentifier(ResourceFiles.Name(value), "color", null));
			var hex = value.TrimStart('#');
			if (hex.Length == 3)
				hex = string.Concat(hex.Select(c => new string(c, 2)));
			var argb = uint.Parse(hex.Length == 6 ? "ff" + hex : hex, NumberStyles.HexNumber);
			return new Color((int)(argb >> 16 & 255), (int)(argb >> 8 & 255), (int)(argb & 255), (int)(argb >> 24));
		}

		public string GetString(int id)
		{
			var name = GetResourceName(id, "String");
			var value = Value("string/" + name);
			if (value == null)
				throw new NotFoundException("No string " + name);
			return value;
		}

		/// <summary>Text from a layout or menu attribute: "@string/name" or the text itself.</summary>
		public string Text(string value)
		{
			return value != null && value.StartsWith("@string/") ? GetString(GetIdentifier(ResourceFiles.Name(value), "string", null)) : value;
		}

		/// <summary>A drawable: a file Resources/drawable/NAME.png, or a colour value.</summary>
		public Drawable GetDrawable(int id)
		{
			var name = GetResourceName(id, "Drawable", "Color");
			if (File.Exists(Path.Combine(ResourceFiles.Root, "drawable", name + ".png")))
				return new Drawable { Name = name };
			var value = Value("drawable/" + name) ?? Value("color/" + name);
			if (value == null)
				throw new NotFoundException("No drawable " + name);
			return new ColorDrawable(ParseColor(value)) { Name = name };
		}

		public float GetDimension(int id)
		{
			var name = GetResourceName(id, "Dimension");
			var value = Value("dimen/" + name);
			if (value == null)
				throw new NotFoundException("No dimension " + name);
			return Dimension(value);
		}

		/// <summary>Pixels of a dimension such as "16dp", "12sp" or "3px".</summary>
		public float Dimension(string value)
		{
			var number = float.Parse(new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray()), CultureInfo.InvariantCulture);
			// Every unit but px is scaled by Density, so "16dp" gives 48 and "3px" gives 3;
			// Android scales sp by the font scale and converts pt, in and mm on their own.
			return value.EndsWith("px") ? number : number * DisplayMetrics.Density;
		}
	}

	public class TypedArray : Java.Lang.Object
	{
		readonly string[] strings;

		public TypedArray(string[] strings)
		{
			this.strings = strings;
		}

		public string GetString(int index)
		{
			return strings[index];
		}

		public void Recycle()
		{
		}
	}
}
