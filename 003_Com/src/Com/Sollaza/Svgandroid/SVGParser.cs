/*
 * Bridges C# callers to the Java class com/sollaza/svgandroid/SVGParser and its nested Java
 * classes through JNI, with one managed peer type for each Java class. A call finds the Java class
 * once, caches a method ID on first use, turns managed arguments such as strings, streams, arrays
 * and lists into local JNI references, invokes Java, wraps any returned object with GetObject, and
 * releases the argument references it created in a finally block. Overridable members are paired
 * with an n_ callback that Java invokes on a managed subclass. Instance calls pick virtual or
 * nonvirtual JNI dispatch by comparing GetType() with ThresholdType.
 */
using System;
using Android.Runtime;

namespace Com.Sollaza.Svgandroid
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']"
    [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser", DoNotGenerateAcw = true)]
    public class SVGParser : global::Java.Lang.Object
    {
        /// <summary>
        /// Holds the JNI class reference for SVGParser once FindClass has filled it in. It stays
        /// IntPtr.Zero until class_ref is first read, and every method ID lookup in this class
        /// depends on it.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// FindClass takes the cache field by ref, so only the first read looks the class up and
        /// stores the handle there. Later reads return the stored handle without another lookup.
        /// The string uses JNI slash notation and must match the Java class name exactly, or the
        /// lookup fails and every member below fails with it.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser", ref java_class_handle);
            }
        }

        /// <summary>
        /// Gives the Java class whose own method bodies the nonvirtual branches call. Those
        /// branches run when the managed object is a subclass, which lets a managed override reach
        /// the SVGParser implementation instead of being dispatched back to itself.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// Instance members compare GetType() against this value. Equality means the object is
        /// exactly SVGParser and plain virtual JNI dispatch can be used. Any other type means a
        /// managed subclass, and the nonvirtual path is taken.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return typeof(SVGParser); }
        }

        /// <summary>
        /// Lets the runtime wrap a Java object that already exists, for example one returned from a
        /// Java method through GetObject. The ownership value tells the base class whether to take
        /// over the passed reference and release it or leave it with the caller.
        /// </summary>
        protected SVGParser(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Method ID of the Java no-argument constructor. It is looked up on the first direct
        /// construction of SVGParser and reused afterwards, and zero means not yet looked up.
        /// </summary>
        static IntPtr id_ctor;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/constructor[@name='SVGParser' and count(parameter)=0]"
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public SVGParser() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // The base constructor ran with IntPtr.Zero. A non-zero Handle here means the Java
            // object already exists and this managed peer is being attached to it, for instance
            // when Java created the object first. Returning early stops a second Java object from
            // being created.
            if (Handle != global::System.IntPtr.Zero)
                return;

            try
            {

                // A managed subclass has its own Java class, so its Java object must come from
                // that class. Instead of SVGParser's cached constructor ID, the runtime resolves
                // the "()V" constructor from the subclass type.
                if (GetType() != typeof(SVGParser))
                {
                    // StartCreateInstance allocates the Java object without running its
                    // constructor and returns a local reference. TransferLocalRef lets SetHandle
                    // take ownership of that reference, so it is not deleted separately here.
                    SetHandle(
                        global::Android.Runtime.JNIEnv.StartCreateInstance(GetType(), "()V"),
                        JniHandleOwnership.TransferLocalRef);
                    // The Java constructor runs only after SetHandle has bound the handle to this
                    // peer. Any callback the constructor makes into overridden members can then
                    // find this managed object. Returning here skips the SVGParser-specific path
                    // below.
                    global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "()V");
                    return;
                }

                // The ID is fetched with GetMethodID on "<init>" on the first direct construction
                // only. Every later SVGParser() call reuses the stored value.
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
                // Allocates an uninitialized SVGParser Java object from the cached class and
                // constructor ID. The returned local reference is handed to SetHandle with
                // ownership.
                SetHandle(
                    global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
                // Runs the no-argument Java constructor on the object that was just bound, which
                // completes construction. The empty finally block below leaves nothing to release,
                // because this constructor creates no argument references.
                global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Caches the static method ID for the two-argument getSVGFromAsset. Each overload has its
        /// own field, and the JNI signature is encoded in the field name, so overloads cannot share
        /// an ID.
        /// </summary>
        static IntPtr id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromAsset' and count(parameter)=2 and parameter[1][@type='android.content.res.AssetManager'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register("getSVGFromAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromAsset(global::Android.Content.Res.AssetManager p0, string p1)
        {
            // The static method ID is looked up the first time and cached. The signature string
            // must match the Java declaration byte for byte: parameter types in order, then the
            // return type after the closing parenthesis. A mismatch makes the lookup fail.
            if (id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_ == IntPtr.Zero)
                id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;)Lcom/sollaza/svgandroid/SVG;");
            // Copies the managed string into a new Java string and returns a local reference. That
            // reference belongs to this method and is deleted in the finally block, including when
            // the Java call throws.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                // Argument slots live on the stack for this call only. Their order must follow the
                // signature exactly: slot 0 is the AssetManager and slot 1 is the Java string.
                JValue* __args = stackalloc JValue[2];
                // The AssetManager is already a Java object, so its existing handle is passed and
                // no new reference is created. That is why only native_p1 needs cleanup.
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                // CallStaticObjectMethod returns a local reference to the Java result. GetObject
                // with TransferLocalRef takes ownership of that reference and returns a managed
                // SVG wrapper, reusing an existing peer when that Java object already has one. A
                // null Java result comes back as null.
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                // Local references count against a limited per-thread table. Without this delete,
                // repeated calls from a long-lived managed thread would keep adding Java strings
                // to that table.
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// Caches the ID of the four-argument overload, whose signature differs by the trailing
        /// "II".
        /// </summary>
        static IntPtr id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_II;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromAsset' and count(parameter)=4 and parameter[1][@type='android.content.res.AssetManager'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [global::Android.Runtime.Register("getSVGFromAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;II)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromAsset(global::Android.Content.Res.AssetManager p0, string p1, int p2, int p3)
        {
            // Looked up separately from the two-argument overload because JNI resolves methods by
            // name and full signature together.
            if (id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_II == IntPtr.Zero)
                id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_II = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;II)Lcom/sollaza/svgandroid/SVG;");
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                // The slots follow the signature order (AssetManager, String, int, int). Swapping
                // slots 2 and 3 would pass the two ints to Java in the wrong positions, and JNI
                // raises no error for it.
                JValue* __args = stackalloc JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(native_p1);
                // The ints are copied by value into the JValue slots and need no conversion or
                // cleanup.
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromAsset_Landroid_content_res_AssetManager_Ljava_lang_String_II, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// Caches the ID of getSVGFromInputStream taking a java.io.InputStream, which the managed
        /// signature exposes as a System.IO.Stream.
        /// </summary>
        static IntPtr id_getSVGFromInputStream_Ljava_io_InputStream_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromInputStream' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
        [global::Android.Runtime.Register("getSVGFromInputStream", "(Ljava/io/InputStream;)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromInputStream(global::System.IO.Stream p0)
        {
            if (id_getSVGFromInputStream_Ljava_io_InputStream_ == IntPtr.Zero)
                id_getSVGFromInputStream_Ljava_io_InputStream_ = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromInputStream", "(Ljava/io/InputStream;)Lcom/sollaza/svgandroid/SVG;");
            // InputStreamAdapter wraps the .NET Stream as a Java InputStream and returns a local
            // reference to the adapter. Java then reads through the adapter, which pulls bytes
            // from the managed stream.
            IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromInputStream_Ljava_io_InputStream_, __args), JniHandleOwnership.TransferLocalRef);
                // The result is wrapped before the finally block runs. Deleting the adapter
                // reference afterwards removes only this local reference and leaves alone any
                // reference the Java side may still hold.
                return __ret;
            }
            finally
            {
                // Releases the adapter's local reference even when the Java call throws, so
                // repeated parses do not fill the local reference table.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Caches the ID of the three-argument stream overload, whose signature ends in "II".
        /// </summary>
        static IntPtr id_getSVGFromInputStream_Ljava_io_InputStream_II;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromInputStream' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [global::Android.Runtime.Register("getSVGFromInputStream", "(Ljava/io/InputStream;II)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromInputStream(global::System.IO.Stream p0, int p1, int p2)
        {
            if (id_getSVGFromInputStream_Ljava_io_InputStream_II == IntPtr.Zero)
                id_getSVGFromInputStream_Ljava_io_InputStream_II = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromInputStream", "(Ljava/io/InputStream;II)Lcom/sollaza/svgandroid/SVG;");
            // The same stream adaptation as the one-argument overload. The two ints then follow in
            // slots 1 and 2.
            IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle(p0);
            try
            {
                // The slots follow the signature order: the adapted stream, then the two ints in
                // the order they were passed.
                JValue* __args = stackalloc JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromInputStream_Ljava_io_InputStream_II, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Caches the ID of getSVGFromResource taking Resources and one int.
        /// </summary>
        static IntPtr id_getSVGFromResource_Landroid_content_res_Resources_I;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromResource' and count(parameter)=2 and parameter[1][@type='android.content.res.Resources'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register("getSVGFromResource", "(Landroid/content/res/Resources;I)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromResource(global::Android.Content.Res.Resources p0, int p1)
        {
            if (id_getSVGFromResource_Landroid_content_res_Resources_I == IntPtr.Zero)
                id_getSVGFromResource_Landroid_content_res_Resources_I = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromResource", "(Landroid/content/res/Resources;I)Lcom/sollaza/svgandroid/SVG;");
            // This overload converts nothing into a new JNI reference. The Resources handle and
            // the int are passed directly, so the finally block has nothing to free.
            try
            {
                JValue* __args = stackalloc JValue[2];
                // Resources is a Java object and goes by its existing handle. The int follows by
                // value in slot 1.
                __args[0] = new JValue(p0);
                __args[1] = new JValue(p1);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromResource_Landroid_content_res_Resources_I, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Caches the ID of the four-argument resource overload, Resources followed by three ints.
        /// </summary>
        static IntPtr id_getSVGFromResource_Landroid_content_res_Resources_III;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromResource' and count(parameter)=4 and parameter[1][@type='android.content.res.Resources'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [global::Android.Runtime.Register("getSVGFromResource", "(Landroid/content/res/Resources;III)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromResource(global::Android.Content.Res.Resources p0, int p1, int p2, int p3)
        {
            if (id_getSVGFromResource_Landroid_content_res_Resources_III == IntPtr.Zero)
                id_getSVGFromResource_Landroid_content_res_Resources_III = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromResource", "(Landroid/content/res/Resources;III)Lcom/sollaza/svgandroid/SVG;");
            try
            {
                // The slots follow the signature "(Landroid/content/res/Resources;III)": slot 0 is
                // the Resources object and slots 1 to 3 hold the three ints in call order.
                JValue* __args = stackalloc JValue[4];
                __args[0] = new JValue(p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                __args[3] = new JValue(p3);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromResource_Landroid_content_res_Resources_III, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Caches the ID of getSVGFromString taking one Java string.
        /// </summary>
        static IntPtr id_getSVGFromString_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("getSVGFromString", "(Ljava/lang/String;)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromString(string p0)
        {
            if (id_getSVGFromString_Ljava_lang_String_ == IntPtr.Zero)
                id_getSVGFromString_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromString", "(Ljava/lang/String;)Lcom/sollaza/svgandroid/SVG;");
            // The whole managed string is copied into one Java string. For a large document that
            // copy lives until the delete in the finally block.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Caches the ID of the three-argument string overload, whose signature ends in "II".
        /// </summary>
        static IntPtr id_getSVGFromString_Ljava_lang_String_II;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='getSVGFromString' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [global::Android.Runtime.Register("getSVGFromString", "(Ljava/lang/String;II)Lcom/sollaza/svgandroid/SVG;", "")]
        public unsafe static global::Com.Sollaza.Svgandroid.SVG GetSVGFromString(string p0, int p1, int p2)
        {
            if (id_getSVGFromString_Ljava_lang_String_II == IntPtr.Zero)
                id_getSVGFromString_Ljava_lang_String_II = JNIEnv.GetStaticMethodID(class_ref, "getSVGFromString", "(Ljava/lang/String;II)Lcom/sollaza/svgandroid/SVG;");
            // The string becomes a Java local reference first. The two ints then go by value in
            // slots 1 and 2.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[3];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                __args[2] = new JValue(p2);
                global::Com.Sollaza.Svgandroid.SVG __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallStaticObjectMethod(class_ref, id_getSVGFromString_Ljava_lang_String_II, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Caches the ID of the static parsePath, which takes a string and returns an
        /// android.graphics.Path.
        /// </summary>
        static IntPtr id_parsePath_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser']/method[@name='parsePath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register("parsePath", "(Ljava/lang/String;)Landroid/graphics/Path;", "")]
        public unsafe static global::Android.Graphics.Path ParsePath(string p0)
        {
            if (id_parsePath_Ljava_lang_String_ == IntPtr.Zero)
                id_parsePath_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "parsePath", "(Ljava/lang/String;)Landroid/graphics/Path;");
            // The string argument is converted exactly as in GetSVGFromString.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                // The returned Java object is wrapped as Android.Graphics.Path instead of SVG,
                // following the return type in the signature.
                global::Android.Graphics.Path __ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Path>(JNIEnv.CallStaticObjectMethod(class_ref, id_parsePath_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$Builder", DoNotGenerateAcw = true)]
        public class Builder : global::Java.Lang.Object
        {
            /// <summary>
            /// Class reference cache for the nested Java class SVGParser$Builder. The "$" in the
            /// name is how Java names a nested class in JNI.
            /// </summary>
            internal static IntPtr java_class_handle;
            /// <summary>
            /// Same lazy lookup as the outer class_ref, but stored in Builder's own field. Outer
            /// and nested classes each keep their own cache.
            /// </summary>
            internal static IntPtr class_ref
            {
                get
                {
                    return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$Builder", ref java_class_handle);
                }
            }

            /// <summary>
            /// Nonvirtual calls from a managed subclass of Builder target SVGParser$Builder's
            /// implementation through this class.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            /// <summary>
            /// Builder's instance methods compare GetType() against this value to choose between
            /// virtual and nonvirtual dispatch.
            /// </summary>
            protected override global::System.Type ThresholdType
            {
                get { return typeof(Builder); }
            }

            /// <summary>
            /// Used when Java returns a Builder, for example from one of the setters below, and the
            /// runtime wraps it.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Constructor ID for SVGParser$Builder, kept apart from the outer SVGParser id_ctor
            /// because each nested class declares its own static field.
            /// </summary>
            static IntPtr id_ctor;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/constructor[@name='SVGParser.Builder' and count(parameter)=0]"
            [global::Android.Runtime.Register(".ctor", "()V", "")]
            public Builder() : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // A non-zero Handle means this peer is being attached to a Java Builder that
                // already exists, so no second Java object is made.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                try
                {

                    // A subclass of Builder gets its Java object from its own Java class, resolved
                    // by the runtime from GetType().
                    if (GetType() != typeof(Builder))
                    {
                        SetHandle(
                            global::Android.Runtime.JNIEnv.StartCreateInstance(GetType(), "()V"),
                            JniHandleOwnership.TransferLocalRef);
                        global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "()V");
                        return;
                    }

                    // This lookup happens only on the first direct construction of Builder itself.
                    // Subclass constructions returned above without touching id_ctor.
                    if (id_ctor == IntPtr.Zero)
                        id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
                    SetHandle(
                        global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor),
                        JniHandleOwnership.TransferLocalRef);
                    global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Holds the delegate that Java calls for build() on a managed subclass. It is created
            /// once by GetBuildHandler and reused afterwards.
            /// </summary>
            static Delegate cb_build;
#pragma warning disable 0169
            /// <summary>
            /// The Register attribute on Build names this method as a string. When a managed
            /// subclass is registered, the runtime finds it by that name and binds the returned
            /// delegate to the Java native method. Renaming it without changing the attribute
            /// breaks that binding.
            /// </summary>
            static Delegate GetBuildHandler()
            {
                // JNINativeWrapper.CreateDelegate wraps n_Build so that a managed exception thrown
                // inside the callback is handed back to Java and does not unwind across the native
                // boundary.
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_Build);
                return cb_build;
            }

            /// <summary>
            /// Java calls this when build() runs on a Java object backed by a managed subclass. The
            /// peer is found with DoNotTransfer because the caller owns native__this. Build is
            /// called virtually, so the subclass override runs, and the result becomes a fresh
            /// local reference that JNI returns to Java.
            /// </summary>
            static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.Build());
            }
#pragma warning restore 0169

            static IntPtr id_build;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='build' and count(parameter)=0]"
            [global::Android.Runtime.Register("build", "()Lcom/sollaza/svgandroid/SVG;", "GetBuildHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVG Build()
            {
                // Caches only the virtual-call ID. The nonvirtual branch below looks its ID up
                // again on every call.
                if (id_build == IntPtr.Zero)
                    id_build = JNIEnv.GetMethodID(class_ref, "build", "()Lcom/sollaza/svgandroid/SVG;");

                try
                {
                    // When the object is exactly Builder, a normal virtual call is enough. For a
                    // subclass, a virtual call would reach the subclass's Java override, which
                    // calls n_Build and the managed override again. If that override called
                    // base.Build(), the cycle would not end, so the nonvirtual call fixes the
                    // target to SVGParser$Builder's own build.
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallObjectMethod(Handle, id_build), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVG>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "build", "()Lcom/sollaza/svgandroid/SVG;")), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for ignoreDefs(boolean), built on first request by
            /// GetIgnoreDefs_ZHandler.
            /// </summary>
            static Delegate cb_ignoreDefs_Z;
#pragma warning disable 0169
            static Delegate GetIgnoreDefs_ZHandler()
            {
                if (cb_ignoreDefs_Z == null)
                    cb_ignoreDefs_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, IntPtr>)n_IgnoreDefs_Z);
                return cb_ignoreDefs_Z;
            }

            /// <summary>
            /// The JNI boolean arrives already marshalled as a managed bool. The Builder that the
            /// override returns becomes a local reference for Java.
            /// </summary>
            static IntPtr n_IgnoreDefs_Z(IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.IgnoreDefs(p0));
            }
#pragma warning restore 0169

            static IntPtr id_ignoreDefs_Z;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='ignoreDefs' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [global::Android.Runtime.Register("ignoreDefs", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetIgnoreDefs_ZHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder IgnoreDefs(bool p0)
            {
                // The ID for ignoreDefs is fetched with GetMethodID, not GetStaticMethodID,
                // because this is an instance method called on Handle.
                if (id_ignoreDefs_Z == IntPtr.Zero)
                    id_ignoreDefs_Z = JNIEnv.GetMethodID(class_ref, "ignoreDefs", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    // The same dispatch choice as Build. The boolean in slot 0 goes with either
                    // branch.
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_ignoreDefs_Z, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "ignoreDefs", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for replaceColors(Integer, Integer). Its Func has four
            /// IntPtr inputs, for the JNI env, this and the two boxed Integer references, and one
            /// IntPtr result.
            /// </summary>
            static Delegate cb_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_;
#pragma warning disable 0169
            static Delegate GetReplaceColors_Ljava_lang_Integer_Ljava_lang_Integer_Handler()
            {
                if (cb_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_ == null)
                    cb_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_ReplaceColors_Ljava_lang_Integer_Ljava_lang_Integer_);
                return cb_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_;
            }

            /// <summary>
            /// Callback for Java. Each Java Integer reference is wrapped with DoNotTransfer because
            /// the references belong to the JNI frame of the call. The override then runs with the
            /// managed wrappers.
            /// </summary>
            static IntPtr n_ReplaceColors_Ljava_lang_Integer_Ljava_lang_Integer_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The first boxed Integer from Java is wrapped here. Wrapping does not copy the
                // value into a managed int.
                global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(native_p0, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Integer p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(native_p1, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.ReplaceColors(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='replaceColors' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.Integer']]"
            [global::Android.Runtime.Register("replaceColors", "(Ljava/lang/Integer;Ljava/lang/Integer;)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetReplaceColors_Ljava_lang_Integer_Ljava_lang_Integer_Handler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder ReplaceColors(global::Java.Lang.Integer p0, global::Java.Lang.Integer p1)
            {
                // The signature takes java.lang.Integer objects, not primitive ints, so callers
                // must pass Java.Lang.Integer instances.
                if (id_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_ == IntPtr.Zero)
                    id_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_ = JNIEnv.GetMethodID(class_ref, "replaceColors", "(Ljava/lang/Integer;Ljava/lang/Integer;)Lcom/sollaza/svgandroid/SVGParser$Builder;");

                try
                {
                    JValue* __args = stackalloc JValue[2];
                    // Both Integer arguments go by their existing handles. No new references are
                    // created, which leaves the finally block empty.
                    __args[0] = new JValue(p0);
                    __args[1] = new JValue(p1);
                    global::Com.Sollaza.Svgandroid.SVGParser.Builder __ret;
                    // Stored in __ret, not returned directly, but otherwise dispatched the same
                    // way as ignoreDefs.
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_replaceColors_Ljava_lang_Integer_Ljava_lang_Integer_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "replaceColors", "(Ljava/lang/Integer;Ljava/lang/Integer;)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for setAsset(AssetManager, String).
            /// </summary>
            static Delegate cb_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetAsset_Landroid_content_res_AssetManager_Ljava_lang_String_Handler()
            {
                if (cb_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_ == null)
                    cb_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetAsset_Landroid_content_res_AssetManager_Ljava_lang_String_);
                return cb_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_;
            }

            /// <summary>
            /// Rebuilds managed arguments from Java ones: the AssetManager is wrapped with
            /// DoNotTransfer, and the Java string is copied into a managed string by GetString,
            /// which leaves the caller's reference alone.
            /// </summary>
            static IntPtr n_SetAsset_Landroid_content_res_AssetManager_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.Content.Res.AssetManager p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Res.AssetManager>(native_p0, JniHandleOwnership.DoNotTransfer);
                string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetAsset(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='setAsset' and count(parameter)=2 and parameter[1][@type='android.content.res.AssetManager'] and parameter[2][@type='java.lang.String']]"
            [global::Android.Runtime.Register("setAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetSetAsset_Landroid_content_res_AssetManager_Ljava_lang_String_Handler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder SetAsset(global::Android.Content.Res.AssetManager p0, string p1)
            {
                if (id_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;)Lcom/sollaza/svgandroid/SVGParser$Builder;");
                // Only the string needs a new local reference. The AssetManager goes by handle in
                // slot 0.
                IntPtr native_p1 = JNIEnv.NewString(p1);
                try
                {
                    JValue* __args = stackalloc JValue[2];
                    __args[0] = new JValue(p0);
                    __args[1] = new JValue(native_p1);
                    global::Com.Sollaza.Svgandroid.SVGParser.Builder __ret;
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_setAsset_Landroid_content_res_AssetManager_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setAsset", "(Landroid/content/res/AssetManager;Ljava/lang/String;)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // Deletes the Java string reference on every path out of SetAsset.
                    JNIEnv.DeleteLocalRef(native_p1);
                }
            }

            /// <summary>
            /// Cached callback delegate for setBytes(byte[]).
            /// </summary>
            static Delegate cb_setBytes_arrayB;
#pragma warning disable 0169
            static Delegate GetSetBytes_arrayBHandler()
            {
                if (cb_setBytes_arrayB == null)
                    cb_setBytes_arrayB = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetBytes_arrayB);
                return cb_setBytes_arrayB;
            }

            /// <summary>
            /// Java calls this for setBytes on a managed subclass. The override works on a managed
            /// copy of the Java array, not on the Java array itself.
            /// </summary>
            static IntPtr n_SetBytes_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // GetArray copies the Java byte[] into a new managed array. Writes the override
                // makes are invisible to Java until they are copied back.
                byte[] p0 = (byte[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(byte));
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetBytes(p0));
                // Copies the managed array back into the Java array after the override. For
                // example, an override that sets p0[0] = 7 leaves 7 in element 0 of the caller's
                // Java array. The null check skips the copy when Java passed no array.
                if (p0 != null)
                    JNIEnv.CopyArray(p0, native_p0);
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_setBytes_arrayB;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='setBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
            [global::Android.Runtime.Register("setBytes", "([B)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetSetBytes_arrayBHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder SetBytes(byte[] p0)
            {
                // Instance method ID for setBytes, cached on first use.
                if (id_setBytes_arrayB == IntPtr.Zero)
                    id_setBytes_arrayB = JNIEnv.GetMethodID(class_ref, "setBytes", "([B)Lcom/sollaza/svgandroid/SVGParser$Builder;");
                // NewArray creates a Java byte[] of the same length and copies every managed byte
                // into it. For a large buffer this is a full copy before the call.
                IntPtr native_p0 = JNIEnv.NewArray(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    global::Com.Sollaza.Svgandroid.SVGParser.Builder __ret;
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_setBytes_arrayB, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setBytes", "([B)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                    // Returned from inside the try, so the finally block below still copies the
                    // array back and deletes the reference before control returns.
                    return __ret;
                }
                finally
                {
                    // Runs only when the caller passed an array. First, any change Java made to
                    // its copy is written back into the managed array: if Java set element 2 to 0,
                    // p0[2] reads 0 afterwards. Then the Java array's local reference is deleted.
                    if (p0 != null)
                    {
                        JNIEnv.CopyArray(native_p0, p0);
                        JNIEnv.DeleteLocalRef(native_p0);
                    }
                }
            }

            /// <summary>
            /// Cached callback delegate for Builder.setDpi(float). It is unrelated to SVGHandler's
            /// field of the same name further down, since each class has its own static.
            /// </summary>
            static Delegate cb_setDpi_F;
#pragma warning disable 0169
            static Delegate GetSetDpi_FHandler()
            {
                if (cb_setDpi_F == null)
                    cb_setDpi_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, IntPtr>)n_SetDpi_F);
                return cb_setDpi_F;
            }

            /// <summary>
            /// The float arrives as a plain managed float. Only the returned Builder needs
            /// converting into a local reference.
            /// </summary>
            static IntPtr n_SetDpi_F(IntPtr jnienv, IntPtr native__this, float p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetDpi(p0));
            }
#pragma warning restore 0169

            static IntPtr id_setDpi_F;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='setDpi' and count(parameter)=1 and parameter[1][@type='float']]"
            [global::Android.Runtime.Register("setDpi", "(F)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetSetDpi_FHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder SetDpi(float p0)
            {
                // Builder's setDpi ID, taken from Builder's class_ref and the "(F)" signature,
                // which returns a Builder.
                if (id_setDpi_F == IntPtr.Zero)
                    id_setDpi_F = JNIEnv.GetMethodID(class_ref, "setDpi", "(F)Lcom/sollaza/svgandroid/SVGParser$Builder;");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_setDpi_F, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDpi", "(F)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for setInputStream(InputStream).
            /// </summary>
            static Delegate cb_setInputStream_Ljava_io_InputStream_;
#pragma warning disable 0169
            static Delegate GetSetInputStream_Ljava_io_InputStream_Handler()
            {
                if (cb_setInputStream_Ljava_io_InputStream_ == null)
                    cb_setInputStream_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetInputStream_Ljava_io_InputStream_);
                return cb_setInputStream_Ljava_io_InputStream_;
            }

            /// <summary>
            /// Java passes a java.io.InputStream. InputStreamInvoker.FromJniHandle wraps it as a
            /// .NET Stream without taking the caller's reference, so the override receives a Stream
            /// that reads from the Java stream.
            /// </summary>
            static IntPtr n_SetInputStream_Ljava_io_InputStream_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::System.IO.Stream p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetInputStream(p0));
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_setInputStream_Ljava_io_InputStream_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='setInputStream' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
            [global::Android.Runtime.Register("setInputStream", "(Ljava/io/InputStream;)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetSetInputStream_Ljava_io_InputStream_Handler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder SetInputStream(global::System.IO.Stream p0)
            {
                if (id_setInputStream_Ljava_io_InputStream_ == IntPtr.Zero)
                    id_setInputStream_Ljava_io_InputStream_ = JNIEnv.GetMethodID(class_ref, "setInputStream", "(Ljava/io/InputStream;)Lcom/sollaza/svgandroid/SVGParser$Builder;");
                // Wraps the managed Stream as a Java InputStream local reference, the same way the
                // static stream overloads do.
                IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    global::Com.Sollaza.Svgandroid.SVGParser.Builder __ret;
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_setInputStream_Ljava_io_InputStream_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setInputStream", "(Ljava/io/InputStream;)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // Only the adapter's local reference is deleted here. Whatever the Java
                    // Builder keeps of the stream is outside this reference.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for setResource(Resources, int).
            /// </summary>
            static Delegate cb_setResource_Landroid_content_res_Resources_I;
#pragma warning disable 0169
            static Delegate GetSetResource_Landroid_content_res_Resources_IHandler()
            {
                if (cb_setResource_Landroid_content_res_Resources_I == null)
                    cb_setResource_Landroid_content_res_Resources_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>)n_SetResource_Landroid_content_res_Resources_I);
                return cb_setResource_Landroid_content_res_Resources_I;
            }

            /// <summary>
            /// The Resources reference is wrapped with DoNotTransfer. The int arrives as a managed
            /// int with no conversion.
            /// </summary>
            static IntPtr n_SetResource_Landroid_content_res_Resources_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.Content.Res.Resources p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Res.Resources>(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetResource(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_setResource_Landroid_content_res_Resources_I;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='setResource' and count(parameter)=2 and parameter[1][@type='android.content.res.Resources'] and parameter[2][@type='int']]"
            [global::Android.Runtime.Register("setResource", "(Landroid/content/res/Resources;I)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetSetResource_Landroid_content_res_Resources_IHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder SetResource(global::Android.Content.Res.Resources p0, int p1)
            {
                if (id_setResource_Landroid_content_res_Resources_I == IntPtr.Zero)
                    id_setResource_Landroid_content_res_Resources_I = JNIEnv.GetMethodID(class_ref, "setResource", "(Landroid/content/res/Resources;I)Lcom/sollaza/svgandroid/SVGParser$Builder;");

                try
                {
                    // Resources goes by handle in slot 0 and the int by value in slot 1, so
                    // nothing needs cleanup.
                    JValue* __args = stackalloc JValue[2];
                    __args[0] = new JValue(p0);
                    __args[1] = new JValue(p1);
                    global::Com.Sollaza.Svgandroid.SVGParser.Builder __ret;
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_setResource_Landroid_content_res_Resources_I, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setResource", "(Landroid/content/res/Resources;I)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for setString(String).
            /// </summary>
            static Delegate cb_setString_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetSetString_Ljava_lang_String_Handler()
            {
                if (cb_setString_Ljava_lang_String_ == null)
                    cb_setString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetString_Ljava_lang_String_);
                return cb_setString_Ljava_lang_String_;
            }

            /// <summary>
            /// Copies the Java string into a managed string before the override runs. The Java
            /// reference stays with the caller.
            /// </summary>
            static IntPtr n_SetString_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetString(p0));
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_setString_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='setString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("setString", "(Ljava/lang/String;)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetSetString_Ljava_lang_String_Handler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder SetString(string p0)
            {
                if (id_setString_Ljava_lang_String_ == IntPtr.Zero)
                    id_setString_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setString", "(Ljava/lang/String;)Lcom/sollaza/svgandroid/SVGParser$Builder;");
                // The managed string is copied into a Java string local reference that lives until
                // the finally block.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    global::Com.Sollaza.Svgandroid.SVGParser.Builder __ret;
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_setString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setString", "(Ljava/lang/String;)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for shouldClose(boolean).
            /// </summary>
            static Delegate cb_shouldClose_Z;
#pragma warning disable 0169
            static Delegate GetShouldClose_ZHandler()
            {
                if (cb_shouldClose_Z == null)
                    cb_shouldClose_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, IntPtr>)n_ShouldClose_Z);
                return cb_shouldClose_Z;
            }

            /// <summary>
            /// Same shape as n_IgnoreDefs_Z: the bool in, the returned Builder converted to a local
            /// reference out.
            /// </summary>
            static IntPtr n_ShouldClose_Z(IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.ShouldClose(p0));
            }
#pragma warning restore 0169

            static IntPtr id_shouldClose_Z;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='shouldClose' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [global::Android.Runtime.Register("shouldClose", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetShouldClose_ZHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder ShouldClose(bool p0)
            {
                // Instance method ID for shouldClose, which takes a boolean and returns a Builder.
                if (id_shouldClose_Z == IntPtr.Zero)
                    id_shouldClose_Z = JNIEnv.GetMethodID(class_ref, "shouldClose", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_shouldClose_Z, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "shouldClose", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for whiteMode(boolean).
            /// </summary>
            static Delegate cb_whiteMode_Z;
#pragma warning disable 0169
            static Delegate GetWhiteMode_ZHandler()
            {
                if (cb_whiteMode_Z == null)
                    cb_whiteMode_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool, IntPtr>)n_WhiteMode_Z);
                return cb_whiteMode_Z;
            }

            /// <summary>
            /// Resolves the Builder peer and calls the virtual WhiteMode, so a managed override
            /// receives the boolean as passed.
            /// </summary>
            static IntPtr n_WhiteMode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.WhiteMode(p0));
            }
#pragma warning restore 0169

            static IntPtr id_whiteMode_Z;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Builder']/method[@name='whiteMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [global::Android.Runtime.Register("whiteMode", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;", "GetWhiteMode_ZHandler")]
            public virtual unsafe global::Com.Sollaza.Svgandroid.SVGParser.Builder WhiteMode(bool p0)
            {
                // Cached ID for whiteMode. Its signature is "(Z)", which returns a Builder like
                // the other setters.
                if (id_whiteMode_Z == IntPtr.Zero)
                    id_whiteMode_Z = JNIEnv.GetMethodID(class_ref, "whiteMode", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    if (GetType() == ThresholdType)
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallObjectMethod(Handle, id_whiteMode_Z, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Builder>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "whiteMode", "(Z)Lcom/sollaza/svgandroid/SVGParser$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$CopyInputStream']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$CopyInputStream", DoNotGenerateAcw = true)]
        public class CopyInputStream : global::Java.Lang.Object
        {
            /// <summary>
            /// Class reference cache for SVGParser$CopyInputStream.
            /// </summary>
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref
            {
                get
                {
                    return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$CopyInputStream", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            /// <summary>
            /// CopyInputStream compares GetType() against this value for its only instance member,
            /// the Copy getter.
            /// </summary>
            protected override global::System.Type ThresholdType
            {
                get { return typeof(CopyInputStream); }
            }

            /// <summary>
            /// Lets the runtime wrap an existing Java CopyInputStream.
            /// </summary>
            protected CopyInputStream(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Cached ID of the Java constructor that takes one InputStream.
            /// </summary>
            static IntPtr id_ctor_Ljava_io_InputStream_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$CopyInputStream']/constructor[@name='SVGParser.CopyInputStream' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
            [global::Android.Runtime.Register(".ctor", "(Ljava/io/InputStream;)V", "")]
            public unsafe CopyInputStream(global::System.IO.Stream p0) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // This check comes before the stream adapter is made. When a Java object already
                // exists, no adapter reference is created, so none needs deleting.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // Made outside the try and deleted in its finally block. The adapter wraps the
                // managed Stream for the Java constructor.
                IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle(p0);

                try
                {
                    // Both construction branches below share this one-slot argument array holding
                    // the adapted stream.
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    // For a subclass, both StartCreateInstance and FinishCreateInstance get the
                    // constructor signature and the same arguments. The Java constructor therefore
                    // receives the stream when FinishCreateInstance runs it.
                    if (GetType() != typeof(CopyInputStream))
                    {
                        SetHandle(
                            global::Android.Runtime.JNIEnv.StartCreateInstance(GetType(), "(Ljava/io/InputStream;)V", __args),
                            JniHandleOwnership.TransferLocalRef);
                        global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "(Ljava/io/InputStream;)V", __args);
                        return;
                    }

                    // The "(Ljava/io/InputStream;)V" constructor ID is cached for direct
                    // construction of CopyInputStream only.
                    if (id_ctor_Ljava_io_InputStream_ == IntPtr.Zero)
                        id_ctor_Ljava_io_InputStream_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Ljava/io/InputStream;)V");
                    SetHandle(
                        global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor_Ljava_io_InputStream_, __args),
                        JniHandleOwnership.TransferLocalRef);
                    global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Ljava_io_InputStream_, __args);
                }
                finally
                {
                    // Deletes the adapter's local reference after construction. This happens on
                    // both construction paths and when construction throws.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for getCopy().
            /// </summary>
            static Delegate cb_getCopy;
#pragma warning disable 0169
            static Delegate GetGetCopyHandler()
            {
                if (cb_getCopy == null)
                    cb_getCopy = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetCopy);
                return cb_getCopy;
            }

            /// <summary>
            /// Java calls this for getCopy on a managed subclass. It reads the virtual Copy
            /// property and returns the result as a new local reference.
            /// </summary>
            static IntPtr n_GetCopy(IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.CopyInputStream __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.CopyInputStream>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.Copy);
            }
#pragma warning restore 0169

            static IntPtr id_getCopy;
            /// <summary>
            /// Maps the Java getter getCopy() onto a property. The Register attribute sits on the
            /// get accessor, so the callback binding follows the accessor. Each read calls Java
            /// again, and nothing is cached on the managed side.
            /// </summary>
            public virtual unsafe global::Java.IO.ByteArrayInputStream Copy
            {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$CopyInputStream']/method[@name='getCopy' and count(parameter)=0]"
                [global::Android.Runtime.Register("getCopy", "()Ljava/io/ByteArrayInputStream;", "GetGetCopyHandler")]
                get
                {
                    // The getter's method ID is looked up on the first read and reused.
                    if (id_getCopy == IntPtr.Zero)
                        id_getCopy = JNIEnv.GetMethodID(class_ref, "getCopy", "()Ljava/io/ByteArrayInputStream;");

                    try
                    {
                        // The returned Java object is wrapped as Java.IO.ByteArrayInputStream,
                        // with ownership of the local reference passed to GetObject.
                        if (GetType() == ThresholdType)
                            return global::Java.Lang.Object.GetObject<global::Java.IO.ByteArrayInputStream>(JNIEnv.CallObjectMethod(Handle, id_getCopy), JniHandleOwnership.TransferLocalRef);
                        else
                            return global::Java.Lang.Object.GetObject<global::Java.IO.ByteArrayInputStream>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getCopy", "()Ljava/io/ByteArrayInputStream;")), JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                    }
                }
            }

        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Gradient']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$Gradient", DoNotGenerateAcw = true)]
        public class Gradient : global::Java.Lang.Object
        {
            /// <summary>
            /// Gradient declares only the wrapping constructor, no class_ref and no callable
            /// members, so managed code obtains instances only by wrapping Java references.
            /// </summary>
            protected Gradient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$IDHandler']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$IDHandler", DoNotGenerateAcw = true)]
        public class IDHandler : global::Org.Xml.Sax.Helpers.DefaultHandler
        {
            /// <summary>
            /// IDHandler derives from the SAX DefaultHandler binding. It declares no ThresholdClass
            /// or ThresholdType of its own, so those come from its base class. Its only member
            /// besides the nested class is the wrapping constructor.
            /// </summary>
            protected IDHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$IDHandler$IdRecording']"
            [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$IDHandler$IdRecording", DoNotGenerateAcw = true)]
            public class IdRecording : global::Java.Lang.Object
            {
                /// <summary>
                /// Class reference cache for SVGParser$IDHandler$IdRecording, which is nested two
                /// levels deep, as the two "$" in the name show.
                /// </summary>
                internal static IntPtr java_class_handle;
                internal static IntPtr class_ref
                {
                    get
                    {
                        return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$IDHandler$IdRecording", ref java_class_handle);
                    }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return class_ref; }
                }

                protected override global::System.Type ThresholdType
                {
                    get { return typeof(IdRecording); }
                }

                /// <summary>
                /// Wrapping constructor used when the runtime gets an IdRecording reference from
                /// Java.
                /// </summary>
                protected IdRecording(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

                /// <summary>
                /// Cached constructor ID. The signature lists the enclosing IDHandler as its first
                /// parameter, as Java does for constructors of inner (non-static) classes.
                /// </summary>
                static IntPtr id_ctor_Lcom_sollaza_svgandroid_SVGParser_IDHandler_Ljava_lang_String_;
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$IDHandler$IdRecording']/constructor[@name='SVGParser.IDHandler.IdRecording' and count(parameter)=2 and parameter[1][@type='SVGParser.IDHandler'] and parameter[2][@type='java.lang.String']]"
                [global::Android.Runtime.Register(".ctor", "(Lcom/sollaza/svgandroid/SVGParser$IDHandler;Ljava/lang/String;)V", "")]
                public unsafe IdRecording(global::Com.Sollaza.Svgandroid.SVGParser.IDHandler __self, string p1) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
                {
                    // A non-zero Handle means the Java object already exists, so the string below
                    // is never converted in that case.
                    if (Handle != global::System.IntPtr.Zero)
                        return;

                    // Only the string argument needs a new local reference. It is deleted in the
                    // finally block.
                    IntPtr native_p1 = JNIEnv.NewString(p1);

                    try
                    {
                        // Slot 0 must hold the enclosing IDHandler instance and slot 1 the Java
                        // string, matching the constructor signature.
                        JValue* __args = stackalloc JValue[2];
                        __args[0] = new JValue(__self);
                        __args[1] = new JValue(native_p1);
                        // The subclass path builds the constructor signature at runtime from the
                        // JNI name of GetType().DeclaringType. For IdRecording itself that name
                        // would be com/sollaza/svgandroid/SVGParser$IDHandler, giving
                        // "(Lcom/sollaza/svgandroid/SVGParser$IDHandler;Ljava/lang/String;)V". For
                        // a subclass, the name comes from whatever type encloses that subclass.
                        if (GetType() != typeof(IdRecording))
                        {
                            SetHandle(
                                global::Android.Runtime.JNIEnv.StartCreateInstance(GetType(), "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";Ljava/lang/String;)V", __args),
                                JniHandleOwnership.TransferLocalRef);
                            global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";Ljava/lang/String;)V", __args);
                            return;
                        }

                        // For IdRecording itself the signature is fixed, and the ID is fetched
                        // once and cached.
                        if (id_ctor_Lcom_sollaza_svgandroid_SVGParser_IDHandler_Ljava_lang_String_ == IntPtr.Zero)
                            id_ctor_Lcom_sollaza_svgandroid_SVGParser_IDHandler_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Lcom/sollaza/svgandroid/SVGParser$IDHandler;Ljava/lang/String;)V");
                        SetHandle(
                            global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor_Lcom_sollaza_svgandroid_SVGParser_IDHandler_Ljava_lang_String_, __args),
                            JniHandleOwnership.TransferLocalRef);
                        global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lcom_sollaza_svgandroid_SVGParser_IDHandler_Ljava_lang_String_, __args);
                    }
                    finally
                    {
                        // Releases the Java string reference made from the managed string, on
                        // every exit from the constructor.
                        JNIEnv.DeleteLocalRef(native_p1);
                    }
                }

            }

        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$NumberParse']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$NumberParse", DoNotGenerateAcw = true)]
        public class NumberParse : global::Java.Lang.Object
        {
            /// <summary>
            /// Class reference cache for SVGParser$NumberParse.
            /// </summary>
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref
            {
                get
                {
                    return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$NumberParse", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return typeof(NumberParse); }
            }

            /// <summary>
            /// Wrapping constructor for NumberParse objects that come from Java.
            /// </summary>
            protected NumberParse(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Cached ID of the constructor whose Java signature takes a java.util.ArrayList and an
            /// int.
            /// </summary>
            static IntPtr id_ctor_Ljava_util_ArrayList_I;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$NumberParse']/constructor[@name='SVGParser.NumberParse' and count(parameter)=2 and parameter[1][@type='java.util.ArrayList'] and parameter[2][@type='int']]"
            [global::Android.Runtime.Register(".ctor", "(Ljava/util/ArrayList;I)V", "")]
            public unsafe NumberParse(global::System.Collections.Generic.IList<global::Java.Lang.Float> p0, int p1) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != global::System.IntPtr.Zero)
                    return;

                // JavaList<Float>.ToLocalJniHandle turns the managed list of Java.Lang.Float into
                // a Java list local reference, which is what the ArrayList parameter receives. It
                // is created only when no Java object exists yet.
                IntPtr native_p0 = global::Android.Runtime.JavaList<global::Java.Lang.Float>.ToLocalJniHandle(p0);

                try
                {
                    JValue* __args = stackalloc JValue[2];
                    __args[0] = new JValue(native_p0);
                    // The int goes by value in slot 1, after the list in slot 0.
                    __args[1] = new JValue(p1);
                    // A subclass gets its Java object through the subclass type with the same
                    // signature and arguments. The direct path below uses the cached ID.
                    if (GetType() != typeof(NumberParse))
                    {
                        SetHandle(
                            global::Android.Runtime.JNIEnv.StartCreateInstance(GetType(), "(Ljava/util/ArrayList;I)V", __args),
                            JniHandleOwnership.TransferLocalRef);
                        global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "(Ljava/util/ArrayList;I)V", __args);
                        return;
                    }

                    if (id_ctor_Ljava_util_ArrayList_I == IntPtr.Zero)
                        id_ctor_Ljava_util_ArrayList_I = JNIEnv.GetMethodID(class_ref, "<init>", "(Ljava/util/ArrayList;I)V");
                    SetHandle(
                        global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor_Ljava_util_ArrayList_I, __args),
                        JniHandleOwnership.TransferLocalRef);
                    global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Ljava_util_ArrayList_I, __args);
                }
                finally
                {
                    // Deletes the list's local reference after construction, whichever branch ran.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for getNextCmd().
            /// </summary>
            static Delegate cb_getNextCmd;
#pragma warning disable 0169
            static Delegate GetGetNextCmdHandler()
            {
                if (cb_getNextCmd == null)
                    cb_getNextCmd = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetNextCmd);
                return cb_getNextCmd;
            }

            /// <summary>
            /// Returns the int from the NextCmd property straight back to Java. Primitive results
            /// need no handle conversion.
            /// </summary>
            static int n_GetNextCmd(IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.NumberParse __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.NumberParse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.NextCmd;
            }
#pragma warning restore 0169

            static IntPtr id_getNextCmd;
            /// <summary>
            /// Each read calls the Java getter getNextCmd and nothing is stored in managed code, so
            /// two reads may give different values if the Java side changes between them.
            /// </summary>
            public virtual unsafe int NextCmd
            {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$NumberParse']/method[@name='getNextCmd' and count(parameter)=0]"
                [global::Android.Runtime.Register("getNextCmd", "()I", "GetGetNextCmdHandler")]
                get
                {
                    if (id_getNextCmd == IntPtr.Zero)
                        id_getNextCmd = JNIEnv.GetMethodID(class_ref, "getNextCmd", "()I");

                    try
                    {
                        // CallIntMethod returns a plain int, so no reference is created and
                        // nothing is released.
                        if (GetType() == ThresholdType)
                            return JNIEnv.CallIntMethod(Handle, id_getNextCmd);
                        else
                            return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNextCmd", "()I"));
                    }
                    finally
                    {
                    }
                }
            }

            /// <summary>
            /// Cached callback delegate for getNumber(int).
            /// </summary>
            static Delegate cb_getNumber_I;
#pragma warning disable 0169
            static Delegate GetGetNumber_IHandler()
            {
                if (cb_getNumber_I == null)
                    cb_getNumber_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, float>)n_GetNumber_I);
                return cb_getNumber_I;
            }

            /// <summary>
            /// Forwards the int from Java to the virtual GetNumber and returns the float directly.
            /// </summary>
            static float n_GetNumber_I(IntPtr jnienv, IntPtr native__this, int p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.NumberParse __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.NumberParse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.GetNumber(p0);
            }
#pragma warning restore 0169

            static IntPtr id_getNumber_I;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$NumberParse']/method[@name='getNumber' and count(parameter)=1 and parameter[1][@type='int']]"
            [global::Android.Runtime.Register("getNumber", "(I)F", "GetGetNumber_IHandler")]
            public virtual unsafe float GetNumber(int p0)
            {
                // The method ID for getNumber with signature "(I)F" is cached on first use.
                if (id_getNumber_I == IntPtr.Zero)
                    id_getNumber_I = JNIEnv.GetMethodID(class_ref, "getNumber", "(I)F");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    // Both branches return a primitive float, so the int argument and the result
                    // need no conversion.
                    if (GetType() == ThresholdType)
                        return JNIEnv.CallFloatMethod(Handle, id_getNumber_I, __args);
                    else
                        return JNIEnv.CallNonvirtualFloatMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getNumber", "(I)F"), __args);
                }
                finally
                {
                }
            }

        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Properties']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$Properties", DoNotGenerateAcw = true)]
        public class Properties : global::Java.Lang.Object
        {
            /// <summary>
            /// Class reference cache for SVGParser$Properties.
            /// </summary>
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref
            {
                get
                {
                    return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$Properties", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return typeof(Properties); }
            }

            /// <summary>
            /// Properties has no public constructor, so managed code gets instances only by
            /// wrapping Java objects through this constructor.
            /// </summary>
            protected Properties(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Cached callback delegate for getAttr(String).
            /// </summary>
            static Delegate cb_getAttr_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetGetAttr_Ljava_lang_String_Handler()
            {
                if (cb_getAttr_Ljava_lang_String_ == null)
                    cb_getAttr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetAttr_Ljava_lang_String_);
                return cb_getAttr_Ljava_lang_String_;
            }

            /// <summary>
            /// Java calls this for getAttr on a managed subclass. The Java string is copied into a
            /// managed one, the override runs, and its string result is copied into a new Java
            /// string whose local reference JNI hands back to Java.
            /// </summary>
            static IntPtr n_GetAttr_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Properties __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Properties>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.NewString(__this.GetAttr(p0));
                return __ret;
            }
#pragma warning restore 0169

            static IntPtr id_getAttr_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Properties']/method[@name='getAttr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("getAttr", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetAttr_Ljava_lang_String_Handler")]
            public virtual unsafe string GetAttr(string p0)
            {
                // Cached ID for getAttr, which takes and returns a Java string.
                if (id_getAttr_Ljava_lang_String_ == IntPtr.Zero)
                    id_getAttr_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getAttr", "(Ljava/lang/String;)Ljava/lang/String;");
                // The lookup key becomes a Java string local reference for the duration of the
                // call.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    string __ret;
                    // GetString with TransferLocalRef copies the returned Java string into a
                    // managed string and releases the returned reference. Only the argument
                    // reference is left for the finally block.
                    if (GetType() == ThresholdType)
                        __ret = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getAttr_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getAttr", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for getColorValue(String).
            /// </summary>
            static Delegate cb_getColorValue_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetGetColorValue_Ljava_lang_String_Handler()
            {
                if (cb_getColorValue_Ljava_lang_String_ == null)
                    cb_getColorValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetColorValue_Ljava_lang_String_);
                return cb_getColorValue_Ljava_lang_String_;
            }

            /// <summary>
            /// Converts the key to a managed string, calls the override, and returns the Integer
            /// result as a local reference.
            /// </summary>
            static IntPtr n_GetColorValue_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Properties __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Properties>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetColorValue(p0));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// The Java return type is java.lang.Integer, not int, so the result arrives as a
            /// Java.Lang.Integer object, not a value type.
            /// </summary>
            static IntPtr id_getColorValue_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Properties']/method[@name='getColorValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("getColorValue", "(Ljava/lang/String;)Ljava/lang/Integer;", "GetGetColorValue_Ljava_lang_String_Handler")]
            public virtual unsafe global::Java.Lang.Integer GetColorValue(string p0)
            {
                if (id_getColorValue_Ljava_lang_String_ == IntPtr.Zero)
                    id_getColorValue_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getColorValue", "(Ljava/lang/String;)Ljava/lang/Integer;");
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    global::Java.Lang.Integer __ret;
                    // The Integer result is wrapped through GetObject like any other object.
                    // Reading it as a number takes another call on that object.
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(JNIEnv.CallObjectMethod(Handle, id_getColorValue_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getColorValue", "(Ljava/lang/String;)Ljava/lang/Integer;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for the one-argument getFloat(String).
            /// </summary>
            static Delegate cb_getFloat_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetGetFloat_Ljava_lang_String_Handler()
            {
                if (cb_getFloat_Ljava_lang_String_ == null)
                    cb_getFloat_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetFloat_Ljava_lang_String_);
                return cb_getFloat_Ljava_lang_String_;
            }

            /// <summary>
            /// Same pattern as n_GetColorValue, but for the Float-returning getFloat.
            /// </summary>
            static IntPtr n_GetFloat_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Properties __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Properties>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetFloat(p0));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for the one-argument getFloat. The two-argument overload below has its own
            /// field because its signature adds "F".
            /// </summary>
            static IntPtr id_getFloat_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Properties']/method[@name='getFloat' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("getFloat", "(Ljava/lang/String;)Ljava/lang/Float;", "GetGetFloat_Ljava_lang_String_Handler")]
            public virtual unsafe global::Java.Lang.Float GetFloat(string p0)
            {
                if (id_getFloat_Ljava_lang_String_ == IntPtr.Zero)
                    id_getFloat_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getFloat", "(Ljava/lang/String;)Ljava/lang/Float;");
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    global::Java.Lang.Float __ret;
                    // The Java result is a boxed java.lang.Float, wrapped as Java.Lang.Float
                    // through GetObject.
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(JNIEnv.CallObjectMethod(Handle, id_getFloat_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getFloat", "(Ljava/lang/String;)Ljava/lang/Float;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for getFloat(String, float). Its own handler name in the
            /// Register attribute keeps it apart from the one-argument overload.
            /// </summary>
            static Delegate cb_getFloat_Ljava_lang_String_F;
#pragma warning disable 0169
            static Delegate GetGetFloat_Ljava_lang_String_FHandler()
            {
                if (cb_getFloat_Ljava_lang_String_F == null)
                    cb_getFloat_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, float, IntPtr>)n_GetFloat_Ljava_lang_String_F);
                return cb_getFloat_Ljava_lang_String_F;
            }

            /// <summary>
            /// Receives the string reference and a primitive float. The string is copied to managed
            /// and the float passes through unchanged before both reach the two-argument override.
            /// </summary>
            static IntPtr n_GetFloat_Ljava_lang_String_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Properties __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Properties>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetFloat(p0, p1));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getFloat with signature "(Ljava/lang/String;F)Ljava/lang/Float;".
            /// </summary>
            static IntPtr id_getFloat_Ljava_lang_String_F;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Properties']/method[@name='getFloat' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
            [global::Android.Runtime.Register("getFloat", "(Ljava/lang/String;F)Ljava/lang/Float;", "GetGetFloat_Ljava_lang_String_FHandler")]
            public virtual unsafe global::Java.Lang.Float GetFloat(string p0, float p1)
            {
                if (id_getFloat_Ljava_lang_String_F == IntPtr.Zero)
                    id_getFloat_Ljava_lang_String_F = JNIEnv.GetMethodID(class_ref, "getFloat", "(Ljava/lang/String;F)Ljava/lang/Float;");
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[2];
                    __args[0] = new JValue(native_p0);
                    // The primitive float follows the key in slot 1. Only slot 0 holds a reference
                    // that must be freed.
                    __args[1] = new JValue(p1);
                    global::Java.Lang.Float __ret;
                    if (GetType() == ThresholdType)
                        __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(JNIEnv.CallObjectMethod(Handle, id_getFloat_Ljava_lang_String_F, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Float>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getFloat", "(Ljava/lang/String;F)Ljava/lang/Float;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            /// <summary>
            /// Cached callback delegate for getString(String).
            /// </summary>
            static Delegate cb_getString_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetGetString_Ljava_lang_String_Handler()
            {
                if (cb_getString_Ljava_lang_String_ == null)
                    cb_getString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetString_Ljava_lang_String_);
                return cb_getString_Ljava_lang_String_;
            }

            /// <summary>
            /// Copies the Java argument into a managed string, and copies the override's result
            /// into a new Java string for the return.
            /// </summary>
            static IntPtr n_GetString_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.Properties __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.Properties>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.NewString(__this.GetString(p0));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getString, which takes and returns a Java string.
            /// </summary>
            static IntPtr id_getString_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$Properties']/method[@name='getString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("getString", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetString_Ljava_lang_String_Handler")]
            public virtual unsafe string GetString(string p0)
            {
                if (id_getString_Ljava_lang_String_ == IntPtr.Zero)
                    id_getString_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getString", "(Ljava/lang/String;)Ljava/lang/String;");
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    string __ret;
                    // The returned Java string is copied and its local reference released by
                    // GetString, so only the argument reference is left for the finally block.
                    if (GetType() == ThresholdType)
                        __ret = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getString", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$SVGHandler", DoNotGenerateAcw = true)]
        public class SVGHandler : global::Org.Xml.Sax.Helpers.DefaultHandler
        {
            /// <summary>
            /// Class reference cache for SVGParser$SVGHandler, whose peer type derives from the SAX
            /// DefaultHandler binding.
            /// </summary>
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref
            {
                get
                {
                    return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$SVGHandler", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            /// <summary>
            /// SVGHandler's own ThresholdType replaces the one inherited from DefaultHandler. Its
            /// setters therefore dispatch against SVGParser$SVGHandler.
            /// </summary>
            protected override global::System.Type ThresholdType
            {
                get { return typeof(SVGHandler); }
            }

            /// <summary>
            /// Wrapping constructor. SVGHandler has no public constructor, so instances come from
            /// Java references.
            /// </summary>
            protected SVGHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Cached callback delegate for setColorSwap. The Java method returns void, so the
            /// delegate is an Action, not a Func.
            /// </summary>
            static Delegate cb_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_;
#pragma warning disable 0169
            static Delegate GetSetColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_Handler()
            {
                if (cb_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_ == null)
                    cb_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_SetColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_);
                return cb_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_;
            }

            /// <summary>
            /// Wraps both Integer references from Java with DoNotTransfer and calls the virtual
            /// SetColorSwap. Nothing is returned to Java.
            /// </summary>
            static void n_SetColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Integer p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(native_p0, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Integer p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(native_p1, JniHandleOwnership.DoNotTransfer);
                __this.SetColorSwap(p0, p1);
            }
#pragma warning restore 0169

            static IntPtr id_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler']/method[@name='setColorSwap' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.Integer']]"
            [global::Android.Runtime.Register("setColorSwap", "(Ljava/lang/Integer;Ljava/lang/Integer;)V", "GetSetColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_Handler")]
            public virtual unsafe void SetColorSwap(global::Java.Lang.Integer p0, global::Java.Lang.Integer p1)
            {
                // Cached ID for setColorSwap, whose signature takes two java.lang.Integer objects
                // and returns void.
                if (id_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_ == IntPtr.Zero)
                    id_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_ = JNIEnv.GetMethodID(class_ref, "setColorSwap", "(Ljava/lang/Integer;Ljava/lang/Integer;)V");

                try
                {
                    JValue* __args = stackalloc JValue[2];
                    __args[0] = new JValue(p0);
                    __args[1] = new JValue(p1);
                    // CallVoidMethod and its nonvirtual variant return nothing, so there is no
                    // result to wrap. Both Integer arguments go by handle.
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setColorSwap_Ljava_lang_Integer_Ljava_lang_Integer_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setColorSwap", "(Ljava/lang/Integer;Ljava/lang/Integer;)V"), __args);
                }
                finally
                {
                }
            }

            /// <summary>
            /// SVGHandler's setDpi callback delegate. Its signature "(F)V" returns void, unlike
            /// Builder's setDpi, which returns a Builder.
            /// </summary>
            static Delegate cb_setDpi_F;
#pragma warning disable 0169
            static Delegate GetSetDpi_FHandler()
            {
                if (cb_setDpi_F == null)
                    cb_setDpi_F = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, float>)n_SetDpi_F);
                return cb_setDpi_F;
            }

            /// <summary>
            /// Resolves the SVGHandler peer and passes the float to the virtual SetDpi. There is no
            /// return value to convert.
            /// </summary>
            static void n_SetDpi_F(IntPtr jnienv, IntPtr native__this, float p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.SetDpi(p0);
            }
#pragma warning restore 0169

            static IntPtr id_setDpi_F;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler']/method[@name='setDpi' and count(parameter)=1 and parameter[1][@type='float']]"
            [global::Android.Runtime.Register("setDpi", "(F)V", "GetSetDpi_FHandler")]
            public virtual unsafe void SetDpi(float p0)
            {
                // Cached ID for SVGHandler.setDpi, looked up through SVGHandler's class_ref and
                // not Builder's.
                if (id_setDpi_F == IntPtr.Zero)
                    id_setDpi_F = JNIEnv.GetMethodID(class_ref, "setDpi", "(F)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setDpi_F, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDpi", "(F)V"), __args);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Cached callback delegate for setWhiteMode(boolean).
            /// </summary>
            static Delegate cb_setWhiteMode_Z;
#pragma warning disable 0169
            static Delegate GetSetWhiteMode_ZHandler()
            {
                if (cb_setWhiteMode_Z == null)
                    cb_setWhiteMode_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetWhiteMode_Z);
                return cb_setWhiteMode_Z;
            }

            /// <summary>
            /// Forwards the boolean from Java to the virtual SetWhiteMode on the managed peer.
            /// </summary>
            static void n_SetWhiteMode_Z(IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.SetWhiteMode(p0);
            }
#pragma warning restore 0169

            static IntPtr id_setWhiteMode_Z;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler']/method[@name='setWhiteMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [global::Android.Runtime.Register("setWhiteMode", "(Z)V", "GetSetWhiteMode_ZHandler")]
            public virtual unsafe void SetWhiteMode(bool p0)
            {
                // Cached ID for setWhiteMode, with signature "(Z)V".
                if (id_setWhiteMode_Z == IntPtr.Zero)
                    id_setWhiteMode_Z = JNIEnv.GetMethodID(class_ref, "setWhiteMode", "(Z)V");

                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(p0);
                    if (GetType() == ThresholdType)
                        JNIEnv.CallVoidMethod(Handle, id_setWhiteMode_Z, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setWhiteMode", "(Z)V"), __args);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler$SvgText']"
            [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$SVGHandler$SvgText", DoNotGenerateAcw = true)]
            public class SvgText : global::Java.Lang.Object
            {
                /// <summary>
                /// Class reference cache for SVGParser$SVGHandler$SvgText, nested inside
                /// SVGHandler.
                /// </summary>
                internal static IntPtr java_class_handle;
                internal static IntPtr class_ref
                {
                    get
                    {
                        return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$SVGHandler$SvgText", ref java_class_handle);
                    }
                }

                protected override IntPtr ThresholdClass
                {
                    get { return class_ref; }
                }

                protected override global::System.Type ThresholdType
                {
                    get { return typeof(SvgText); }
                }

                /// <summary>
                /// Wrapping constructor for SvgText objects that come from Java.
                /// </summary>
                protected SvgText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

                /// <summary>
                /// Cached constructor ID. As with IdRecording, the enclosing instance, here an
                /// SVGHandler, is the first Java constructor parameter.
                /// </summary>
                static IntPtr id_ctor_Lcom_sollaza_svgandroid_SVGParser_SVGHandler_Lorg_xml_sax_Attributes_;
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler$SvgText']/constructor[@name='SVGParser.SVGHandler.SvgText' and count(parameter)=2 and parameter[1][@type='SVGParser.SVGHandler'] and parameter[2][@type='org.xml.sax.Attributes']]"
                [global::Android.Runtime.Register(".ctor", "(Lcom/sollaza/svgandroid/SVGParser$SVGHandler;Lorg/xml/sax/Attributes;)V", "")]
                public unsafe SvgText(global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler __self, global::Org.Xml.Sax.IAttributes p1) : base(global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
                {
                    // When the Java object already exists, construction stops here.
                    if (Handle != global::System.IntPtr.Zero)
                        return;

                    try
                    {
                        // Both arguments are Java objects passed by handle: slot 0 is the
                        // enclosing SVGHandler and slot 1 is the SAX Attributes object. Nothing
                        // new is created, so the finally block is empty.
                        JValue* __args = stackalloc JValue[2];
                        __args[0] = new JValue(__self);
                        __args[1] = new JValue(p1);
                        // The subclass signature names the enclosing type through
                        // GetJniName(GetType().DeclaringType), the same way IdRecording's
                        // constructor does. The Attributes parameter type stays fixed.
                        if (GetType() != typeof(SvgText))
                        {
                            SetHandle(
                                global::Android.Runtime.JNIEnv.StartCreateInstance(GetType(), "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";Lorg/xml/sax/Attributes;)V", __args),
                                JniHandleOwnership.TransferLocalRef);
                            global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";Lorg/xml/sax/Attributes;)V", __args);
                            return;
                        }

                        // For SvgText itself the fixed signature with SVGParser$SVGHandler is
                        // used, and the ID is cached on first use.
                        if (id_ctor_Lcom_sollaza_svgandroid_SVGParser_SVGHandler_Lorg_xml_sax_Attributes_ == IntPtr.Zero)
                            id_ctor_Lcom_sollaza_svgandroid_SVGParser_SVGHandler_Lorg_xml_sax_Attributes_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Lcom/sollaza/svgandroid/SVGParser$SVGHandler;Lorg/xml/sax/Attributes;)V");
                        SetHandle(
                            global::Android.Runtime.JNIEnv.StartCreateInstance(class_ref, id_ctor_Lcom_sollaza_svgandroid_SVGParser_SVGHandler_Lorg_xml_sax_Attributes_, __args),
                            JniHandleOwnership.TransferLocalRef);
                        global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lcom_sollaza_svgandroid_SVGParser_SVGHandler_Lorg_xml_sax_Attributes_, __args);
                    }
                    finally
                    {
                    }
                }

                /// <summary>
                /// Cached callback delegate for isInText().
                /// </summary>
                static Delegate cb_isInText;
#pragma warning disable 0169
                static Delegate GetIsInTextHandler()
                {
                    if (cb_isInText == null)
                        cb_isInText = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsInText);
                    return cb_isInText;
                }

                /// <summary>
                /// Returns the bool from the virtual IsInText property directly to Java, with no
                /// conversion.
                /// </summary>
                static bool n_IsInText(IntPtr jnienv, IntPtr native__this)
                {
                    global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    return __this.IsInText;
                }
#pragma warning restore 0169

                static IntPtr id_isInText;
                /// <summary>
                /// Maps the Java isInText() onto a property. Each read is a fresh JNI call.
                /// </summary>
                public virtual unsafe bool IsInText
                {
                    // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler$SvgText']/method[@name='isInText' and count(parameter)=0]"
                    [global::Android.Runtime.Register("isInText", "()Z", "GetIsInTextHandler")]
                    get
                    {
                        if (id_isInText == IntPtr.Zero)
                            id_isInText = JNIEnv.GetMethodID(class_ref, "isInText", "()Z");

                        try
                        {
                            // CallBooleanMethod returns a managed bool, so no reference is
                            // involved.
                            if (GetType() == ThresholdType)
                                return JNIEnv.CallBooleanMethod(Handle, id_isInText);
                            else
                                return JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "isInText", "()Z"));
                        }
                        finally
                        {
                        }
                    }
                }

                /// <summary>
                /// Cached callback delegate for close(), an Action because the Java method takes
                /// nothing and returns void.
                /// </summary>
                static Delegate cb_close;
#pragma warning disable 0169
                static Delegate GetCloseHandler()
                {
                    if (cb_close == null)
                        cb_close = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_Close);
                    return cb_close;
                }

                /// <summary>
                /// Java calls this for close on a managed subclass. It only resolves the peer and
                /// calls the virtual Close.
                /// </summary>
                static void n_Close(IntPtr jnienv, IntPtr native__this)
                {
                    global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    __this.Close();
                }
#pragma warning restore 0169

                static IntPtr id_close;
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler$SvgText']/method[@name='close' and count(parameter)=0]"
                [global::Android.Runtime.Register("close", "()V", "GetCloseHandler")]
                public virtual unsafe void Close()
                {
                    // Cached ID for close with signature "()V". The call takes no argument slots
                    // at all.
                    if (id_close == IntPtr.Zero)
                        id_close = JNIEnv.GetMethodID(class_ref, "close", "()V");

                    try
                    {
                        if (GetType() == ThresholdType)
                            JNIEnv.CallVoidMethod(Handle, id_close);
                        else
                            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "close", "()V"));
                    }
                    finally
                    {
                    }
                }

                /// <summary>
                /// Cached callback delegate for render(Canvas).
                /// </summary>
                static Delegate cb_render_Landroid_graphics_Canvas_;
#pragma warning disable 0169
                static Delegate GetRender_Landroid_graphics_Canvas_Handler()
                {
                    if (cb_render_Landroid_graphics_Canvas_ == null)
                        cb_render_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_Render_Landroid_graphics_Canvas_);
                    return cb_render_Landroid_graphics_Canvas_;
                }

                /// <summary>
                /// Wraps the Java Canvas with DoNotTransfer and passes it to the virtual Render.
                /// </summary>
                static void n_Render_Landroid_graphics_Canvas_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
                {
                    global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas>(native_p0, JniHandleOwnership.DoNotTransfer);
                    __this.Render(p0);
                }
#pragma warning restore 0169

                static IntPtr id_render_Landroid_graphics_Canvas_;
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler$SvgText']/method[@name='render' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
                [global::Android.Runtime.Register("render", "(Landroid/graphics/Canvas;)V", "GetRender_Landroid_graphics_Canvas_Handler")]
                public virtual unsafe void Render(global::Android.Graphics.Canvas p0)
                {
                    // Cached ID for render, which takes an android.graphics.Canvas and returns
                    // void.
                    if (id_render_Landroid_graphics_Canvas_ == IntPtr.Zero)
                        id_render_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID(class_ref, "render", "(Landroid/graphics/Canvas;)V");

                    try
                    {
                        JValue* __args = stackalloc JValue[1];
                        __args[0] = new JValue(p0);
                        // The Canvas goes by its existing handle in slot 0. No cleanup is needed.
                        if (GetType() == ThresholdType)
                            JNIEnv.CallVoidMethod(Handle, id_render_Landroid_graphics_Canvas_, __args);
                        else
                            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "render", "(Landroid/graphics/Canvas;)V"), __args);
                    }
                    finally
                    {
                    }
                }

                /// <summary>
                /// Cached callback delegate for setText(char[], int, int).
                /// </summary>
                static Delegate cb_setText_arrayCII;
#pragma warning disable 0169
                static Delegate GetSetText_arrayCIIHandler()
                {
                    if (cb_setText_arrayCII == null)
                        cb_setText_arrayCII = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int, int>)n_SetText_arrayCII);
                    return cb_setText_arrayCII;
                }

                /// <summary>
                /// Java calls this for setText on a managed subclass. The Java char array is copied
                /// to a managed array, the two ints pass unchanged, and the array is copied back
                /// after the override.
                /// </summary>
                static void n_SetText_arrayCII(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
                {
                    global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.SVGHandler.SvgText>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                    // GetArray copies every element of the Java char array into a new managed
                    // array. The override sees a copy, not a view.
                    char[] p0 = (char[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(char));
                    __this.SetText(p0, p1, p2);
                    // Writes the managed array back so Java sees any edits made by the override.
                    // For example, turning p0[0] from 'a' into 'b' leaves 'b' at index 0 of the
                    // Java array. The copy is skipped when Java passed no array.
                    if (p0 != null)
                        JNIEnv.CopyArray(p0, native_p0);
                }
#pragma warning restore 0169

                static IntPtr id_setText_arrayCII;
                // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$SVGHandler$SvgText']/method[@name='setText' and count(parameter)=3 and parameter[1][@type='char[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
                [global::Android.Runtime.Register("setText", "([CII)V", "GetSetText_arrayCIIHandler")]
                public virtual unsafe void SetText(char[] p0, int p1, int p2)
                {
                    // Cached ID for setText with signature "([CII)V".
                    if (id_setText_arrayCII == IntPtr.Zero)
                        id_setText_arrayCII = JNIEnv.GetMethodID(class_ref, "setText", "([CII)V");
                    // Copies the whole managed char array into a new Java char[]. The two ints are
                    // passed separately and do not limit how much is copied.
                    IntPtr native_p0 = JNIEnv.NewArray(p0);
                    try
                    {
                        JValue* __args = stackalloc JValue[3];
                        __args[0] = new JValue(native_p0);
                        __args[1] = new JValue(p1);
                        __args[2] = new JValue(p2);
                        // Slot 0 holds the Java array and slots 1 and 2 the two ints in the order
                        // given.
                        if (GetType() == ThresholdType)
                            JNIEnv.CallVoidMethod(Handle, id_setText_arrayCII, __args);
                        else
                            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setText", "([CII)V"), __args);
                    }
                    finally
                    {
                        // When an array was passed, whatever Java left in its copy is written back
                        // into the managed array, and then the Java array's reference is deleted.
                        // For example, if Java uppercased the first character, p0[0] holds the
                        // uppercase letter afterwards.
                        if (p0 != null)
                        {
                            JNIEnv.CopyArray(native_p0, p0);
                            JNIEnv.DeleteLocalRef(native_p0);
                        }
                    }
                }

            }
        }
        // Metadata.xml XPath class reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$StyleSet']"
        [global::Android.Runtime.Register("com/sollaza/svgandroid/SVGParser$StyleSet", DoNotGenerateAcw = true)]
        public class StyleSet : global::Java.Lang.Object
        {
            /// <summary>
            /// Class reference cache for SVGParser$StyleSet.
            /// </summary>
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref
            {
                get
                {
                    return JNIEnv.FindClass("com/sollaza/svgandroid/SVGParser$StyleSet", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return typeof(StyleSet); }
            }

            /// <summary>
            /// StyleSet has no public constructor. Instances come only from wrapping Java
            /// references.
            /// </summary>
            protected StyleSet(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Cached callback delegate for getStyle(String).
            /// </summary>
            static Delegate cb_getStyle_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetGetStyle_Ljava_lang_String_Handler()
            {
                if (cb_getStyle_Ljava_lang_String_ == null)
                    cb_getStyle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetStyle_Ljava_lang_String_);
                return cb_getStyle_Ljava_lang_String_;
            }

            /// <summary>
            /// Copies the Java key into a managed string, calls the virtual GetStyle, and copies
            /// its result into a new Java string for JNI to return.
            /// </summary>
            static IntPtr n_GetStyle_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Sollaza.Svgandroid.SVGParser.StyleSet __this = global::Java.Lang.Object.GetObject<global::Com.Sollaza.Svgandroid.SVGParser.StyleSet>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.NewString(__this.GetStyle(p0));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached ID for getStyle, which takes and returns a Java string.
            /// </summary>
            static IntPtr id_getStyle_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.sollaza.svgandroid']/class[@name='SVGParser$StyleSet']/method[@name='getStyle' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("getStyle", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetStyle_Ljava_lang_String_Handler")]
            public virtual unsafe string GetStyle(string p0)
            {
                if (id_getStyle_Ljava_lang_String_ == IntPtr.Zero)
                    id_getStyle_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getStyle", "(Ljava/lang/String;)Ljava/lang/String;");
                // The lookup key is copied into a Java string local reference that is freed in the
                // finally block.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_p0);
                    string __ret;
                    // GetString with TransferLocalRef copies the Java result into a managed string
                    // and releases the returned reference.
                    if (GetType() == ThresholdType)
                        __ret = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getStyle_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    else
                        __ret = JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getStyle", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // Deletes the key's local reference on every exit, including when the Java
                    // call throws.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

        }
    }
}
