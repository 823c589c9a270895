// Stands in for MvvmCross 7's Android binding layer: IMvxAndroidBindingContext / MvxAndroidBindingContext with
// BindingInflate (binds each inflated view's MvxBind text and hands MvxItemTemplate to list views), the
// BindingInflate extension for binding context owners, MvxAndroidTargetBinding<,> and the standard Android targets.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        Context Context { get; }
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot = false);
    }

    /// <summary>Receives views with their layout attributes while they are inflated (MvxItemTemplate).</summary>
    public interface IMvxLayoutAttributesConsumer
    {
        void OnLayoutAttributes(IReadOnlyDictionary<string, string> attributes);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        [ThreadStatic] private static Stack<MvxAndroidBindingContext> _inflating;
        [ThreadStatic] private static Stack<List<(View, IReadOnlyDictionary<string, string>)>> _collected;
        private readonly Context _context;
        private readonly Func<Context> _contextSource;

        static MvxAndroidBindingContext()
        {
            LayoutInflater.ViewInflated += (view, attributes) =>
            {
                if (_collected != null && _collected.Count > 0) _collected.Peek().Add((view, attributes));
                if (view is IMvxLayoutAttributesConsumer consumer) consumer.OnLayoutAttributes(attributes);
            };
        }

        public MvxAndroidBindingContext(Context context, Func<Context> contextSource = null, object dataContext = null)
            : base(dataContext)
        {
            _context = context;
            _contextSource = contextSource;
        }

        public Context Context => _context ?? _contextSource?.Invoke() ?? global::Android.App.Application.Context;

        /// <summary>The binding context whose layout is being inflated now (list views take it for their adapter).</summary>
        public static MvxAndroidBindingContext Current => _inflating != null && _inflating.Count > 0 ? _inflating.Peek() : null;

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot = false)
        {
            (_inflating ??= new Stack<MvxAndroidBindingContext>()).Push(this);
            (_collected ??= new Stack<List<(View, IReadOnlyDictionary<string, string>)>>()).Push(new List<(View, IReadOnlyDictionary<string, string>)>());
            View root;
            List<(View, IReadOnlyDictionary<string, string>)> views;
            try
            {
                root = LayoutInflater.From(Context).Inflate(resourceId, viewGroup, attachToRoot);
            }
            finally
            {
                _inflating.Pop();
                views = _collected.Pop();
            }
            var binder = Mvx.IoCProvider.Resolve<MvxBinder>();
            // Views are bound here only after the whole layout has been inflated, from the
            // attributes collected for it, whereas MvvmCross binds each view from inside its own
            // layout inflater as that view is created.
            foreach (var (view, attributes) in views)
            {
                if (attributes.TryGetValue("MvxBind", out var text) && !string.IsNullOrWhiteSpace(text))
                {
                    foreach (var binding in binder.Bind(view, text))
                        RegisterBinding(view, binding);
                }
            }
            return root;
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding<TTarget, TValue> where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target) : base(target) { }
    }

    /// <summary>"Text": one-way on text views, two-way on edit texts.</summary>
    public class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding<TextView, string>
    {
        public MvxTextViewTextTargetBinding(TextView target) : base(target) { }

        public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(TextView target, string value)
        {
            if ((target.Text ?? "") != (value ?? "")) target.Text = value;
        }

        public override void SubscribeToEvents() => Target.TextChanged += OnTextChanged;

        private void OnTextChanged(object sender, global::Android.Text.TextChangedEventArgs e) => FireValueChanged(Target.Text);

        protected override void Dispose(bool isDisposing)
        {
            if (Target != null) Target.TextChanged -= OnTextChanged;
        }
    }

    /// <summary>"Checked": two-way on check boxes and other compound buttons.</summary>
    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding<CompoundButton, bool>
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target) : base(target) { }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(CompoundButton target, bool value)
        {
            if (target.Checked != value) target.Checked = value;
        }

        public override void SubscribeToEvents() => Target.CheckedChange += OnCheckedChange;

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(Target.Checked);

        protected override void Dispose(bool isDisposing)
        {
            if (Target != null) Target.CheckedChange -= OnCheckedChange;
        }
    }

    /// <summary>"Visibility" (a ViewStates, or a bool meaning visible/gone), "Visible" and "Hidden" (bools).</summary>
    public class MvxViewVisibilityTargetBinding : MvxAndroidTargetBinding<View, object>
    {
        private readonly bool _inverted;

        public MvxViewVisibilityTargetBinding(View target, bool inverted = false) : base(target) { _inverted = inverted; }

        protected override void SetValueImpl(View target, object value)
        {
            if (value is ViewStates state) { target.Visibility = state; return; }
            bool visible = value is bool b ? b : value != null && !(value is int i && i == 0);
            target.Visibility = visible != _inverted ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    /// <summary>"Click": runs the command on click and enables the view while the command can execute.</summary>
    public class MvxViewClickTargetBinding : MvxEventCommandTargetBinding
    {
        public MvxViewClickTargetBinding(View target) : base(target, typeof(View).GetEvent(nameof(View.Click))) { }

        protected override void OnCanExecuteChanged(object sender, EventArgs e)
        {
            if (Target is View view && Command != null) view.Enabled = Command.CanExecute(null);
        }
    }

    /// <summary>"TextColor" on text views.</summary>
    public class MvxTextViewTextColorTargetBinding : MvxAndroidTargetBinding<TextView, Color>
    {
        public MvxTextViewTextColorTargetBinding(TextView target) : base(target) { }

        protected override void SetValueImpl(TextView target, Color value) => target.SetTextColor(value);
    }

    /// <summary>"DrawableName" / "DrawableId" on image views: shows the app drawable with that name or id.</summary>
    public class MvxImageViewDrawableTargetBinding : MvxAndroidTargetBinding<ImageView, object>
    {
        public MvxImageViewDrawableTargetBinding(ImageView target) : base(target) { }

        protected override void SetValueImpl(ImageView target, object value)
        {
            int id = value is string name ? target.Context.Resources.GetIdentifier(name, "drawable", target.Context.PackageName) : Convert.ToInt32(value ?? 0);
            target.SetImageResource(id);
        }
    }

    public static class MvxAndroidTargets
    {
        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>("Text", v => new MvxTextViewTextTargetBinding(v)));
            registry.RegisterFactory(new MvxCustomBindingFactory<TextView>("TextColor", v => new MvxTextViewTextColorTargetBinding(v)));
            registry.RegisterFactory(new MvxCustomBindingFactory<CompoundButton>("Checked", v => new MvxCompoundButtonCheckedTargetBinding(v)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("Visibility", v => new MvxViewVisibilityTargetBinding(v)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("Visible", v => new MvxViewVisibilityTargetBinding(v)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("Hidden", v => new MvxViewVisibilityTargetBinding(v, true)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("Click", v => new MvxViewClickTargetBinding(v)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>("DrawableName", v => new MvxImageViewDrawableTargetBinding(v)));
            // Only these nine target names are registered in this stub. MvvmCross's Android setup
            // registers further targets, such as LongClick, and binds other view properties
            // through reflection.
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>("DrawableId", v => new MvxImageViewDrawableTargetBinding(v)));
        }
    }
}
