// Stand-in for the Java.Lang and Java.IO bindings (Mono.Android).
using System;

namespace Java.Lang
{
	public class Object : Android.Runtime.IJavaObject
	{
		public IntPtr Handle { get; private set; }

		public Object()
		{
		}

		protected Object(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
		{
			Handle = javaReference;
		}

		protected virtual IntPtr ThresholdClass { get { return IntPtr.Zero; } }
		protected virtual Type ThresholdType { get { return GetType(); } }

		protected void SetHandle(IntPtr value, Android.Runtime.JniHandleOwnership transfer)
		{
			Handle = value;
		}

		public void Dispose()
		{
		}
	}
}

namespace Java.IO
{
	/// <summary>A path on the file system.</summary>
	public class File : Java.Lang.Object
	{
		public File(string path)
		{
			Path = path;
		}

		public string Path { get; }

		public bool Exists()
		{
			return System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
		}

		public bool Mkdirs()
		{
			if (System.IO.Directory.Exists(Path))
				return false;
			System.IO.Directory.CreateDirectory(Path);
			return true;
		}

		public bool CreateNewFile()
		{
			if (Exists())
				return false;
			System.IO.File.Create(Path).Dispose();
			return true;
		}

		/// <summary>
		/// Only files are deleted here; java.io.File.delete also removes an empty directory, which
		/// gives false in this stub.
		/// </summary>
		public bool Delete()
		{
			if (!System.IO.File.Exists(Path))
				return false;
			System.IO.File.Delete(Path);
			return true;
		}
	}
}
