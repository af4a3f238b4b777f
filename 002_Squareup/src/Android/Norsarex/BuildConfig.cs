/*
 * Exposes a Java BuildConfig class to C# through JNI. Its string and int values are copied in as
 * C# constants, while Debug is read from the Java static field on every access. The Java class
 * handle is looked up once and cached in java_class_handle, which class_ref, the constructor and
 * Debug all share. The public constructor creates a new Java instance, and the internal one wraps
 * an existing reference.
 */
namespace Android.Norsarex {
    
    
    [global::Android.Runtime.RegisterAttribute("android/norsarex/BuildConfig", DoNotGenerateAcw=true)]
    public sealed class BuildConfig : global::Java.Lang.Object {
        
        /// <java-name>
        /// APPLICATION_ID
        /// </java-name>
        [global::Android.Runtime.RegisterAttribute("APPLICATION_ID")]
        public const string ApplicationId = "android.norsarex";

        /// <summary>
        /// Starts at zero. FindClass fills it through the ref argument on first use, so later
        /// class_ref reads reuse the cached handle.
        /// </summary>
        internal static System.IntPtr java_class_handle;

        internal static System.IntPtr class_ref {
            get {
                return global::Android.Runtime.JNIEnv.FindClass("android/norsarex/BuildConfig", ref java_class_handle);
            }
        }

        protected override System.IntPtr ThresholdClass {
            get {
                return class_ref;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return typeof(BuildConfig);
            }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer says whether this wrapper takes
        /// ownership of the passed reference.
        /// </summary>
        internal BuildConfig(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : 
                base(javaReference, transfer) {
        }

        private static System.IntPtr id_ctor;

        [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
        public BuildConfig() : 
                base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer) {
            // A handle that is already set means the Java object exists, so no second instance is
            // created.
            if ((this.Handle != global::System.IntPtr.Zero)) {
                return;
            }
            try  {
                // For a managed subclass, the instance is created from the subclass's own type and
                // signature, so the Java object matches the derived type rather than BuildConfig.
                if ((this.GetType() != typeof(BuildConfig))) {
                    this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(this.GetType(), "()V"), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, "()V");
                    return;
                }
                // The constructor method ID is looked up only once and kept in id_ctor for later
                // constructions.
                if ((id_ctor == global::System.IntPtr.Zero)) {
                    id_ctor = global::Android.Runtime.JNIEnv.GetMethodID(class_ref, "<init>", "()V");
                }
                // StartCreateInstance returns a local reference, which TransferLocalRef hands to
                // this wrapper. FinishCreateInstance then runs the Java "()V" constructor on it.
                this.SetHandle(global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                global::Android.Runtime.JNIEnv.FinishCreateInstance(this.Handle, class_ref, id_ctor);
            }
            finally {
            }
        }
        
        /// <java-name>
        /// BUILD_TYPE
        /// </java-name>
        [global::Android.Runtime.RegisterAttribute("BUILD_TYPE")]
        public const string BuildType = "debug";

        /// <java-name>
        /// DEBUG
        /// </java-name>
        [global::Android.Runtime.RegisterAttribute("DEBUG")]
        public static bool Debug {
            get {
                // Only the field ID is cached. The boolean ("Z" signature) is fetched from Java on
                // each call.
                if ((field_DEBUG_id_z == global::System.IntPtr.Zero)) {
                    field_DEBUG_id_z = global::Android.Runtime.JNIEnv.GetStaticFieldID(class_ref, "DEBUG", "Z");
                }
                return global::Android.Runtime.JNIEnv.GetStaticBooleanField(class_ref, field_DEBUG_id_z);
            }
        }
        private static System.IntPtr field_DEBUG_id_z;
        
        /// <java-name>
        /// FLAVOR
        /// </java-name>
        [global::Android.Runtime.RegisterAttribute("FLAVOR")]
        public const string Flavor = "";
        
        /// <java-name>
        /// VERSION_CODE
        /// </java-name>
        [global::Android.Runtime.RegisterAttribute("VERSION_CODE")]
        public const int VersionCode = 1;
        
        /// <java-name>
        /// VERSION_NAME
        /// </java-name>
        [global::Android.Runtime.RegisterAttribute("VERSION_NAME")]
        public const string VersionName = "1.0";
    }
}
