// Stands in for MvvmCross 7's value converters: IMvxValueConverter, MvxValueConverter<TFrom, TTo> and the
// registry that finds converter classes in the app's assemblies and names them without the "ValueConverter" suffix.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MvvmCross.Binding;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!MvxValueConversion.TryChange(value, typeof(TFrom), out var from))
                return MvxBindingConstant.UnsetValue;
            return Convert((TFrom)from, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!MvxValueConversion.TryChange(value, typeof(TTo), out var to))
                return MvxBindingConstant.UnsetValue;
            return ConvertBack((TTo)to, targetType, parameter, culture);
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }

    /// <summary>The "CommandParameter=X" binding option: hands on the bound command with X as its fixed parameter.</summary>
    public class MvxCommandParameterValueConverter : MvxValueConverter<System.Windows.Input.ICommand, System.Windows.Input.ICommand>
    {
        protected override System.Windows.Input.ICommand Convert(System.Windows.Input.ICommand value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : new ParameterCommand(value, parameter);

        private class ParameterCommand : System.Windows.Input.ICommand
        {
            private readonly System.Windows.Input.ICommand _inner;
            private readonly object _parameter;
            public ParameterCommand(System.Windows.Input.ICommand inner, object parameter) { _inner = inner; _parameter = parameter; }
            public event EventHandler CanExecuteChanged { add => _inner.CanExecuteChanged += value; remove => _inner.CanExecuteChanged -= value; }
            public bool CanExecute(object parameter) => _inner.CanExecute(_parameter);
            public void Execute(object parameter) => _inner.Execute(_parameter);
        }
    }

    public class MvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>
        {
            ["CommandParameter"] = new MvxCommandParameterValueConverter()
        };

        public void AddOrOverwrite(string name, IMvxValueConverter converter) => _converters[name] = converter;

        public IMvxValueConverter Find(string name)
            => name != null && _converters.TryGetValue(name, out var converter) ? converter : null;

        /// <summary>Registers every public concrete converter class with a parameterless constructor under its
        /// class name and its name without "ValueConverter" or "Converter".</summary>
        public void Fill(Assembly assembly)
        {
            foreach (var type in assembly.GetExportedTypes())
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(IMvxValueConverter).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                var converter = (IMvxValueConverter)Activator.CreateInstance(type);
                var name = type.Name;
                AddOrOverwrite(name, converter);
                foreach (var suffix in new[] { "ValueConverter", "Converter" })
                {
                    if (name.EndsWith(suffix) && name.Length > suffix.Length)
                    {
                        AddOrOverwrite(name.Substring(0, name.Length - suffix.Length), converter);
                        break;
                    }
                }
            }
        }
    }
}
