// Stand-in for Mono.Android's Java.Util.Concurrent.Atomic.AtomicLong (and so the Java.Util namespace).
using System.Threading;

namespace Java.Util.Concurrent.Atomic
{
    public partial class AtomicLong : Java.Lang.Object
    {
        long value;
        public AtomicLong() { }
        public long IncrementAndGet() => Interlocked.Increment(ref value);
    }
}
