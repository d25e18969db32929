// Stand-in for Mono.Android's Android.Runtime.JNIEnv: no Java VM, but a handle table (IntPtr -> object) and a
// method table (Java class + method name -> managed implementation of the Java side, see RegisterJavaMethod).
// A handle stands for a managed peer (Java.Lang.Object, Throwable: held weakly), a Java-side object (held until
// a peer is bound to it, then as long as the peer lives), a class ref, or a local ref (string, array, stream).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
    /// <summary>The managed implementation of a Java method: self is the Java-side object (null for static methods and
    /// constructors, which return the new object); the result is the object, string, number or bool Java returns.</summary>
    public delegate object JavaMethod(object self, JniArgs args);

    public unsafe readonly struct JniArgs
    {
        readonly JValue* args;
        public JniArgs(JValue* args) { this.args = args; }
        public int Int(int i) => args[i].i;
        public float Float(int i) => args[i].f;
        public object Object(int i) => JNIEnv.GetJavaObject(args[i].l);
        public string String(int i) => Object(i)?.ToString();
    }

    public static unsafe partial class JNIEnv
    {
        sealed class ClassRef { public string Name; public override string ToString() => Name; }
        sealed class MemberId { public string Class, Name, Signature; }

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> table = new Dictionary<IntPtr, object>();   // value or WeakReference to a peer
        static readonly HashSet<IntPtr> locals = new HashSet<IntPtr>();
        static readonly ConditionalWeakTable<object, object> javaHandles = new ConditionalWeakTable<object, object>();
        static readonly ConditionalWeakTable<object, object> javaSide = new ConditionalWeakTable<object, object>();
        static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
        static readonly Dictionary<string, IntPtr> memberIds = new Dictionary<string, IntPtr>();
        static readonly Dictionary<string, JavaMethod> methods = new Dictionary<string, JavaMethod>();
        static long next = 0x1000;

        static JNIEnv() => RegisterJavaClasses();
        static partial void RegisterJavaClasses();

        /// <summary>Routes calls of javaClass.name ("com/x/Foo", "bar"; "&lt;init&gt;" for constructors, a field name
        /// for Get/SetField) to impl; with a signature, only that overload.</summary>
        public static void RegisterJavaMethod(string javaClass, string name, JavaMethod impl, string signature = null)
        {
            lock (gate) methods[javaClass + "." + name + signature] = impl;
        }

        static IntPtr NewHandle(object value)
        {
            var h = new IntPtr(next += 8);
            table[h] = value is IJavaObject ? new WeakReference(value) : value;
            return h;
        }

        /// <summary>The handle of a peer or a Java-side object, the same one each time.</summary>
        public static IntPtr Register(object value)
        {
            if (value == null) return IntPtr.Zero;
            if (value is IJavaObject peer) return HandleOf(peer);
            lock (gate)
            {
                if (javaHandles.TryGetValue(value, out var h)) return (IntPtr)h;
                var handle = NewHandle(value);
                javaHandles.Add(value, handle);
                return handle;
            }
        }

        internal static IntPtr RegisterPeer(object peer)
        {
            lock (gate) return NewHandle(peer);
        }

        /// <summary>Makes peer the managed peer of handle; the Java-side object behind it lives as long as the peer.</summary>
        public static void Bind(IntPtr handle, object peer)
        {
            lock (gate)
            {
                if (table.TryGetValue(handle, out var v) && !(v is WeakReference) && !ReferenceEquals(v, peer))
                {
                    javaSide.Remove(peer);
                    javaSide.Add(peer, v);
                }
                locals.Remove(handle);
                table[handle] = new WeakReference(peer);
            }
        }

        static object Lookup(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate)
            {
                if (table.TryGetValue(handle, out var v) && (!(v is WeakReference w) || (v = w.Target) != null)) return v;
                throw new ArgumentException("Invalid JNI handle 0x" + handle.ToString("x"));
            }
        }

        /// <summary>The Java-side object behind a handle (for a bound peer, its Java object; else the peer itself).</summary>
        public static object GetJavaObject(IntPtr handle)
        {
            var v = Lookup(handle);
            return v != null && javaSide.TryGetValue(v, out var java) ? java : v;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            // The transfer argument is ignored here, so a local ref passed with TransferLocalRef
            // is not deleted as Mono.Android would delete it.
            var value = Lookup(handle);
            if (value == null || value is T) return (T)value;
            if (value is string s && typeof(T).IsAssignableFrom(typeof(Java.Lang.String))) return (T)(object)new Java.Lang.String(s);
            if (value is IJavaObject) throw new InvalidCastException($"Unable to convert instance of type '{value.GetType().FullName}' to type '{typeof(T).FullName}'.");
            // A Java-side object: build its binding peer through the (IntPtr, JniHandleOwnership) constructor, bound to it.
            var type = typeof(T);
            if (type.IsInterface || type.IsAbstract)
                type = type.Assembly.GetType(type.FullName + "Invoker") ?? throw new InvalidCastException("No peer type for " + type.FullName);
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
        }

        internal static IntPtr HandleOf(IJavaObject value) =>
            value is Java.Lang.Object o ? o.PeerHandle : value?.Handle ?? IntPtr.Zero;

        public static IntPtr ToLocalJniHandle(IJavaObject value) => HandleOf(value);

        internal static IntPtr NewLocal(object value)
        {
            if (value == null) return IntPtr.Zero;
            lock (gate) { var h = NewHandle(value); locals.Add(h); return h; }
        }

        public static void DeleteLocalRef(IntPtr handle)
        {
            lock (gate) if (locals.Remove(handle)) table.Remove(handle);
        }

        public static IntPtr NewString(string value) => NewLocal(value);

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var s = GetJavaObject(handle)?.ToString();
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(handle);
            return s;
        }

        public static IntPtr NewArray(Array value) => NewLocal(value?.Clone());
        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType) => (Array)((Array)GetJavaObject(handle))?.Clone();
        public static void CopyArray(IntPtr src, Array dest) => Array.Copy((Array)GetJavaObject(src), dest, dest.Length);
        public static void CopyArray(Array src, IntPtr dest) => Array.Copy(src, (Array)GetJavaObject(dest), src.Length);

        public static string GetJniName(Type type)
        {
            // A type without its own RegisterAttribute takes its nearest base type's name here,
            // while Mono.Android gives such a type a generated Java name of its own.
            for (var t = type; t != null; t = t.BaseType)
                if (t.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r) return r.Name;
            return type.FullName.Replace('.', '/');
        }

        // Classes and member ids.
        public static IntPtr FindClass(string name)
        {
            lock (gate)
            {
                // Any name gets a class handle here, while JNI's FindClass fails with
                // NoClassDefFoundError for a class it cannot find.
                if (!classes.TryGetValue(name, out var h)) classes[name] = h = NewHandle(new ClassRef { Name = name });
                return h;
            }
        }

        public static IntPtr FindClass(string name, ref IntPtr cache) => cache != IntPtr.Zero ? cache : (cache = FindClass(name));

        /// <summary>
        /// These lookups never fail here, even for an unknown member, while JNI throws
        /// NoSuchMethodError or NoSuchFieldError at the lookup; this stub only finds out in Invoke
        /// when the member is used.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) => MemberID(klass, name, signature);
        public static IntPtr GetStaticMethodID(IntPtr klass, string name, string signature) => MemberID(klass, name, signature);
        public static IntPtr GetFieldID(IntPtr klass, string name, string signature) => MemberID(klass, name, signature);

        static IntPtr MemberID(IntPtr klass, string name, string signature)
        {
            var cls = ((ClassRef)Lookup(klass)).Name;
            lock (gate)
            {
                var key = cls + "." + name + signature;
                if (!memberIds.TryGetValue(key, out var id)) memberIds[key] = id = NewHandle(new MemberId { Class = cls, Name = name, Signature = signature });
                return id;
            }
        }

        static object Invoke(IntPtr self, IntPtr id, JValue* args)
        {
            var m = (MemberId)Lookup(id);
            JavaMethod impl;
            lock (gate)
                if (!methods.TryGetValue(m.Class + "." + m.Name + m.Signature, out impl) && !methods.TryGetValue(m.Class + "." + m.Name, out impl))
                    throw new Java.Lang.Exception($"java.lang.NoSuchMethodError: no implementation of {m.Class.Replace('/', '.')}.{m.Name}{m.Signature} in the stand-in");
            var target = self == IntPtr.Zero || Lookup(self) is ClassRef ? null : GetJavaObject(self);
            return impl(target, new JniArgs(args));
        }

        static IntPtr ToHandle(object result) => result is string s ? NewString(s) : Register(result);

        public static IntPtr CallObjectMethod(IntPtr self, IntPtr id) => CallObjectMethod(self, id, null);
        public static IntPtr CallObjectMethod(IntPtr self, IntPtr id, JValue* args) => ToHandle(Invoke(self, id, args));
        /// <summary>
        /// The class argument is ignored, so a nonvirtual call runs the same registered
        /// implementation as a virtual one, unlike JNI, which runs that class's own method.
        /// </summary>
        public static IntPtr CallNonvirtualObjectMethod(IntPtr self, IntPtr klass, IntPtr id) => CallObjectMethod(self, id, null);
        public static IntPtr CallNonvirtualObjectMethod(IntPtr self, IntPtr klass, IntPtr id, JValue* args) => CallObjectMethod(self, id, args);
        public static IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr id) => CallObjectMethod(klass, id, null);
        public static IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr id, JValue* args) => CallObjectMethod(klass, id, args);

        public static void CallVoidMethod(IntPtr self, IntPtr id) => Invoke(self, id, null);
        public static void CallVoidMethod(IntPtr self, IntPtr id, JValue* args) => Invoke(self, id, args);
        public static void CallNonvirtualVoidMethod(IntPtr self, IntPtr klass, IntPtr id) => Invoke(self, id, null);
        public static void CallNonvirtualVoidMethod(IntPtr self, IntPtr klass, IntPtr id, JValue* args) => Invoke(self, id, args);

        public static float CallFloatMethod(IntPtr self, IntPtr id) => CallFloatMethod(self, id, null);
        public static float CallFloatMethod(IntPtr self, IntPtr id, JValue* args) => Convert.ToSingle(Invoke(self, id, args));
        public static float CallNonvirtualFloatMethod(IntPtr self, IntPtr klass, IntPtr id) => CallFloatMethod(self, id, null);
        public static float CallNonvirtualFloatMethod(IntPtr self, IntPtr klass, IntPtr id, JValue* args) => CallFloatMethod(self, id, args);
        public static float CallStaticFloatMethod(IntPtr klass, IntPtr id, JValue* args) => CallFloatMethod(klass, id, args);

        public static int CallIntMethod(IntPtr self, IntPtr id) => CallIntMethod(self, id, null);
        public static int CallIntMethod(IntPtr self, IntPtr id, JValue* args) => Convert.ToInt32(Invoke(self, id, args));
        public static int CallNonvirtualIntMethod(IntPtr self, IntPtr klass, IntPtr id) => CallIntMethod(self, id, null);
        public static int CallNonvirtualIntMethod(IntPtr self, IntPtr klass, IntPtr id, JValue* args) => CallIntMethod(self, id, args);

        public static bool CallBooleanMethod(IntPtr self, IntPtr id) => CallBooleanMethod(self, id, null);
        public static bool CallBooleanMethod(IntPtr self, IntPtr id, JValue* args) => Convert.ToBoolean(Invoke(self, id, args));
        public static bool CallNonvirtualBooleanMethod(IntPtr self, IntPtr klass, IntPtr id) => CallBooleanMethod(self, id, null);
        public static bool CallNonvirtualBooleanMethod(IntPtr self, IntPtr klass, IntPtr id, JValue* args) => CallBooleanMethod(self, id, args);

        public static int GetIntField(IntPtr self, IntPtr id) => Convert.ToInt32(Invoke(self, id, null));
        public static void SetField(IntPtr self, IntPtr id, int value) { var v = new JValue(value); Invoke(self, id, &v); }

        // Instances: the registered "<init>" of the class builds the Java-side object; the peer binds to it in SetHandle.
        public static IntPtr StartCreateInstance(IntPtr klass, IntPtr ctor) => StartCreateInstance(klass, ctor, null);
        public static IntPtr StartCreateInstance(IntPtr klass, IntPtr ctor, JValue* args) => Register(Invoke(klass, ctor, args));
        public static IntPtr StartCreateInstance(Type type, string signature) => StartCreateInstance(type, signature, null);
        public static IntPtr StartCreateInstance(Type type, string signature, JValue* args)
        {
            var klass = FindClass(GetJniName(type));
            return StartCreateInstance(klass, GetMethodID(klass, "<init>", signature), args);
        }

        /// <summary>
        /// These are empty because StartCreateInstance already ran the registered constructor,
        /// whereas in Mono.Android the start step only allocates the object and this step runs the
        /// constructor on it.
        /// </summary>
        public static void FinishCreateInstance(IntPtr instance, IntPtr klass, IntPtr ctor) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr klass, IntPtr ctor, JValue* args) { }
        public static void FinishCreateInstance(IntPtr instance, string signature) { }
        public static void FinishCreateInstance(IntPtr instance, string signature, JValue* args) { }
    }
}
