/*
 * Binds a Java class that has a public no-argument constructor and one static method, which takes
 * a string and returns a Java Integer object. Both reach Java through JNI, with IDs cached on
 * first use.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Sollaza.Svgandroid {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGColors']"
	[global::Android.Runtime.Register ("com/sollaza/svgandroid/SVGColors", DoNotGenerateAcw=true)]
	public class SVGColors : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/sollaza/svgandroid/SVGColors", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SVGColors); }
		}

		protected SVGColors (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGColors']/constructor[@name='SVGColors' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public SVGColors () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Handle that is already set means the Java peer exists, so no new Java object is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// A managed subclass is created from its own Java counterpart type, found through
				// GetType(), instead of through the cached constructor ID.
				if (GetType () != typeof (SVGColors)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// The handle is attached before FinishCreateInstance runs the Java constructor, so
				// callbacks during construction can already find this instance.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);

				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_mapColor_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGColors']/method[@name='mapColor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("mapColor", "(Ljava/lang/String;)Ljava/lang/Integer;", "")]
		public unsafe static global::Java.Lang.Integer MapColor (string p0)
		{
			// As a static call it needs no peer object, only class_ref and the cached method ID.
			if (id_mapColor_Ljava_lang_String_ == IntPtr.Zero)
				id_mapColor_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "mapColor", "(Ljava/lang/String;)Ljava/lang/Integer;");
			// The managed string is copied into a new Java string held as a local reference, which
			// the finally block deletes even if the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The result is a boxed Java Integer, which is a reference type, so the Java
				// method can return null and callers must allow for it before reading an int
				// value.
				global::Java.Lang.Integer __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (JNIEnv.CallStaticObjectMethod  (class_ref, id_mapColor_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
