// Stands in for MvvmCross 7's target bindings (IMvxTargetBinding, MvxTargetBinding<,>, MvxConvertingTargetBinding<,>,
// the reflection property and event-to-command bindings), the target binding factory registry with
// MvxCustomBindingFactory<T>, and MvxFullBinding which joins a source path, a converter and a target binding.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        void SubscribeToEvents();
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding<TTarget, TValue> : IMvxTargetBinding where TTarget : class
    {
        /// <summary>
        /// The target is held by a strong reference here until Dispose. MvvmCross's
        /// MvxTargetBinding keeps only a weak reference to its target.
        /// </summary>
        protected MvxTargetBinding(TTarget target) { Target = target; }

        protected TTarget Target { get; private set; }
        public virtual Type TargetType => typeof(TValue);
        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public void SetValue(object value)
        {
            if (Target != null) SetTypedValue((TValue)(value ?? MvxValueConversion.DefaultFor(typeof(TValue))));
        }

        protected abstract void SetTypedValue(TValue value);
        public virtual void SubscribeToEvents() { }
        protected void FireValueChanged(TValue newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        public void Dispose()
        {
            Dispose(true);
            Target = null;
        }

        protected virtual void Dispose(bool isDisposing) { }
    }

    public abstract class MvxConvertingTargetBinding<TTarget, TValue> : MvxTargetBinding<TTarget, TValue> where TTarget : class
    {
        protected MvxConvertingTargetBinding(TTarget target) : base(target) { }

        /// <summary>
        /// No flag marks the target as being updated while SetValueImpl runs, unlike MvvmCross's
        /// converting target binding, which suppresses ValueChanged during its own SetValue. Here,
        /// a ValueChanged raised from inside SetValueImpl reaches a two-way MvxFullBinding's
        /// UpdateSource.
        /// </summary>
        protected override void SetTypedValue(TValue value) => SetValueImpl(Target, value);

        protected abstract void SetValueImpl(TTarget target, TValue value);
    }

    /// <summary>Binds a public property of the target by reflection ("Enabled", "ItemsSource", "ImagePath" ...).</summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding<object, object>
    {
        private readonly PropertyInfo _property;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property) : base(target) { _property = property; }

        public override Type TargetType => _property.PropertyType;

        protected override void SetValueImpl(object target, object value) => _property.SetValue(target, value);
    }

    /// <summary>Executes the bound command when the target raises the event ("Click" and the like).</summary>
    public class MvxEventCommandTargetBinding : MvxConvertingTargetBinding<object, ICommand>
    {
        private readonly EventInfo _event;
        private readonly Delegate _handler;
        private ICommand _command;

        public MvxEventCommandTargetBinding(object target, EventInfo eventInfo) : base(target)
        {
            _event = eventInfo;
            var invoke = typeof(MvxEventCommandTargetBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            _handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, invoke.MakeGenericMethod(eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType));
            _event.AddEventHandler(target, _handler);
        }

        protected ICommand Command => _command;

        private void OnEvent<TArgs>(object sender, TArgs args)
        {
            if (_command != null && _command.CanExecute(null)) _command.Execute(null);
        }

        protected override void SetValueImpl(object target, ICommand value)
        {
            if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
            _command = value;
            if (_command != null) _command.CanExecuteChanged += OnCanExecuteChanged;
            OnCanExecuteChanged(null, EventArgs.Empty);
        }

        protected virtual void OnCanExecuteChanged(object sender, EventArgs e) { }

        protected override void Dispose(bool isDisposing)
        {
            if (Target != null) _event.RemoveEventHandler(Target, _handler);
            if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxTypeAndNamePair
    {
        public Type Type { get; set; }
        public string Name { get; set; }
    }

    public interface IMvxPluginTargetBindingFactory
    {
        IEnumerable<MvxTypeAndNamePair> SupportedTypes { get; }
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        private readonly string _targetFakePropertyName;
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string targetFakePropertyName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            _targetFakePropertyName = targetFakePropertyName;
            _targetBindingCreator = targetBindingCreator;
        }

        public IEnumerable<MvxTypeAndNamePair> SupportedTypes
            => new[] { new MvxTypeAndNamePair { Type = typeof(TTarget), Name = _targetFakePropertyName } };

        public IMvxTargetBinding CreateBinding(object target, string targetName)
            => target is TTarget typed ? _targetBindingCreator(typed) : null;
    }

    /// <summary>Looks up a factory for the target's class or its nearest base class; otherwise binds a public
    /// property of that name, or executes a command on an event of that name.</summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), IMvxPluginTargetBindingFactory> _factories = new Dictionary<(Type, string), IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory)
        {
            foreach (var pair in factory.SupportedTypes)
                _factories[(pair.Type, pair.Name)] = factory;
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                if (_factories.TryGetValue((type, targetName), out var factory))
                    return factory.CreateBinding(target, targetName);
            }
            foreach (var pair in _factories)
            {
                if (pair.Key.Item1.IsInterface && pair.Key.Item2 == targetName && pair.Key.Item1.IsInstanceOfType(target))
                    return pair.Value.CreateBinding(target, targetName);
            }
            var property = MvxSourcePath.FindProperty(target.GetType(), targetName);
            if (property != null && property.CanWrite)
                return new MvxPropertyInfoTargetBinding(target, property);
            var eventInfo = target.GetType().GetEvent(targetName);
            if (eventInfo != null)
                return new MvxEventCommandTargetBinding(target, eventInfo);
            return null;
        }
    }
}

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxUpdateableBinding : IDisposable
    {
        object DataContext { get; set; }
    }

    /// <summary>One source-to-target binding: updates the target from the source on the UI thread, and the
    /// source from the target when the mode is two-way.</summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _target;
        private readonly MvxSourcePath _source;
        private readonly IMvxValueConverter _converter;
        private readonly MvxBindingMode _mode;
        private object _dataContext;

        public MvxFullBinding(MvxBindingDescription description, IMvxTargetBinding target, IMvxValueConverter converter)
        {
            _description = description;
            _target = target;
            _converter = converter;
            _mode = description.Mode == MvxBindingMode.Default ? target.DefaultMode : description.Mode;
            _source = new MvxSourcePath(description.SourcePath == "." ? "" : description.SourcePath);
            if (_mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay)
                _source.Changed += () => MvxMainThread.Post(UpdateTarget);
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                target.ValueChanged += (s, e) => UpdateSource(e.Value);
                target.SubscribeToEvents();
            }
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                _source.Attach(value);
                if (_mode != MvxBindingMode.OneWayToSource)
                    UpdateTarget();
            }
        }

        private void UpdateTarget()
        {
            object value = MvxBindingConstant.UnsetValue;
            if (_source.TryGetValue(out var raw))
            {
                value = raw;
                if (_converter != null)
                    value = _converter.Convert(raw, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (value == MvxBindingConstant.UnsetValue && _description.HasFallback)
                value = _description.FallbackValue;
            if (!MvxValueConversion.TryChange(value, _target.TargetType, out var converted))
                converted = MvxValueConversion.DefaultFor(_target.TargetType);
            _target.SetValue(converted);
        }

        private void UpdateSource(object value)
        {
            if (_converter != null)
                value = _converter.ConvertBack(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
            if (value != MvxBindingConstant.UnsetValue)
                _source.SetValue(value);
        }

        public void Dispose()
        {
            _source.Dispose();
            _target.Dispose();
        }
    }
}
