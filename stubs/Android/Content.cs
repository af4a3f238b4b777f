// Stand-in for Android.Content and Android.Content.Res (Mono.Android): the context, assets and resources.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";

		public virtual Res.AssetManager Assets { get { return Res.AssetManager.Instance; } }

		public virtual string PackageName { get { return "android.norsarex"; } }

		public virtual Res.Resources Resources { get { return Res.Resources.Instance; } }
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
	/// <summary>The app's resources, named by the constants of its generated Resource class.</summary>
	public class Resources : Java.Lang.Object
	{
		public static Resources Instance { get; } = new Resources();

		static Type resourceClass;

		/// <summary>The app's Android.Resource class, found among the loaded assemblies.</summary>
		public static Type ResourceClass {
			get {
				return resourceClass ?? (resourceClass = AppDomain.CurrentDomain.GetAssemblies()
					.Select(a => a.GetType("Android.Resource")).FirstOrDefault(t => t != null));
			}
			set { resourceClass = value; }
		}

		/// <summary>The id of the named resource of that type ("drawable", "id"…), or 0.</summary>
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			var type = ResourceClass == null ? null : ResourceClass.GetNestedTypes().FirstOrDefault(t => string.Equals(t.Name, defType, StringComparison.OrdinalIgnoreCase));
			var field = type == null ? null : type.GetField(name, BindingFlags.Public | BindingFlags.Static);
			return field == null ? 0 : (int)field.GetValue(null);
		}
	}
}
