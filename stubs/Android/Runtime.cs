// Stand-in for Android.Runtime (Mono.Android): the attributes and interop types the code names.
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Constructor | AttributeTargets.Property)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
		}

		public RegisterAttribute(string name, string signature, string connector)
		{
		}

		public bool DoNotGenerateAcw { get; set; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	/// <summary>There is no Java VM here: handles are all zero.</summary>
	public static class JNIEnv
	{
		public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
		{
			// Returns the cached handle as given, with no lookup, unlike Mono.Android, which finds
			// the Java class and caches its handle.
			return cachedJniClassHandle;
		}

		public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params object[] parameters)
		{
			return IntPtr.Zero;
		}

		public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params object[] parameters)
		{
			return IntPtr.Zero;
		}

		public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params object[] parameters)
		{
		}

		public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params object[] parameters)
		{
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
		{
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string sig)
		{
			return IntPtr.Zero;
		}

		public static bool GetStaticBooleanField(IntPtr jclass, IntPtr jfieldID)
		{
			return false;
		}
	}
}
