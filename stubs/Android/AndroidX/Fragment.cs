// Stands in for AndroidX.Fragment.App (Fragment, FragmentActivity, FragmentManager with transactions and a back stack)
// and AndroidX.AppCompat.App.AppCompatActivity.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public partial class Fragment : Java.Lang.Object
    {
        internal int state; // 0 none, 1 created, 2 view created, 3 started, 4 resumed
        internal FragmentManager manager, child;
        internal int containerId;
        internal bool added, hidden;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => manager?.HostActivity;
        public Context Context => Activity;
        public View View { get; private set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id => containerId;
        public bool IsAdded => added && manager != null;
        public bool IsHidden => hidden;
        public bool IsVisible => IsAdded && !hidden && View != null && View.IsShown;
        public bool IsResumed => state == 4;
        public bool IsRemoving => manager != null && !added;
        public Fragment ParentFragment => manager?.ParentFragment;
        public FragmentManager ParentFragmentManager => manager ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not associated with a fragment manager.");
        public FragmentManager FragmentManager => manager;
        public FragmentManager ChildFragmentManager => child ??= new FragmentManager(null, this);
        public Resources Resources => RequireContext().Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);
        public string GetString(int resId) => Resources.GetString(resId);
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");
        public Context RequireContext() => RequireActivity();

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }

        internal void SetView(View v) => View = v;
    }

    public partial class FragmentActivity : Activity
    {
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this, null); }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { SupportFragmentManager = new FragmentManager(this, null); }

        public FragmentManager SupportFragmentManager { get; }

        internal override void DispatchState(int newState) => SupportFragmentManager.DispatchState(newState <= 0 ? 0 : newState + 1);

        // Back pops the fragment back stack first, and finishes the activity when it is empty.
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        int state, nextIndex;
        bool executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { this.activity = activity; ParentFragment = parent; }

        internal FragmentActivity HostActivity => activity ?? ParentFragment?.Activity;
        internal Fragment ParentFragment { get; }
        public IList<Fragment> Fragments => added.ToList();
        public int BackStackEntryCount => backStack.Count;
        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];
        /// <summary>
        /// Always false in this stub, since it saves no state; in AndroidX it turns true once the
        /// host has saved its state, and Commit then throws.
        /// </summary>
        public bool IsStateSaved => false;
        public bool IsDestroyed => state == 0 && HostActivity?.IsDestroyed != false;
        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.containerId == id) ?? backStack.SelectMany(b => b.ops).Select(o => o.fragment).LastOrDefault(f => f.containerId == id && f.manager == this);
        public Fragment FindFragmentByTag(string tag) => tag == null ? null : added.LastOrDefault(f => f.Tag == tag) ?? backStack.SelectMany(b => b.ops).Select(o => o.fragment).LastOrDefault(f => f.Tag == tag && f.manager == this);

        internal int Enqueue(FragmentTransaction t, bool now)
        {
            int index = t.addToBackStack ? nextIndex++ : -1;
            t.Index = index;
            if (now) Execute(t);
            else { pending.Add(t); Looper.MainLooper.Post(() => ExecutePendingTransactions()); }
            return index;
        }

        public bool ExecutePendingTransactions()
        {
            if (executing) return false;
            bool any = false;
            while (pending.Count > 0) { var t = pending[0]; pending.RemoveAt(0); Execute(t); any = true; }
            return any;
        }

        void Execute(FragmentTransaction t)
        {
            executing = true;
            try
            {
                var touched = new List<Fragment>();
                foreach (var op in t.ops)
                {
                    var f = op.fragment;
                    switch (op.kind)
                    {
                        case FragmentTransaction.Op.Replace:
                            op.removed = added.Where(x => x.containerId == op.containerId && x != f).ToList();
                            foreach (var r in op.removed) { added.Remove(r); r.added = false; touched.Add(r); }
                            goto case FragmentTransaction.Op.Add;
                        case FragmentTransaction.Op.Add:
                            if (added.Contains(f)) throw new Java.Lang.IllegalStateException("Fragment already added: " + f);
                            f.manager = this; f.containerId = op.containerId; if (op.tag != null) f.Tag = op.tag;
                            added.Add(f); f.added = true; touched.Add(f);
                            break;
                        case FragmentTransaction.Op.Remove:
                            added.Remove(f); f.added = false; touched.Add(f);
                            break;
                        case FragmentTransaction.Op.Hide:
                        case FragmentTransaction.Op.Show:
                            SetHidden(f, op.kind == FragmentTransaction.Op.Hide);
                            break;
                    }
                }
                if (t.addToBackStack) backStack.Add(t);
                foreach (var f in touched.Distinct()) MoveToState(f, TargetState(f));
                if (t.addToBackStack) BackStackChanged?.Invoke(this, EventArgs.Empty);
            }
            finally { executing = false; }
        }

        static void SetHidden(Fragment f, bool hide)
        {
            if (f.hidden == hide) return;
            f.hidden = hide;
            if (f.View != null) f.View.Visibility = hide ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hide);
        }

        // Added fragments follow the host; removed ones kept by a back-stack entry keep their instance without a view.
        int TargetState(Fragment f) => f.added ? state : backStack.Any(b => b.ops.Any(o => o.fragment == f || o.removed?.Contains(f) == true)) ? Math.Min(state, 1) : 0;

        public void PopBackStack() => Looper.MainLooper.Post(() => PopBackStackImmediate());
        public void PopBackStack(string name, int flags) => Looper.MainLooper.Post(() => PopBackStackImmediate(name, flags));
        public bool PopBackStackImmediate() => PopBackStackImmediate(null, 0, true);
        public bool PopBackStackImmediate(string name, int flags) => PopBackStackImmediate(name, flags, false);

        bool PopBackStackImmediate(string name, int flags, bool topOnly)
        {
            ExecutePendingTransactions();
            int from;
            if (topOnly || (name == null && (flags & PopBackStackInclusive) == 0)) from = backStack.Count - 1;
            else if (name == null) from = 0;
            else
            {
                from = backStack.FindLastIndex(b => b.Name == name);
                if (from < 0) return false;
                if ((flags & PopBackStackInclusive) == 0) from++;
            }
            if (from < 0 || from >= backStack.Count) return false;
            for (int i = backStack.Count - 1; i >= from; i--) Reverse(i);
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        void Reverse(int index)
        {
            var t = backStack[index];
            backStack.RemoveAt(index);
            var touched = new List<Fragment>();
            foreach (var op in Enumerable.Reverse(t.ops))
            {
                var f = op.fragment;
                switch (op.kind)
                {
                    case FragmentTransaction.Op.Add:
                    case FragmentTransaction.Op.Replace:
                        added.Remove(f); f.added = false; touched.Add(f);
                        foreach (var r in op.removed ?? new List<Fragment>()) { added.Add(r); r.added = true; touched.Add(r); }
                        break;
                    case FragmentTransaction.Op.Remove:
                        added.Add(f); f.added = true; touched.Add(f);
                        break;
                    case FragmentTransaction.Op.Hide:
                    case FragmentTransaction.Op.Show:
                        SetHidden(f, op.kind == FragmentTransaction.Op.Show);
                        break;
                }
            }
            foreach (var f in touched.Distinct().OrderBy(f => f.added)) MoveToState(f, TargetState(f));
        }

        // The host moved (activity or parent fragment): every fragment follows.
        internal void DispatchState(int newState)
        {
            state = newState;
            if (newState >= 3) ExecutePendingTransactions();
            var all = added.Concat(backStack.SelectMany(b => b.ops.SelectMany(o => (o.removed ?? new List<Fragment>()).Append(o.fragment)))).Where(f => f.manager == this).Distinct().ToList();
            foreach (var f in newState < 2 ? Enumerable.Reverse(all) : all) MoveToState(f, TargetState(f));
        }

        ViewGroup FindContainer(Fragment f)
        {
            if (f.containerId == 0) return null;
            var v = ParentFragment != null ? ParentFragment.View?.FindViewById(f.containerId) : activity?.FindViewById(f.containerId);
            return v as ViewGroup ?? throw new Java.Lang.IllegalArgumentException(
                $"No view found for id 0x{f.containerId:x} ({Resources.NameOf(f.containerId)}) for fragment {f.GetType().Name}");
        }

        void MoveToState(Fragment f, int target)
        {
            var ctx = HostActivity;
            while (f.state < target)
            {
                switch (f.state)
                {
                    case 0:
                        f.manager = this;
                        f.OnAttach(ctx);
                        // The stub always passes null for the saved state here and to OnCreateView
                        // and OnViewCreated, while AndroidX passes the saved Bundle when a
                        // fragment is recreated.
                        f.OnCreate(null);
                        break;
                    case 1:
                        var container = FindContainer(f);
                        var v = f.OnCreateView(LayoutInflater.From(ctx), container, null);
                        f.SetView(v);
                        if (v != null)
                        {
                            if (v.Parent == null && container != null) container.AddView(v);
                            if (f.hidden) v.Visibility = ViewStates.Gone;
                            f.OnViewCreated(v, null);
                        }
                        f.OnActivityCreated(null);
                        break;
                    case 2: f.OnStart(); break;
                    case 3: f.OnResume(); break;
                }
                f.state++;
                f.child?.DispatchState(f.state);
            }
            while (f.state > target)
            {
                f.child?.DispatchState(f.state - 1);
                switch (f.state)
                {
                    case 4: f.OnPause(); break;
                    case 3: f.OnStop(); break;
                    case 2:
                        f.OnDestroyView();
                        (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
                        f.SetView(null);
                        break;
                    case 1:
                        f.OnDestroy();
                        f.OnDetach();
                        break;
                }
                f.state--;
            }
            if (f.state == 0 && !f.added) f.manager = null;
        }

        public partial interface IBackStackEntry
        {
            string Name { get; }
            int Id { get; }
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        internal enum Op { Add, Replace, Remove, Hide, Show }
        internal sealed class Step { public Op kind; public int containerId; public Fragment fragment; public string tag; public List<Fragment> removed; }

        readonly FragmentManager manager;
        internal readonly List<Step> ops = new List<Step>();
        internal bool addToBackStack, committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public string Name { get; private set; }
        public int Id => Index;
        internal int Index { get; set; } = -1;

        FragmentTransaction Do(Op kind, int containerId, Fragment f, string tag)
        {
            if (f == null) throw new Java.Lang.IllegalArgumentException("Cannot " + kind + " a null fragment");
            ops.Add(new Step { kind = kind, containerId = containerId, fragment = f, tag = tag });
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Op.Add, containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Op.Add, containerViewId, fragment, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Do(Op.Add, 0, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(Op.Replace, containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(Op.Replace, containerViewId, fragment, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do(Op.Remove, fragment.containerId, fragment, null);
        public FragmentTransaction Hide(Fragment fragment) => Do(Op.Hide, fragment.containerId, fragment, null);
        public FragmentTransaction Show(Fragment fragment) => Do(Op.Show, fragment.containerId, fragment, null);
        public FragmentTransaction AddToBackStack(string name) { addToBackStack = true; Name = name; return this; }
        /// <summary>
        /// These four setters ignore their arguments in this stub, so no animation or transition is
        /// applied and operations run in the order given; AndroidX records and applies them.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        public int Commit() => CommitInternal(false);
        /// <summary>
        /// Same as Commit here; in AndroidX, Commit throws IllegalStateException after the state is
        /// saved and only this variant goes ahead.
        /// </summary>
        public int CommitAllowingStateLoss() => CommitInternal(false);
        /// <summary>
        /// The stub accepts CommitNow on a transaction that called AddToBackStack and adds it to
        /// the back stack; AndroidX throws IllegalStateException for that.
        /// </summary>
        public void CommitNow() => CommitInternal(true);
        public void CommitNowAllowingStateLoss() => CommitInternal(true);

        int CommitInternal(bool now)
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            return manager.Enqueue(this, now);
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
