/*
 * Wraps a Java object that exposes two rectangles, a picture, a picture drawable and a resized
 * picture, each reached through a JNI call whose method ID is cached on first use. Each returned
 * Java object is wrapped as a managed object that takes over the local reference the call
 * produced. The only constructor wraps an existing Java reference, so managed code receives
 * instances from Java or builds them through a subclass. Java can also reach managed overrides of
 * each member through the n_ callbacks, which convert the managed result back into a local JNI
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Sollaza.Svgandroid {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVG']"
	[global::Android.Runtime.Register ("com/sollaza/svgandroid/SVG", DoNotGenerateAcw=true)]
	public class SVG : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/sollaza/svgandroid/SVG", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SVG); }
		}

		/// <summary>
		/// Wraps a Java reference that was created elsewhere. The transfer argument states whether
		/// this wrapper takes ownership of that reference.
		/// </summary>
		protected SVG (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getBounds;
#pragma warning disable 0169
		static Delegate GetGetBoundsHandler ()
		{
			if (cb_getBounds == null)
				cb_getBounds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBounds);
			return cb_getBounds;
		}

		/// <summary>
		/// Callback for Java calls into a managed override of Bounds. The peer is found without
		/// taking ownership of the incoming reference, and the managed result goes back to Java as
		/// a new local reference, which the JNI caller then owns.
		/// </summary>
		static IntPtr n_GetBounds (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.SVG> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Bounds);
		}
#pragma warning restore 0169

		static IntPtr id_getBounds;
		/// <summary>
		/// The Register attribute sits on the getter because the getter is what maps to the Java
		/// method getBounds, which makes this a read-only property.
		/// </summary>
		public virtual unsafe global::Android.Graphics.RectF Bounds {
			[global::Android.Runtime.Register ("getBounds", "()Landroid/graphics/RectF;", "GetGetBoundsHandler")]
			get {
				if (id_getBounds == IntPtr.Zero)
					id_getBounds = JNIEnv.GetMethodID (class_ref, "getBounds", "()Landroid/graphics/RectF;");
				try {

					// TransferLocalRef lets the wrapper take over and release the local reference
					// the call returned, so references do not pile up across repeated reads. Every
					// read calls Java again, and no result is cached in managed code.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (JNIEnv.CallObjectMethod  (Handle, id_getBounds), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBounds", "()Landroid/graphics/RectF;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getLimits;
#pragma warning disable 0169
		static Delegate GetGetLimitsHandler ()
		{
			if (cb_getLimits == null)
				cb_getLimits = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLimits);
			return cb_getLimits;
		}

		static IntPtr n_GetLimits (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.SVG> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Limits);
		}
#pragma warning restore 0169

		static IntPtr id_getLimits;
		/// <summary>
		/// Works the same way as Bounds, with the same reference ownership, but calls the Java
		/// method getLimits.
		/// </summary>
		public virtual unsafe global::Android.Graphics.RectF Limits {
			[global::Android.Runtime.Register ("getLimits", "()Landroid/graphics/RectF;", "GetGetLimitsHandler")]
			get {
				if (id_getLimits == IntPtr.Zero)
					id_getLimits = JNIEnv.GetMethodID (class_ref, "getLimits", "()Landroid/graphics/RectF;");
				try {

					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (JNIEnv.CallObjectMethod  (Handle, id_getLimits), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLimits", "()Landroid/graphics/RectF;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getPicture;
#pragma warning disable 0169
		static Delegate GetGetPictureHandler ()
		{
			if (cb_getPicture == null)
				cb_getPicture = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPicture);
			return cb_getPicture;
		}

		static IntPtr n_GetPicture (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.SVG> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Picture);
		}
#pragma warning restore 0169

		static IntPtr id_getPicture;
		/// <summary>
		/// Each read makes a new JNI call and wraps whatever Picture the Java getPicture returns.
		/// </summary>
		public virtual unsafe global::Android.Graphics.Picture Picture {
			[global::Android.Runtime.Register ("getPicture", "()Landroid/graphics/Picture;", "GetGetPictureHandler")]
			get {
				if (id_getPicture == IntPtr.Zero)
					id_getPicture = JNIEnv.GetMethodID (class_ref, "getPicture", "()Landroid/graphics/Picture;");
				try {

					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.Picture> (JNIEnv.CallObjectMethod  (Handle, id_getPicture), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.Picture> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPicture", "()Landroid/graphics/Picture;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_createPictureDrawable;
#pragma warning disable 0169
		static Delegate GetCreatePictureDrawableHandler ()
		{
			if (cb_createPictureDrawable == null)
				cb_createPictureDrawable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreatePictureDrawable);
			return cb_createPictureDrawable;
		}

		static IntPtr n_CreatePictureDrawable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.SVG> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreatePictureDrawable ());
		}
#pragma warning restore 0169

		static IntPtr id_createPictureDrawable;
		/// <summary>
		/// Exposed as a method rather than a property, matching the Java name. Each call goes to
		/// Java and wraps the returned drawable, taking ownership of its reference.
		/// </summary>
		[global::Android.Runtime.Register ("createPictureDrawable", "()Landroid/graphics/drawable/PictureDrawable;", "GetCreatePictureDrawableHandler")]
		public virtual unsafe global::Android.Graphics.Drawables.PictureDrawable CreatePictureDrawable ()
		{
			if (id_createPictureDrawable == IntPtr.Zero)
				id_createPictureDrawable = JNIEnv.GetMethodID (class_ref, "createPictureDrawable", "()Landroid/graphics/drawable/PictureDrawable;");
			try {

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.PictureDrawable> (JNIEnv.CallObjectMethod  (Handle, id_createPictureDrawable), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.PictureDrawable> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createPictureDrawable", "()Landroid/graphics/drawable/PictureDrawable;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_resizePicture_II;
#pragma warning disable 0169
		static Delegate GetResizePicture_IIHandler ()
		{
			if (cb_resizePicture_II == null)
				cb_resizePicture_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_ResizePicture_II);
			return cb_resizePicture_II;
		}

		/// <summary>
		/// Callback for Java calls into a managed override of ResizePicture. The two ints arrive
		/// unchanged from the JNI call and are passed in the same order.
		/// </summary>
		static IntPtr n_ResizePicture_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Sollaza.Svgandroid.SVG> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ResizePicture (p0, p1));
		}
#pragma warning restore 0169

		static IntPtr id_resizePicture_II;
		[global::Android.Runtime.Register ("resizePicture", "(II)Landroid/graphics/Picture;", "GetResizePicture_IIHandler")]
		public virtual unsafe global::Android.Graphics.Picture ResizePicture (int p0, int p1)
		{
			if (id_resizePicture_II == IntPtr.Zero)
				id_resizePicture_II = JNIEnv.GetMethodID (class_ref, "resizePicture", "(II)Landroid/graphics/Picture;");
			try {
				// The ints go to Java in parameter order. The array lives on the stack, so it is
				// valid only for the calls inside this method.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);

				// For a subclass, the path looks up the method ID on ThresholdClass on every call,
				// so an override that calls the base method reaches the Java implementation
				// instead of itself.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Picture> (JNIEnv.CallObjectMethod  (Handle, id_resizePicture_II, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Picture> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "resizePicture", "(II)Landroid/graphics/Picture;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
