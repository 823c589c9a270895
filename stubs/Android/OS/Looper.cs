// Stands in for Android.OS.Looper/Handler: one main thread that runs posted work in time order, with a
// SynchronizationContext installed on it so `await` continuations come back to it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public partial class Looper : Java.Lang.Object
    {
        /// <summary>
        /// Unlike Android, where the main looper belongs to the app's existing main thread, this
        /// stub's main looper is created on first use and runs on its own background thread.
        /// </summary>
        static Looper main;
        static readonly object gate = new object();
        readonly List<(long due, long seq, Action work)> queue = new List<(long, long, Action)>();
        readonly Thread thread;
        long seq;
        bool busy;

        public static Looper MainLooper { get { lock (gate) return main ??= new Looper(); } }
        /// <summary>
        /// Any thread but that one gets null in this stub, while on Android a thread that called
        /// Looper.prepare gets its own looper.
        /// </summary>
        public static Looper MyLooper() => main != null && main.IsCurrentThread ? main : null;
        public Thread Thread => thread;
        public bool IsCurrentThread => Thread.CurrentThread == thread;
        public SynchronizationContext SynchronizationContext { get; }

        Looper()
        {
            SynchronizationContext = new LooperSynchronizationContext(this);
            thread = new Thread(Loop) { Name = "main", IsBackground = true };
            thread.Start();
        }

        static long skew;
        static long Now => Environment.TickCount64 + Interlocked.Read(ref skew);

        // Lets device time pass at once (as a test clock does): work posted for up to that much later becomes due now.
        public void Advance(long millis)
        {
            lock (queue) { Interlocked.Add(ref skew, millis); Monitor.PulseAll(queue); }
        }

        public void Post(Action work, long delayMillis = 0)
        {
            lock (queue)
            {
                var item = (Now + Math.Max(0, delayMillis), seq++, work);
                int i = queue.Count;
                while (i > 0 && (queue[i - 1].due > item.Item1)) i--;
                queue.Insert(i, item);
                Monitor.PulseAll(queue);
            }
        }

        internal void Remove(Func<Action, bool> match)
        {
            lock (queue) queue.RemoveAll(q => match(q.work));
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
            while (true)
            {
                Action work;
                lock (queue)
                {
                    while (queue.Count == 0 || queue[0].due > Now)
                    {
                        busy = false;
                        Monitor.PulseAll(queue);
                        Monitor.Wait(queue, queue.Count == 0 ? Timeout.Infinite : (int)Math.Max(1, queue[0].due - Now));
                    }
                    work = queue[0].work;
                    queue.RemoveAt(0);
                    busy = true;
                }
                // Here an exception from work is only logged and the loop goes on, while on
                // Android an uncaught exception on the main thread ends the app.
                try { work(); }
                catch (Exception e) { Android.Util.Log.E("AndroidRuntime", "Uncaught exception on main thread: " + e); }
            }
        }

        // Runs work on the main thread and waits for it (inline when already there).
        public void Invoke(Action work)
        {
            if (IsCurrentThread) { work(); return; }
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(() => { try { work(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw new AggregateException(error);
        }

        // Waits until no work is due and none has run for `quietMillis` (work scheduled later does not count).
        public bool WaitIdle(int timeoutMillis = 10000, int quietMillis = 50)
        {
            var end = Now + timeoutMillis;
            var quietSince = -1L;
            while (Now < end)
            {
                bool idle;
                lock (queue) idle = !busy && (queue.Count == 0 || queue[0].due > Now);
                if (!idle) quietSince = -1;
                else if (quietSince < 0) quietSince = Now;
                else if (Now - quietSince >= quietMillis) return true;
                Thread.Sleep(5);
            }
            return false;
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Looper looper;
            public LooperSynchronizationContext(Looper looper) { this.looper = looper; }
            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => looper.Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public partial class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler() : this(Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper; }
        public Looper Looper => looper;
        public bool Post(Action action) { looper.Post(Tag(action)); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Post(Tag(action), delayMillis); return true; }
        /// <summary>
        /// The token is ignored here, so every item this handler posted is removed; Android with a
        /// non-null token removes only messages carrying that token.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => looper.Remove(w => w.Target is Posted p && p.Owner == this);

        Action Tag(Action action) => new Posted { Owner = this, Work = action }.Run;
        sealed class Posted { public Handler Owner; public Action Work; public void Run() => Work(); }
    }

    public partial interface IBinder { }

    public partial class Binder : Java.Lang.Object, IBinder { }

    // Android.OS.Bundle: a string-keyed bag of values.
    public partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.values) values[kv.Key] = kv.Value; }
        public ICollection<string> KeySet() => values.Keys;
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public bool IsEmpty => values.Count == 0;
        public int Size() => values.Count;
        public void Remove(string key) => values.Remove(key);
        public void Clear() => values.Clear();
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutBundle(string key, Bundle value) => values[key] = value;
        public void PutAll(Bundle other) { foreach (var kv in other.values) values[kv.Key] = kv.Value; }
        public string GetString(string key) => Get(key) as string;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Get(key) is long l ? l : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool b ? b : defaultValue;
        public Bundle GetBundle(string key) => Get(key) as Bundle;
    }
}
