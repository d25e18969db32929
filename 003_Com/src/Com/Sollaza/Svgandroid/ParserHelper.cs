/*
 * Binds a Java class to managed code through JNI. Each managed instance holds a handle to its Java
 * peer, and each member resolves a field or method ID once, caches it in a static field and
 * forwards the call through JNIEnv. Instance calls dispatch virtually when the object is exactly
 * this type, and non-virtually on the Java class when it is a managed subclass. Java can call
 * managed overrides back through the static n_ callbacks, whose delegates are built once by the
 * handler that each Register attribute names. The class has no instance fields, so all state, such
 * as pos, lives in the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Sollaza.Svgandroid {

	[global::Android.Runtime.Register ("com/sollaza/svgandroid/ParserHelper", DoNotGenerateAcw=true)]
	public class ParserHelper : global::Java.Lang.Object {
		/// <summary>
		/// Reads and writes the Java int field "pos" directly (JNI signature "I") rather than
		/// through a method. No managed copy is kept, so each access reads or writes the Java
		/// object itself.
		/// </summary>
		[global::Android.Runtime.Register ("pos")]
		public int Pos {
			get {
				// Zero means the ID has not been looked up yet, and get and set share this one
				// cache.
				if (id_pos == IntPtr.Zero)
					id_pos = JNIEnv.GetFieldID (class_ref, "pos", "I");
				return JNIEnv.GetIntField (Handle, id_pos);
			} 
			set {
				if (id_pos == IntPtr.Zero)
					id_pos = JNIEnv.GetFieldID (class_ref, "pos", "I");
				try {
				JNIEnv.SetField (Handle, id_pos, value);
				} finally {
				}

			}
		}

		static IntPtr id_pos;
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass stores the class reference in java_class_handle through the ref argument, so
		/// later accesses reuse it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/sollaza/svgandroid/ParserHelper", ref java_class_handle);
			}
		}

		/// <summary>
		/// Each instance method compares this with GetType() to choose between virtual and
		/// non-virtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ParserHelper); }
		}

		protected ParserHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_CharSequence_I;
		/// <summary>
		/// Handle is already non-zero when the managed peer is being made for an existing Java
		/// object, and then no second Java object is created.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/CharSequence;I)V", "")]
		public unsafe ParserHelper (Java.Lang.ICharSequence p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The local reference made from p0 is deleted in the finally block on every path,
			// including the early return and any exception.
			IntPtr native_p0 = global::Android.Runtime.CharSequence.ToLocalJniHandle (p0);
			try {

				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// A managed subclass has its own Java counterpart, so it is created from GetType()
				// and its constructor is found by signature, because the cached ID fits this class
				// only.
				if (GetType () != typeof (ParserHelper)) {
					// SetHandle runs before FinishCreateInstance calls the Java constructor, so
					// callbacks made during construction can already find this peer.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/CharSequence;I)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/CharSequence;I)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_CharSequence_I == IntPtr.Zero)
					id_ctor_Ljava_lang_CharSequence_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/CharSequence;I)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_CharSequence_I, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_CharSequence_I, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Uses the same Java constructor and cached ID as the overload above, after converting the
		/// string to a Java char sequence.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/CharSequence;I)V", "")]
		public unsafe ParserHelper (string p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.CharSequence.ToLocalJniHandle (p0);
			try {

				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				if (GetType () != typeof (ParserHelper)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/CharSequence;I)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/CharSequence;I)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_CharSequence_I == IntPtr.Zero)
					id_ctor_Ljava_lang_CharSequence_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/CharSequence;I)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_CharSequence_I, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_CharSequence_I, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Built once by GetAdvanceHandler, which is named in the Register attribute below, so the
		/// runtime can bind Java's advance to a managed override.
		/// </summary>
		static Delegate cb_advance;
#pragma warning disable 0169
		static Delegate GetAdvanceHandler ()
		{
			if (cb_advance == null)
				cb_advance = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Advance);
			return cb_advance;
		}

		/// <summary>
		/// Finds the managed peer without taking ownership, since the JNI caller owns the
		/// reference, then calls the virtual method so that any override runs.
		/// </summary>
		static void n_Advance (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.ParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Advance ();
		}
#pragma warning restore 0169

		static IntPtr id_advance;
		[global::Android.Runtime.Register ("advance", "()V", "GetAdvanceHandler")]
		public virtual unsafe void Advance ()
		{
			if (id_advance == IntPtr.Zero)
				id_advance = JNIEnv.GetMethodID (class_ref, "advance", "()V");
			try {
				// For a subclass, a virtual JNI call would land back in its managed override and
				// recurse, so the Java class's own method is called non-virtually instead. That
				// method ID is looked up again on every call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_advance);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "advance", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Because the method is static there is no dispatch choice: the call binds to class_ref
		/// and the cached static method ID, and both ints pass through unchanged.
		/// </summary>
		static IntPtr id_buildFloat_II;
		[global::Android.Runtime.Register ("buildFloat", "(II)F", "")]
		public unsafe static float BuildFloat (int p0, int p1)
		{
			if (id_buildFloat_II == IntPtr.Zero)
				id_buildFloat_II = JNIEnv.GetStaticMethodID (class_ref, "buildFloat", "(II)F");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				float __ret = JNIEnv.CallStaticFloatMethod  (class_ref, id_buildFloat_II, __args);
				return __ret;
			} finally {
			}
		}

		static Delegate cb_nextFloat;
#pragma warning disable 0169
		static Delegate GetNextFloatHandler ()
		{
			if (cb_nextFloat == null)
				cb_nextFloat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_NextFloat);
			return cb_nextFloat;
		}

		/// <summary>
		/// Hands the managed result back to Java as the native method's float return value.
		/// </summary>
		static float n_NextFloat (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.ParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NextFloat ();
		}
#pragma warning restore 0169

		static IntPtr id_nextFloat;
		[global::Android.Runtime.Register ("nextFloat", "()F", "GetNextFloatHandler")]
		public virtual unsafe float NextFloat ()
		{
			if (id_nextFloat == IntPtr.Zero)
				id_nextFloat = JNIEnv.GetMethodID (class_ref, "nextFloat", "()F");
			try {
				if (GetType () == ThresholdType)
					return  JNIEnv.CallFloatMethod  (Handle, id_nextFloat);
				else
					return  JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "nextFloat", "()F"));
			} finally {
			}
		}

		static Delegate cb_parseFloat;
#pragma warning disable 0169
		static Delegate GetParseFloatHandler ()
		{
			if (cb_parseFloat == null)
				cb_parseFloat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_ParseFloat);
			return cb_parseFloat;
		}

		static float n_ParseFloat (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.ParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ParseFloat ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Like NextFloat, this takes no arguments and returns a float. Any state change stays in
		/// the Java object and can be read only through its members, such as Pos.
		/// </summary>
		static IntPtr id_parseFloat;
		[global::Android.Runtime.Register ("parseFloat", "()F", "GetParseFloatHandler")]
		public virtual unsafe float ParseFloat ()
		{
			if (id_parseFloat == IntPtr.Zero)
				id_parseFloat = JNIEnv.GetMethodID (class_ref, "parseFloat", "()F");
			try {
				if (GetType () == ThresholdType)
					return  JNIEnv.CallFloatMethod  (Handle, id_parseFloat);
				else
					return  JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "parseFloat", "()F"));
			} finally {
			}
		}

		static Delegate cb_skipNumberSeparator;
#pragma warning disable 0169
		static Delegate GetSkipNumberSeparatorHandler ()
		{
			if (cb_skipNumberSeparator == null)
				cb_skipNumberSeparator = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SkipNumberSeparator);
			return cb_skipNumberSeparator;
		}

		static void n_SkipNumberSeparator (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.ParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SkipNumberSeparator ();
		}
#pragma warning restore 0169

		static IntPtr id_skipNumberSeparator;
		/// <summary>
		/// SkipNumberSeparator and SkipWhitespace follow the same pattern as Advance: no arguments,
		/// no result, and an effect only on the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("skipNumberSeparator", "()V", "GetSkipNumberSeparatorHandler")]
		public virtual unsafe void SkipNumberSeparator ()
		{
			if (id_skipNumberSeparator == IntPtr.Zero)
				id_skipNumberSeparator = JNIEnv.GetMethodID (class_ref, "skipNumberSeparator", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_skipNumberSeparator);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "skipNumberSeparator", "()V"));
			} finally {
			}
		}

		static Delegate cb_skipWhitespace;
#pragma warning disable 0169
		static Delegate GetSkipWhitespaceHandler ()
		{
			if (cb_skipWhitespace == null)
				cb_skipWhitespace = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SkipWhitespace);
			return cb_skipWhitespace;
		}

		static void n_SkipWhitespace (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.ParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SkipWhitespace ();
		}
#pragma warning restore 0169

		static IntPtr id_skipWhitespace;
		[global::Android.Runtime.Register ("skipWhitespace", "()V", "GetSkipWhitespaceHandler")]
		public virtual unsafe void SkipWhitespace ()
		{
			if (id_skipWhitespace == IntPtr.Zero)
				id_skipWhitespace = JNIEnv.GetMethodID (class_ref, "skipWhitespace", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_skipWhitespace);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "skipWhitespace", "()V"));
			} finally {
			}
		}

	}
}
