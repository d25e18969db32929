// Stand-in for Mono.Android's Java.Lang.Thread: a java.lang.Thread run on a .NET thread.
using System;

namespace Java.Lang
{
    public partial class Thread : Object, IRunnable
    {
        readonly Action action;
        System.Threading.Thread thread;

        public Thread() { }
        public Thread(Action action) { this.action = action; }

        public virtual void Run() => action?.Invoke();

        public void Start()
        {
            if (thread != null) throw new Exception("java.lang.IllegalThreadStateException");
            // Unlike non-daemon Java threads, it never holds the process open.
            thread = new System.Threading.Thread(Run) { IsBackground = true };
            thread.Start();
        }
    }
}
