// Stands in for MvvmCross 7's binding contexts (IMvxDataConsumer, IMvxBindingContext, IMvxBindingContextOwner,
// MvxBindingContext), the binder that turns MvxBind text into bindings on a target, and the
// MvvmCross.Binding.Extensions enumerable helpers (Count, ElementAt on a plain IEnumerable).
using System;
using System.Collections;
using System.Collections.Generic;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Logging;

namespace MvvmCross.Base
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}

namespace MvvmCross.Binding
{
    /// <summary>Creates the bindings described by an MvxBind text for one target object.</summary>
    public class MvxBinder
    {
        public MvxBinder(IMvxTargetBindingFactoryRegistry targets, MvxValueConverterRegistry converters)
        {
            Targets = targets;
            Converters = converters;
        }

        public IMvxTargetBindingFactoryRegistry Targets { get; }
        public MvxValueConverterRegistry Converters { get; }

        /// <summary>
        /// This stub binds only to the target and takes no source object, unlike MvvmCross's binder
        /// Bind methods, which also take the source. Each binding here gets its source later, when
        /// it is registered with a binding context or when that context's DataContext is set.
        /// </summary>
        public IEnumerable<IMvxUpdateableBinding> Bind(object target, string bindingText)
        {
            var bindings = new List<IMvxUpdateableBinding>();
            foreach (var description in MvxBindingParser.Parse(bindingText))
            {
                var targetBinding = Targets.CreateBinding(target, description.TargetName);
                if (targetBinding == null)
                {
                    Log($"No target binding '{description.TargetName}' on {target.GetType().Name} for '{bindingText}'");
                    // A description whose target binding cannot be created is dropped after the
                    // warning. MvvmCross instead logs a warning and keeps the binding with a null
                    // target binding.
                    continue;
                }
                IMvxValueConverter converter = null;
                if (description.Converter != null && (converter = Converters.Find(description.Converter)) == null)
                    Log($"No value converter '{description.Converter}' for '{bindingText}'");
                bindings.Add(new MvxFullBinding(description, targetBinding, converter));
            }
            return bindings;
        }

        private static void Log(string message)
        {
            if (Mvx.IoCProvider?.CanResolve(typeof(IMvxLog)) == true)
                Mvx.IoCProvider.Resolve<IMvxLog>().Warn(message);
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToArray())
                    binding.Value.DataContext = value;
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
            binding.DataContext = _dataContext;
        }

        public void ClearAllBindings()
        {
            foreach (var binding in _bindings) binding.Value.Dispose();
            _bindings.Clear();
        }
    }
}

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable is ICollection collection) return collection.Count;
            int count = 0;
            foreach (var item in enumerable) count++;
            return count;
        }

        public static object ElementAt(this IEnumerable enumerable, int position)
        {
            if (enumerable is IList list) return list[position];
            foreach (var item in enumerable)
            {
                if (position-- == 0) return item;
            }
            throw new ArgumentOutOfRangeException(nameof(position));
        }
    }
}
