// Stands in for Android.App: Application, Activity (lifecycle, content view, keys, back), the [Activity]/[Application]
// attributes, and ActivityTracker (the task's activity stack that Android's activity manager would keep).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public partial class Application : ContextWrapper
    {
        static Application current;
        static string packageName;
        public Application() { current = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { current = this; }

        public static Context Context => current;
        public static string PackageNameValue
        {
            get => packageName ?? PackageManager.ManifestPackage ?? "app";
            set => packageName = value;
        }

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }

        internal readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Remove(callback);
        internal static void Notify(Action<IActivityLifecycleCallbacks> call) { if (current != null) foreach (var c in current.callbacks.ToList()) call(c); }

        public partial interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    public partial class Activity : ContextWrapper
    {
        internal int state; // 0 new, 1 created (or stopped), 2 started, 3 resumed, -1 destroyed
        internal bool wasStopped, backTracking, everResumed;

        public Activity() { Window = new DecorView(this, this); Content = new FrameLayout(this) { Id = Android.Resource.Id.Content }; Window.AddView(Content); }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { Window = new DecorView(this, this); Content = new FrameLayout(this) { Id = Android.Resource.Id.Content }; Window.AddView(Content); }

        public DecorView Window { get; }
        internal FrameLayout Content { get; }
        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => state < 0;
        public bool IsResumed => state == 3;
        public Application Application => (Application)global::Android.App.Application.Context;
        public string Title => GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? GetType().Name;
        public View CurrentFocus => Window.Focused;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public void RunOnUiThread(Action action) => Looper.MainLooper.Invoke(action);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        // Keys: the focused views first, then OnKeyDown/OnKeyUp (Back tracked down..up, then OnBackPressed).
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (Window.DispatchToViews(e)) return true;
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            backTracking = true;
            return true;
        }

        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back || !backTracking || e.IsCanceled) return false;
            backTracking = false;
            OnBackPressed();
            return true;
        }

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            ActivityTracker.Changed();
        }

        // Finishes this activity and every one below it in the task.
        public void FinishAffinity()
        {
            foreach (var a in ActivityTracker.Stack.TakeWhile(a => a != this)) a.IsFinishing = true;
            Finish();
        }

        // Lifecycle steps (the activity manager's side); subclasses that manage fragments hook DispatchState.
        internal virtual void DispatchState(int newState) { }

        internal void PerformCreate(Bundle saved)
        {
            OnCreate(saved);
            state = 1;
            DispatchState(1);
            Application.Notify(c => c.OnActivityCreated(this, saved));
        }

        internal void PerformStart()
        {
            if (wasStopped) OnRestart();
            OnStart();
            state = 2;
            DispatchState(2);
            Application.Notify(c => c.OnActivityStarted(this));
        }

        internal void PerformResume()
        {
            OnResume();
            state = 3;
            everResumed = true;
            DispatchState(3);
            Application.Notify(c => c.OnActivityResumed(this));
            // A TV has no touch mode: the window gives focus to its first focusable view.
            Looper.MainLooper.Post(() => { if (state == 3 && Window.Focused == null) Window.RequestFocus(); });
        }

        internal void PerformPause()
        {
            DispatchState(2);
            OnPause();
            state = 2;
            Application.Notify(c => c.OnActivityPaused(this));
        }

        internal void PerformStop()
        {
            DispatchState(1);
            OnStop();
            state = 1;
            wasStopped = true;
            Application.Notify(c => c.OnActivityStopped(this));
        }

        internal void PerformDestroy()
        {
            DispatchState(0);
            OnDestroy();
            state = -1;
            foreach (var d in Dialog.Showing.Where(d => d.Context == this).ToList()) d.Dismiss();
            Application.Notify(c => c.OnActivityDestroyed(this));
        }
    }

    public partial class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    // The task's activity stack: launches activities from intents and drives their lifecycle on the main looper.
    public static partial class ActivityTracker
    {
        static readonly List<Activity> stack = new List<Activity>();
        static bool settlePosted;

        public static IReadOnlyList<Activity> Stack { get { lock (stack) return stack.ToList(); } }
        public static Activity Current { get { lock (stack) return stack.LastOrDefault(a => !a.IsFinishing && a.state >= 0); } }

        internal static void Launch(Intent intent, Context from) => Looper.MainLooper.Post(() => Start(intent));

        static void Start(Intent intent)
        {
            var type = intent.Component ?? throw new ActivityNotFoundException("No Activity found to handle " + intent.Action);
            var flags = intent.Flags;
            var top = Current;
            Log.I("ActivityManager", $"START {type.Name} flags=0x{(int)flags:x}");
            // The top activity gets OnNewIntent while still resumed in this stub, whereas Android
            // pauses it before delivering the new intent and resumes it afterwards.
            if (flags.HasFlag(ActivityFlags.SingleTop) && top != null && top.GetType() == type && !flags.HasFlag(ActivityFlags.ClearTask))
            {
                top.Intent = intent;
                InvokeProtected(top, "OnNewIntent", intent);
                return;
            }
            var existing = Stack.Where(a => !a.IsFinishing).ToList();
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask))
                existing.ForEach(a => a.IsFinishing = true);
            else if (flags.HasFlag(ActivityFlags.ClearTop) && existing.Any(a => a.GetType() == type))
                existing.SkipWhile(a => a.GetType() != type).ToList().ForEach(a => a.IsFinishing = true);
            if (top != null && top.state == 3) top.PerformPause();

            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            lock (stack) stack.Add(activity);
            // Saved state is never kept in this stub: OnCreate always gets null, and
            // OnSaveInstanceState is never called, unlike Android, which saves state when an
            // activity stops and restores it when it is recreated.
            activity.PerformCreate(null);
            Settle();
        }

        static void InvokeProtected(Activity a, string name, params object[] args)
            => typeof(Activity).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(a, args);

        internal static void Changed()
        {
            if (settlePosted) return;
            settlePosted = true;
            Looper.MainLooper.Post(() => { settlePosted = false; Settle(); });
        }

        // Brings every activity to the state its place in the stack calls for: the top one resumed, the rest stopped,
        // finishing ones destroyed (a NoHistory activity finishes once another covers it).
        static void Settle()
        {
            var top = Current;
            foreach (var a in Stack.Where(a => a != top && a.state == 3)) a.PerformPause();
            if (top != null)
            {
                if (top.state < 2) top.PerformStart();
                if (top.state == 2 && top == Current && !top.IsFinishing) top.PerformResume();
            }
            foreach (var a in Stack.Where(a => a != Current && a.state >= 0))
            {
                if (!a.IsFinishing && a.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) a.IsFinishing = true;
                if (a.state == 3) a.PerformPause();
                if (a.state == 2) a.PerformStop();
                if (a.IsFinishing && a.state >= 0) a.PerformDestroy();
            }
            lock (stack) stack.RemoveAll(a => a.state < 0);
            if (Current != top) Changed();
        }
    }
}
